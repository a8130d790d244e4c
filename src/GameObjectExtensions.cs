using UnityEngine;

/// <summary>
/// Checks on game objects.
/// </summary>
public static class GameObjectExtensions
{
    /// <summary> True when the object is gone (destroyed or never there). </summary>
    public static bool IsDestroyed(this GameObject go)
    {
        return go == null;
    }
}
