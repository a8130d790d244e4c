using System;
using UnityEngine;

/// <summary>
/// The weapon choice of the pause menu.
/// </summary>
[Serializable]
public class UIPanelChooseWeaponInPause
{
    public event Action<int, bool> OnActive;

    public void Active(bool state)
    {
        throw new NotImplementedException();
    }

    public void Init(Weapon weapon)
    {
        throw new NotImplementedException();
    }

    public void OnUpdateUIPanelChooseWeaponInPause()
    {
        throw new NotImplementedException();
    }
}
