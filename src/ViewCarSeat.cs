using System;
using UnityEngine;

/// <summary>
/// Takes a character into a car and out of it.
/// </summary>
public class ViewCarSeat : MonoBehaviour
{
    public event Action<VehicleInfo> InVehicle;
    public event Action<VehicleInfo> OutVehicle;
    public event Action<VehicleInfo> SetVehicle;
    public event Action BrakeSeat;
    public bool CharInVehicle;
    public float SquareDistanceToBrake = 25f;

    private bool isDetect;

    public VehicleInfo GetCurrentVehicle()
    {
        throw new NotImplementedException();
    }

    public bool SeatInVehicle(VehicleInfo vehicle)
    {
        throw new NotImplementedException();
    }

    public void ForceSeatInVehicle(VehicleInfo vehicle)
    {
        throw new NotImplementedException();
    }

    public void GetOutOfVehicle()
    {
        // A character on foot has no car to get out of.
        if (!CharInVehicle)
            return;
        throw new NotImplementedException();
    }

    public void BeginDetectVehicle()
    {
        isDetect = true;
    }

    public void DisableDetect()
    {
        isDetect = false;
    }

    public void StopSeatInVehicle()
    {
        throw new NotImplementedException();
    }
}
