using System;
using UnityEngine;

/// <summary>
/// Drives a car by itself: along a path, or not at all.
/// </summary>
public class VehicleTrafficAI : MonoBehaviour
{
    public enum AIMode { None, FollowPath }

    public event Action OnFinishedPath;

    public void SetMode(AIMode mode)
    {
        throw new NotImplementedException();
    }

    public void SetPath(WayPointsPathData path)
    {
        throw new NotImplementedException();
    }

    public void ResetPath()
    {
        throw new NotImplementedException();
    }
}
