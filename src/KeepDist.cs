using System;
using UnityEngine;

/// <summary>
/// Keeps a runner car ahead of the player's car.
/// </summary>
public class KeepDist : MonoBehaviour
{
    public float desiredDistance;
    public float terminationDist;
    public float minimalSpeed;
    public float maximumSpeed;
    public CarInfo playerInfo;
    public event Action OnTermination;

    public void Reset()
    {
        throw new NotImplementedException();
    }
}
