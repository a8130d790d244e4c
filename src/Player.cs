/*
 * Holds static references to the player's CharacterInfo and to the transform currently under
 * player control, which switches to a vehicle on entering and back to the character on leaving.
 * Enabling or disabling the player raises the static Active event.
 */
using UnityEngine;
using System;

/// <summary>
/// Represents a information player character.
/// </summary>
[RequireComponent(typeof(CharacterInfo))]
public class Player : MonoBehaviour
{
    /// <summary>
    /// Static Instance 
    /// </summary>
    public static CharacterInfo Info;
    public static Transform CurrentObjectPlayerControl;

    private Transform curParent;

    public static event Action<bool> Active;

    void Awake()
    {
        Info = GetComponent<CharacterInfo>();
        CurrentObjectPlayerControl = Info.TF;
        // The character's parent is saved at Awake so OnExitVehicle can put the character back
        // under it.
        curParent = CurrentObjectPlayerControl.parent;
    }
    void OnEnable()
    {
        if (Active != null)
            Active(true);
    }
    void OnDisable()
    {
        if (Active != null)
            Active(false);
    }
    void Start()
    {
        if (Info.GetCarControl != null)
        {
            // Subscribed only when a car control exists.
            Info.GetCarControl.InVehicle += OnSeatVehicle;
            Info.GetCarControl.OutVehicle += OnExitVehicle;
        }
    }

    void OnSeatVehicle(VehicleInfo sender)
    {
        if (sender != null)
        {
            // A null sender leaves the controlled transform unchanged.
            CurrentObjectPlayerControl = sender.TF;
        }
    }

    void OnExitVehicle(VehicleInfo sender)
    {
        CurrentObjectPlayerControl = Info.TF;

        Info.TF.SetParent(curParent);
    }
}
