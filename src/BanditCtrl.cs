using System;
using UnityEngine;

/// <summary>
/// A bandit's behaviour: attacks whoever it is set on.
/// </summary>
public class BanditCtrl : MonoBehaviour
{
    public void AttackBand(Transform target, bool attack)
    {
        throw new NotImplementedException();
    }
}
