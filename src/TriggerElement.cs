using System;
using UnityEngine;

/// <summary>
/// A trigger that takes whoever enters it when its conditions allow.
/// </summary>
public abstract class TriggerElement : MonoBehaviour
{
    public Func<GameObject, bool> Conditions;

    protected abstract void EnterToTrigger(GameObject sender);
}
