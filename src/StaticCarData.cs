using System;
using UnityEngine;

/// <summary>
/// The car catalogue for the game's objects: prefabs, creation, colours, effects.
/// </summary>
public static class StaticCarData
{
    public static int CountCars
    {
        get { throw new NotImplementedException(); }
    }

    public static GameObject GetPrefabCarID(int id)
    {
        throw new NotImplementedException();
    }

    public static GameObject Get(string name)
    {
        throw new NotImplementedException();
    }

    public static void CreateCarByIDAtPosition(int id, Vector3 position, Quaternion rotation)
    {
        throw new NotImplementedException();
    }

    public static bool GetRandomColorCarByID(int id, out Color color)
    {
        throw new NotImplementedException();
    }

    public static bool IsColorByID(int id)
    {
        throw new NotImplementedException();
    }
}
