using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The weapon choice of the pause menu: a button per sub-type value takes that weapon, button
/// CloseId closes the panel.
/// </summary>
[Serializable]
public class UIPanelChooseWeaponInPause
{
    public GameObject Panel;
    public UIPointerDownUpElements ButtonsWeapons;
    public int CloseId = 9;
    public Text LabelCountAmmo;
    public event Action<int, bool> OnActive;
    private Weapon weapon;

    /// <summary> Opening the panel stops the game's time, closing it lets time run again. </summary>
    public void Active(bool state)
    {
        Panel.SetActive(state);
        TimeManager.SetScaleTime(state ? 0f : 1f);
        if (OnActive != null)
            OnActive(0, state);
    }

    public void Init(Weapon weapon)
    {
        if (this.weapon == null)
            ButtonsWeapons.Callback += OnClickButton;
        this.weapon = weapon;
    }

    private void OnClickButton(int id, bool state)
    {
        if (state)
            return;
        if (id == CloseId)
            Active(false);
        else
            PlayerController.I.ControlWeapon.ChooseWeapon((WeaponsSubTypes)id);
    }

    /// <summary> Shows the buttons of the fists and of the weapons the character has, and the rounds of the one in hand. </summary>
    public void OnUpdateUIPanelChooseWeaponInPause()
    {
        PropertiesWeapon pw = null;
        for (int i = 0; i < CloseId; i++)
            ButtonsWeapons.ShowVisual(i, i == (int)WeaponsSubTypes.FISTS || weapon.data.CheckAvailableWeapon((WeaponsSubTypes)i, ref pw));
        pw = weapon.PW;
        LabelCountAmmo.text = (pw == null || pw.UnlimitAmmo) ? string.Empty : pw.CurCountAmmoInCage + "/" + pw.CountAmmo;
    }
}
