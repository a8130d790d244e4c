using System;
using UnityEngine;

/// <summary>
/// Walks its character to a target and tells when it is reached.
/// </summary>
public class ImprovedAICharacterControl : MonoBehaviour
{
    public MovementType TypeMove;
    public Behaviour Agent;
    public event Action WasActive;
    public event Action WasDeactive;
    public event Action WasReachedTarget;

    public void Active(bool state)
    {
        throw new NotImplementedException();
    }

    public void LookAtTarget(Transform target)
    {
        throw new NotImplementedException();
    }

    public void SetTarget(Transform target)
    {
        throw new NotImplementedException();
    }

    public void SetTarget(Vector3 target)
    {
        throw new NotImplementedException();
    }
}
