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
        throw new NotImplementedException();
    }

    public void BeginDetectVehicle()
    {
        throw new NotImplementedException();
    }

    public void DisableDetect()
    {
        throw new NotImplementedException();
    }

    public void StopSeatInVehicle()
    {
        throw new NotImplementedException();
    }
}
