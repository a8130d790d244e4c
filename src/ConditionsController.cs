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

    /// <summary>
    /// The check of a condition on the player's data; its argument is the amount of money, the
    /// weapon ID, or the number of completed missions.
    /// </summary>
    public Predicate<int> GetCondition(ConditionType type)
    {
        GLOBAL_STATIC_INFO.UserData pd = GLOBAL_STATIC_INFO.PD;
        switch (type)
        {
            case ConditionType.MONEY:
                return money => pd.Money >= money;
            case ConditionType.GUN_AVAILABLE:
                return id => pd.OpenWeapons.TryGetValue(id, out int open) && open > 0;
            case ConditionType.HAS_GUN_AND_AMMO:
                return id => pd.OpenWeapons.TryGetValue(id, out int open) && open > 0
                    && pd.CountAmmoWeapons.TryGetValue(id, out int ammo) && ammo > 0;
            default:
                return count => CountCompletedMissions(pd) >= count;
        }
    }

    static int CountCompletedMissions(GLOBAL_STATIC_INFO.UserData pd)
    {
        int count = 0;
        if (pd.CompletedMissions != null)
        {
            foreach (int done in pd.CompletedMissions.Values)
            {
                if (done > 0)
                    count++;
            }
        }
        return count;
    }

    /// <summary>
    /// A met condition: its caller goes to the phone's queue.
    /// </summary>
    public void Action(Caller caller)
    {
        if (ConditionDoneEvent != null)
            ConditionDoneEvent(caller);
    }
}
