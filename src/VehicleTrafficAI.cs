using System;
using UnityEngine;

/// <summary>
/// Drives its car by itself through the car's controller: along a path's waypoints, or not at
/// all. The end of the path stops it and raises OnFinishedPath.
/// </summary>
public class VehicleTrafficAI : MonoBehaviour
{
    // A waypoint nearer than this is reached.
    const float reachDistance = 4f;
    // Degrees off the way that take full steer.
    const float fullSteerAngle = 30f;

    public enum AIMode { None, FollowPath }

    public event Action OnFinishedPath;

    AIMode mode;
    WayPointsPathData path;
    int nextPoint;
    GtaStyleCarController controller;

    void Awake()
    {
        controller = GetComponent<GtaStyleCarController>();
    }

    public void SetMode(AIMode newMode)
    {
        mode = newMode;
        if (mode == AIMode.None)
            controller.gasInput = controller.brakeInput = controller.steerInput = 0f;
    }

    public void SetPath(WayPointsPathData newPath)
    {
        path = newPath;
        nextPoint = 0;
    }

    /// <summary>
    /// The path starts again from its first waypoint.
    /// </summary>
    public void ResetPath()
    {
        nextPoint = 0;
    }

    void FixedUpdate()
    {
        if (mode != AIMode.FollowPath || path == null || nextPoint >= path.Count)
            return;
        Vector3 local = transform.InverseTransformPoint(path.Path[nextPoint].point);
        local.y = 0f;
        if (local.magnitude < reachDistance)
        {
            if (++nextPoint < path.Count)
                return;
            SetMode(AIMode.None);
            if (OnFinishedPath != null)
                OnFinishedPath();
            return;
        }
        float angle = Mathf.Atan2(local.x, local.z) * Mathf.Rad2Deg;
        controller.steerInput = Mathf.Clamp(angle / fullSteerAngle, -1f, 1f);
        controller.gasInput = 1f;
        controller.brakeInput = 0f;
    }
}
