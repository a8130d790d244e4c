using System;
using UnityEngine;

/// <summary>
/// The camera that shows the model of the shop's current item.
/// </summary>
public class CameraViewModel : MonoBehaviour
{
    public static CameraViewModel I;

    void Awake()
    {
        I = this;
    }

    public void SetRenderTexture(RenderTexture rt)
    {
        throw new NotImplementedException();
    }

    public void Set(GameObject model)
    {
        throw new NotImplementedException();
    }

    public void Active(bool state)
    {
        throw new NotImplementedException();
    }
}
