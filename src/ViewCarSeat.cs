using System;
using UnityEngine;

/// <summary>
/// Takes its character into a car and out of it: finds a car in reach, walks the character (by
/// its AI) to the door the car gives it, seats it among the car's passengers (the driver too) and
/// puts it out again at the free side the car gives.
/// </summary>
public class ViewCarSeat : MonoBehaviour
{
    public event Action<VehicleInfo> InVehicle;
    public event Action<VehicleInfo> OutVehicle;
    // The car the character sets out for.
    public event Action<VehicleInfo> SetVehicle;
    // The walk to the door has ended, reached or stopped.
    public event Action BrakeSeat;
    public bool CharInVehicle;
    // A car nearer than this (squared) is in reach; a car going farther breaks the walk to it.
    public float SquareDistanceToBrake = 25f;

    CharacterInfo character;
    VehicleInfo vehicle;
    VehicleInfo target;
    bool detect;

    void Awake()
    {
        character = GetComponent<CharacterInfo>();
    }

    void Update()
    {
        if (target != null && (target.TF.position - transform.position).sqrMagnitude > SquareDistanceToBrake)
            StopSeatInVehicle();
    }

    public VehicleInfo GetCurrentVehicle()
    {
        return vehicle;
    }

    /// <summary>
    /// Sets out for the car's door; null takes the nearest car in reach while detecting. False
    /// when there is no car, it is blocked or it has no free door.
    /// </summary>
    public bool SeatInVehicle(VehicleInfo veh)
    {
        if (CharInVehicle)
            return false;
        if (veh == null && detect)
            veh = FindVehicle();
        Transform door;
        if (veh == null || veh.DetailsVehicle.BlockSeat || !veh.DetailsVehicle.TryGetEntrance(transform, out door))
            return false;
        if (target == veh)
            return true;
        StopSeatInVehicle();
        target = veh;
        if (SetVehicle != null)
            SetVehicle(veh);
        character.AI.WasReachedTarget += OnReachedDoor;
        character.AI.SetTarget(door);
        character.AI.Active(true);
        return true;
    }

    /// <summary>
    /// Seats the character at once, out of any other car first.
    /// </summary>
    public void ForceSeatInVehicle(VehicleInfo veh)
    {
        if (veh == vehicle)
            return;
        GetOutOfVehicle();
        Seat(veh);
    }

    public void GetOutOfVehicle()
    {
        StopSeatInVehicle();
        if (!CharInVehicle || !vehicle.DetailsVehicle.ExitPass(gameObject))
            return;
        VehicleInfo veh = vehicle;
        vehicle = null;
        CharInVehicle = false;
        character.TF.SetParent(character.Parent, true);
        // A dead character other than the player stays hidden, as switching it on would give it
        // new life (MyCharScript).
        if (character.LifeControl.isLived || character.GO == Player.Info.GO)
            character.GO.SetActive(true);
        if (OutVehicle != null)
            OutVehicle(veh);
    }

    public void BeginDetectVehicle()
    {
        detect = true;
    }

    public void DisableDetect()
    {
        detect = false;
    }

    /// <summary>
    /// Stops the walk to a car, if there is one.
    /// </summary>
    public void StopSeatInVehicle()
    {
        if (target == null)
            return;
        EndWalk();
        character.AI.Active(false);
    }

    VehicleInfo FindVehicle()
    {
        VehicleInfo nearest = null;
        float nearestDist = SquareDistanceToBrake;
        foreach (VehicleInfo veh in FindObjectsOfType<VehicleInfo>())
        {
            float dist = (veh.TF.position - transform.position).sqrMagnitude;
            if (dist < nearestDist)
            {
                nearest = veh;
                nearestDist = dist;
            }
        }
        return nearest;
    }

    void OnReachedDoor()
    {
        VehicleInfo veh = target;
        EndWalk();
        Seat(veh);
    }

    void EndWalk()
    {
        character.AI.WasReachedTarget -= OnReachedDoor;
        target = null;
        if (BrakeSeat != null)
            BrakeSeat();
    }

    void Seat(VehicleInfo veh)
    {
        if (!veh.DetailsVehicle.AddPassenger(gameObject))
            return;
        vehicle = veh;
        CharInVehicle = true;
        if (InVehicle != null)
            InVehicle(veh);
    }
}
