/*
 * Holds a character's weapons: CurrentWeapons are owned and AvailableWeapons are marked usable.
 * Awake initialises the owned weapons. Start ensures an AudioSource and registers it with
 * AudioController. Lookups match by subtype, so AddWeapon and SetAvailableWeapon never add a
 * second entry for a subtype.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WeaponsData : MonoBehaviour
{
   [HideInInspector]
   public AudioSource AS;
   int idAS;

   public List<PropertiesWeapon> AvailableWeapons;
   public List<PropertiesWeapon> CurrentWeapons;

   void Awake()
   {
      // Runs in Awake so that the weapons are initialised before any Start method uses them.
      for (int i = CurrentWeapons.Count - 1; i >= 0; i--)
         CurrentWeapons[i].Init();
   }

   void Start()
   {
      // init audio source
      if (AS == null)
         AS = this.gameObject.AddComponent<AudioSource>();
      idAS = AudioController.RegisterSource(AS, false);
   }

   // methods

   public void AddAmmoWeapon()
   {

   }

   public void AddWeapon(PropertiesWeapon newPW) // add new weapon to my list
   {
      PropertiesWeapon pw = null;
      // Only the found flag matters here; a weapon whose subtype is already owned is ignored.
      if (!CheckWeapon(newPW.SubType, ref pw))
         CurrentWeapons.Add(newPW);
   }

   public void GetWeapon(ref PropertiesWeapon pw)
   {

   }

   public void SetAvailableWeapon(WeaponsSubTypes subType)
   {
      PropertiesWeapon pw = null;
      // A subtype becomes available only if it is owned and not yet available. The owned instance
      // itself is added, so both lists share the same object.
      if (!CheckAvailableWeapon(subType, ref pw))
         if (CheckWeapon(subType, ref pw))
            AvailableWeapons.Add(pw);
   }

   public bool CheckAvailableWeapon(WeaponsSubTypes subType, ref PropertiesWeapon pw)
   {
      // Searches from the end and sets pw on a match; otherwise pw is left unchanged.
      for (int i = AvailableWeapons.Count - 1; i >= 0; i--)
         if (AvailableWeapons[i].SubType == subType)
         {
            pw = AvailableWeapons[i];
            return true;
         }
      return false;
   }

   public bool CheckAvaialbleWeaponByKinds(WeaponsKinds kind)
   {
      for (int i = AvailableWeapons.Count - 1; i >= 0; i--)
         if (AvailableWeapons[i].Type == kind)
            return true;
      return false;
   }

   public bool CheckWeapon(WeaponsSubTypes subType, ref PropertiesWeapon pw)
   {
      for (int i = CurrentWeapons.Count - 1; i >= 0; i--)
         if (CurrentWeapons[i].SubType == subType)
         {
            pw = CurrentWeapons[i];
            return true;
         }
      return false;
   }
}
