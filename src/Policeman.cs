using System;
using UnityEngine;

/// <summary>
/// A policeman's behaviour.
/// </summary>
public class Policeman : MonoBehaviour
{
    public PolicemanState behaviorType;

    public void SetTarget(Transform target)
    {
        throw new NotImplementedException();
    }
}
