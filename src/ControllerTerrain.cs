using System;
using UnityEngine;

/// <summary>
/// Heights of the ground.
/// </summary>
public static class ControllerTerrain
{
    public static float GetHeightByRaycast(ref Vector3 pos)
    {
        throw new NotImplementedException();
    }
}
