using System;
using UnityEngine;

/// <summary>
/// Spawns the traffic cars.
/// </summary>
public class TSTrafficSpawner : MonoBehaviour
{
    public static TSTrafficSpawner I;

    void Awake()
    {
        I = this;
    }

    public void ActiveAllCars(bool state, bool immediately)
    {
        throw new NotImplementedException();
    }
}
