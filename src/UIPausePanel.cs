using System;
using UnityEngine;

/// <summary>
/// The pause menu.
/// </summary>
public class UIPausePanel : MonoBehaviour
{
    public static UIPausePanel I;
    public event Action<int, bool> Activity;

    void Awake()
    {
        I = this;
    }
}
