using UnityEngine;

/// <summary>
/// Heights of the ground.
/// </summary>
public static class ControllerTerrain
{
    /// <summary> The height of what lies under the point, seen from high above it; the point's own height over nothing. </summary>
    public static float GetHeightByRaycast(ref Vector3 pos)
    {
        RaycastHit hit;
        if (Physics.Raycast(pos + Vector3.up * 100f, Vector3.down, out hit))
            return hit.point.y;
        return pos.y;
    }
}
