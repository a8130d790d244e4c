using System;
using UnityEngine;

/// <summary>
/// Restarts an animator's looping state when it is left.
/// </summary>
public class CheatKostilForAnimatorLoop : MonoBehaviour
{
    public void Begin()
    {
        throw new NotImplementedException();
    }
}
