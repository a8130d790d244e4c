using System;
using UnityEngine;

/// <summary>
/// A zone that raises Enter when the player or the player's car comes in.
/// </summary>
public class TriggerZone : MonoBehaviour
{
    public event Action Enter;

    public Transform TF { get { return transform; } }

    public static bool ConditionsEnterPlayerOrPlayerCar(GameObject sender)
    {
        throw new NotImplementedException();
    }

    public void Active(bool state)
    {
        throw new NotImplementedException();
    }
}
