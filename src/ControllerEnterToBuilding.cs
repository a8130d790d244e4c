using System;
using UnityEngine;

/// <summary>
/// Opens the entry prompt of a building and, on enter, the building itself.
/// </summary>
public class ControllerEnterToBuilding : MonoBehaviour
{
    public static ControllerEnterToBuilding I;

    void Awake()
    {
        I = this;
    }

    public void EnterToInteractive(ObjectType type, int id, Action analytics)
    {
        throw new NotImplementedException();
    }
}
