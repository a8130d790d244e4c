using System;
using UnityEngine;

/// <summary>
/// Finds and holds the player's current target.
/// </summary>
public class PlayerCrosshair : MonoBehaviour
{
    public static PlayerCrosshair Instance;
    public FreeLookCam Cam;
    public Transform TARGET;
    public bool HAS_TARGET;

    void Awake()
    {
        Instance = this;
    }

    public void FindNextTarget()
    {
        throw new NotImplementedException();
    }

    public void DisableTarget()
    {
        throw new NotImplementedException();
    }
}
