using System;

/// <summary>
/// A waypoint of a path.
/// </summary>
[Serializable]
public class WayPointsData
{
}
