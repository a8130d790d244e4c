using System;
using UnityEngine;

/// <summary>
/// Places for the car-steal mission's car and its delivery check point.
/// </summary>
public class WaypointsCars : MonoBehaviour
{
    public static WaypointsCars I;
    public TriggerZone MainCheckPoint;

    void Awake()
    {
        I = this;
    }

    public void ActiveMainCheckPoint()
    {
        throw new NotImplementedException();
    }

    public void InActiveMainCheckPoint()
    {
        throw new NotImplementedException();
    }

    public Transform GetWaypoint()
    {
        throw new NotImplementedException();
    }
}
