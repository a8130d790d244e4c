using System;
using UnityEngine;

/// <summary>
/// The player camera: follows the character or the car.
/// </summary>
public class FreeLookCam : MonoBehaviour, ICameraManageable
{
    public static FreeLookCam I;
    public Camera cam;
    public Transform camTrans;
    public Transform thisTrans;
    public CameraState CurrentState;
    public CameraState PrevState;

    void Awake()
    {
        I = this;
    }

    public void SetMode(CameraState state)
    {
        throw new NotImplementedException();
    }

    public void TurnOn()
    {
        throw new NotImplementedException();
    }

    public void TurnOff()
    {
        throw new NotImplementedException();
    }

    public void ShakeIt(float time, float power)
    {
        throw new NotImplementedException();
    }

    public void PositionCameraToCar(Vector3 size)
    {
        throw new NotImplementedException();
    }
}
