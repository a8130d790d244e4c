using UnityEngine;

/// <summary>
/// Places for the car-steal mission's car and its delivery check point, which stays off until
/// the player drives the car.
/// </summary>
public class WaypointsCars : MonoBehaviour
{
    public static WaypointsCars I;
    public TriggerZone MainCheckPoint;
    public Transform[] Waypoints;

    void Awake()
    {
        I = this;
        InActiveMainCheckPoint();
    }

    public void ActiveMainCheckPoint()
    {
        MainCheckPoint.Active(true);
    }

    public void InActiveMainCheckPoint()
    {
        MainCheckPoint.Active(false);
    }

    /// <summary>
    /// One of the places, at random.
    /// </summary>
    public Transform GetWaypoint()
    {
        return Waypoints[Random.Range(0, Waypoints.Length)];
    }
}
