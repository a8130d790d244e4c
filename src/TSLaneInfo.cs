using System;
using UnityEngine;

/// <summary>
/// A traffic lane: its points.
/// </summary>
[Serializable]
public class TSLaneInfo
{
    public enum VehicleType { Pedestrians }

    [Serializable]
    public class TSPoints
    {
        public Vector3 point;
    }

    public TSPoints[] points;
    public int CountPoints;
}
