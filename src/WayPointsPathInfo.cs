using UnityEngine;

// A class compiles waypoints into a list.
[System.Serializable]
public class WayPointsPathData
{
    public WayPointsData[] Path; 	// An array of waypoint data.
    /// <summary>
    /// A separate field, not derived from Path.Length.
    /// </summary>
    public int Count; 				// Number of points in the list.
}

// Класс путевых точек.
public class WayPointsPathInfo : MonoBehaviour {
	public WayPointsPathData DataPath;	// Объект данных траектории.
}
