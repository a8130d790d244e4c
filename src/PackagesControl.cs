/*
 * Keeps the player's health and armor package counts in the global player data and lets the player
 * spend one to restore full HP or armor. Setting either count writes it through and raises Change
 * with the package id and new count. Awake publishes the singleton and Start fetches the player's
 * Healther, so the Use methods need Start to have run.
 */
using UnityEngine;
using System;


/// <summary>
/// Represents a collection of packages with consist of health and armor for player character.
/// </summary>
public class PackagesControl : MonoBehaviour
{
    /// <summary>
    /// Static variable for instane
    /// </summary>
    public static PackagesControl I;
    /// <summary>
    /// Health instane
    /// </summary>
    private Healther PlayerHealther;
    /// <summary>
    /// Ids are the TypePackage values, 0 for health and 1 for armor; this must match GetData and the
    /// Change event.
    /// </summary>
    public const int CountTypePackages = 2;
    public Action<int, int> Change;

    private bool CheckCountHP
    {
        get
        {
            // A package can be used only while the player is alive and below maximum HP, so none
            // is spent at full health or after death.
            return PlayerHealther.isLived && PlayerHealther.HP < GLOBAL_STATIC_INFO.MaxPlayerHealth;
        }
    }

    private bool CheckCountArmor
    {
        get
        {
            return PlayerHealther.isLived && PlayerHealther.ARMOR < GLOBAL_STATIC_INFO.MaxPlayerArmor;
        }
    }

    public int PackageHealth
    {
        get { return GLOBAL_STATIC_INFO.PD.CountHealthPackage; }
        set
        {
            // The count lives in the global player data, so this component holds no copy of its
            // own.
            GLOBAL_STATIC_INFO.PD.CountHealthPackage = value;
            if (Change != null)
                Change((int)TypePackage.FirstAid, GLOBAL_STATIC_INFO.PD.CountHealthPackage);
        }
    }

    public int PackageArmor
    {
        get { return GLOBAL_STATIC_INFO.PD.CountArmorPackage; }
        set
        {
            GLOBAL_STATIC_INFO.PD.CountArmorPackage = value;
            if (Change != null)
                Change((int)TypePackage.Armor, GLOBAL_STATIC_INFO.PD.CountArmorPackage);
        }
    }
    /// <summary>
    /// Использование доспеха
    /// </summary>
    public void UseArmorPackage()
    {
        // With 2 packages and 40 armor, the call leaves 1 package and armor at the maximum; with 0
        // packages nothing changes.
        if (CheckCountArmor && PackageArmor > 0)
        {
            PackageArmor--;
            PlayerHealther.ARMOR = GLOBAL_STATIC_INFO.MaxPlayerArmor;
        }
    }
    /// <summary>
    /// Использование аптечки
    /// </summary>
    public void UseHealthPackage()
    {
        if (CheckCountHP && PackageHealth > 0)
        {
            PackageHealth--;
            PlayerHealther.HP = GLOBAL_STATIC_INFO.MaxPlayerHealth;
        }
    }

    void Awake()
    {
        I = this;
    }

    void Start()
    {
        PlayerHealther = PlayerController.I.ControlHealth.Healther;
    }

    public void AddPackage(TypePackage type, int count)
    {
        switch (type)
        {
            // Goes through the properties so Change fires; other types are ignored, and a negative
            // count lowers the stock with no floor.
            case TypePackage.FirstAid: PackageHealth += count; break;
            case TypePackage.Armor: PackageArmor += count; break;
        }
    }

    public void AddAmmo(int idGun, int count)
    {
        return;
    }

    public bool GetData(int id, ref int count)
    {
        // Ids outside 0 to CountTypePackages-1 return false and leave count untouched, so id 2
        // returns false.
        if (id >= CountTypePackages || id < 0)
            return false;
        switch (id)
        {
            case (int)TypePackage.FirstAid: count = PackageHealth; break;
            case (int)TypePackage.Armor: count = PackageArmor; break;
        }
        return true;
    }
}
