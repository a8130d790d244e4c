using System;
using UnityEngine;

/// <summary>
/// Animates a sprite: shrink and enlarge.
/// </summary>
[Serializable]
public class SpriteAnimations
{
    public enum TypeAnimation { ShrinkEnlarge }

    public TypeAnimation TA;
    public bool Loop;
    public bool PlayOnEnable;

    public void PlayAnim()
    {
        throw new NotImplementedException();
    }

    public void StopAnim()
    {
        throw new NotImplementedException();
    }
}
