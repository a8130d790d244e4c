using System;
using UnityEngine;

/// <summary>
/// A fist of a character, the hitting part of melee.
/// </summary>
public class Fist : MonoBehaviour
{
    public void Active(bool state)
    {
        throw new NotImplementedException();
    }
}
