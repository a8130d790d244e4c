using System;
using UnityEngine;

/// <summary>
/// A trigger that takes whoever enters it when its conditions allow.
/// </summary>
public abstract class TriggerElement : MonoBehaviour
{
    public Func<GameObject, bool> Conditions;

    protected abstract void EnterToTrigger(GameObject sender);

    void OnTriggerEnter(Collider other)
    {
        GameObject sender = TriggerZone.Sender(other);
        if (Conditions == null || Conditions(sender))
            EnterToTrigger(sender);
    }
}
