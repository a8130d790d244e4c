using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The weapon choice of the HUD: buttons 0 previous and 1 next, button 2 shows the weapon in hand
/// and opens the pause panel; the ammo label.
/// </summary>
[Serializable]
public class UIPanelChooseWeaponInGame
{
    public UIPointerDownUpElements ButtonsChooseWeapon;
    public Text LabelCountAmmoInGame;

    /// <summary> The weapons' sprites, by sub-type value. </summary>
    public Sprite[] WeaponSprites;

    /// <summary> Shows the sprite of sub-type value idSprite on button id. </summary>
    public void SetSprite(int id, int idSprite)
    {
        ButtonsChooseWeapon.SetTriggerSprite(id, WeaponSprites[idSprite]);
    }
}
