using System;
using UnityEngine;

/// <summary>
/// Keeps the wrecked cars of the level.
/// </summary>
public class WreckedCarsController : MonoBehaviour
{
    public static WreckedCarsController I;

    void Awake()
    {
        I = this;
    }

    public void Clear()
    {
        throw new NotImplementedException();
    }
}
