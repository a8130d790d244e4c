using System;
using UnityEngine;

/// <summary>
/// Drives a car: gas, brake and steer from the player's input or from the AI.
/// </summary>
public class GtaStyleCarController : MonoBehaviour
{
    public bool AIController;
    public bool canControl;
    public bool changingGear;
    public float gasInput;
    public float brakeInput;
    public float steerInput;
    public float engineTorque = 5000f;
    public float speed;

    public void FullStop()
    {
        throw new NotImplementedException();
    }
}
