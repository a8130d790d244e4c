using System;
using UnityEngine;

/// <summary>
/// A waypoint of a path: where it is.
/// </summary>
[Serializable]
public class WayPointsData
{
    public Vector3 point;
}
