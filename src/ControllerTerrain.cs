using UnityEngine;

/// <summary>
/// Heights of the ground.
/// </summary>
public static class ControllerTerrain
{
    /// <summary> The layers of the ground: the Default layer. </summary>
    private const int GroundLayers = 1;

    /// <summary> The downward ray starts this far above the point. </summary>
    private const float RayHeight = 100f;

    /// <summary>
    /// The height of the ground under pos, found by a ray from above; pos.y is set to it. With no
    /// ground under it, pos is left as it is and its height returned.
    /// </summary>
    public static float GetHeightByRaycast(ref Vector3 pos)
    {
        RaycastHit hit;
        if (Physics.Raycast(pos + Vector3.up * RayHeight, Vector3.down, out hit, float.PositiveInfinity, GroundLayers))
            pos.y = hit.point.y;
        return pos.y;
    }
}
