using System;
using UnityEngine.UI;

/// <summary>
/// The weapon choice of the HUD: next and previous buttons, sprite and ammo.
/// </summary>
[Serializable]
public class UIPanelChooseWeaponInGame
{
    public UIPointerDownUpElements ButtonsChooseWeapon;
    public Text LabelCountAmmoInGame;

    public void SetSprite(int current, int next)
    {
        throw new NotImplementedException();
    }
}
