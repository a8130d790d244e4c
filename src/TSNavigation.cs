using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A traffic car's place on the lanes of TSMainManager: its lane and the lane points it holds,
/// which no other car may take.
/// </summary>
public class TSNavigation : MonoBehaviour
{
    [Serializable]
    public class TSReservedPoints
    {
        public int lane;
        public int point;
    }

    // The points all cars hold.
    static readonly List<TSReservedPoints> reservedAll = new List<TSReservedPoints>();

    // -1: the car is on no lane.
    public int Lane = -1;
    readonly Queue<TSReservedPoints> reservedPoints = new Queue<TSReservedPoints>();

    public static bool IsReserved(int lane, int point)
    {
        return reservedAll.Exists(p => p.lane == lane && p.point == point);
    }

    public bool Reserve(int lane, int point)
    {
        if (IsReserved(lane, point))
            return false;
        var reserved = new TSReservedPoints { lane = lane, point = point };
        reservedPoints.Enqueue(reserved);
        reservedAll.Add(reserved);
        Lane = lane;
        return true;
    }

    /// <summary>
    /// Frees every point the car holds; leaveLane also takes it off its lane.
    /// </summary>
    public void UnreserveAll(bool leaveLane)
    {
        while (reservedPoints.Count > 0)
            reservedAll.Remove(reservedPoints.Dequeue());
        if (leaveLane)
            Lane = -1;
    }

    void OnDestroy()
    {
        UnreserveAll(true);
    }
}
