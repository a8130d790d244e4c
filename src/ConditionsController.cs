using System;
using UnityEngine;

/// <summary>
/// Checks conditions on the player's data and, when one is met, hands its caller to the phone.
/// </summary>
public class ConditionsController : MonoBehaviour
{
    public static ConditionsController Instance;
    public static event Action<Caller> ConditionDoneEvent;

    void Awake()
    {
        Instance = this;
    }

    public Predicate<int> GetCondition(ConditionType type)
    {
        throw new NotImplementedException();
    }

    public void Action(Caller caller)
    {
        throw new NotImplementedException();
    }
}
