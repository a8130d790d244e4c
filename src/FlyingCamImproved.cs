using System;
using UnityEngine;

/// <summary>
/// The cutscene camera: flies between points and moves its pivot.
/// </summary>
public class FlyingCamImproved : MonoBehaviour
{
    public static FlyingCamImproved I;
    public float FlySpeed = 1f;
    public event Action OnFlyEnd;

    void Awake()
    {
        I = this;
    }

    public void AbortFlight()
    {
        throw new NotImplementedException();
    }

    public void ChangeCamPos(float x, float y, float z)
    {
        throw new NotImplementedException();
    }

    public void ChangePivot(float x, float y, float z)
    {
        throw new NotImplementedException();
    }

    public void ChangeClippingPlanes(float near, float far)
    {
        throw new NotImplementedException();
    }

    public void FlyFromTo(Transform target)
    {
        throw new NotImplementedException();
    }

    public void Relocate(Transform target, float time)
    {
        throw new NotImplementedException();
    }
}
