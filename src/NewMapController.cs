using System;
using UnityEngine;

/// <summary>
/// The map's scale and zoom.
/// </summary>
public class NewMapController : MonoBehaviour
{
    public static NewMapController I;
    public float mapScaleFactor = 1f;

    void Awake()
    {
        I = this;
    }

    public static void SizeToZoomed()
    {
        throw new NotImplementedException();
    }
}
