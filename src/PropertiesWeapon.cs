using System;
using UnityEngine;

/// <summary>
/// A weapon the character holds: its catalogue info, the rounds in the cage and in all (the cage
/// counts in the total), the pace of shots and the reload.
/// </summary>
[Serializable]
public class PropertiesWeapon
{
    public WeaponInfo Info;
    public WeaponsKinds Type;
    public WeaponsSubTypes SubType;
    public int CurrentCountAmmoInCage;
    public int OverAllAmmo;
    public bool UnlimitAmmo;
    public event Action<PropertiesWeapon> OnChange;
    public event Action ReloadAmmoAction;

    // Time.time from which the next shot may go: after BetweenShots, or after ReloadTime.
    private float nextShotTime;

    /// <summary> The same rounds in the cage, under the name some callers use. </summary>
    public int CurCountAmmoInCage { get { return CurrentCountAmmoInCage; } }

    /// <summary> The same total, under the name some callers use. </summary>
    public int CountAmmo { get { return OverAllAmmo; } }

    /// <summary>
    /// The total rounds, kept within 0..MaxCountAmmo. An empty cage is filled from a new total at
    /// once, and a cage never holds more than the total.
    /// </summary>
    public int ChangeCountAmmo
    {
        get { return OverAllAmmo; }
        set
        {
            OverAllAmmo = Mathf.Clamp(value, 0, Info.MaxCountAmmo);
            if (CurrentCountAmmoInCage > OverAllAmmo || CurrentCountAmmoInCage == 0)
                CurrentCountAmmoInCage = Mathf.Min(Info.MaxCountAmmoInCage, OverAllAmmo);
            Changed();
        }
    }

    /// <summary> Sets UnlimitAmmo. </summary>
    public bool SetUnlimitAmmo { set { UnlimitAmmo = value; Changed(); } }

    public bool FullAmmo
    {
        get { return OverAllAmmo >= Info.MaxCountAmmo; }
    }

    /// <summary>
    /// Spends a round; false when none could be fired: too soon after the last shot, during a
    /// reload, or with an empty cage. The last round of a cage starts the reload. Unlimited ammo
    /// spends nothing.
    /// </summary>
    public bool Shot
    {
        get
        {
            if (Time.time < nextShotTime)
                return false;
            if (UnlimitAmmo)
            {
                nextShotTime = Time.time + Info.BetweenShots;
                return true;
            }
            if (CurrentCountAmmoInCage <= 0)
            {
                GunReloadAmmo();
                return false;
            }
            CurrentCountAmmoInCage--;
            OverAllAmmo--;
            nextShotTime = Time.time + Info.BetweenShots;
            if (CurrentCountAmmoInCage == 0)
                GunReloadAmmo();
            else
                Changed();
            return true;
        }
    }

    /// <summary> Takes the weapon's info from the catalogue by its sub-type; the cage starts empty. </summary>
    public void Init()
    {
        Info = StaticDataObjects.Weapons.GetInfo((int)SubType);
        CurrentCountAmmoInCage = 0;
        nextShotTime = 0f;
    }

    /// <summary> The weapon is taken in hand: an empty cage is reloaded, and the view is told. </summary>
    public void ActivePW()
    {
        if (CurrentCountAmmoInCage == 0)
            GunReloadAmmo();
        else
            Changed();
    }

    /// <summary> The weapon is put away: the wait for its next shot, or for its reload, ends. </summary>
    public void DeactivePW()
    {
        nextShotTime = 0f;
    }

    /// <summary>
    /// Fills the cage from the rounds outside it; shots wait ReloadTime. Nothing happens with a
    /// full cage or no rounds outside it.
    /// </summary>
    public void GunReloadAmmo()
    {
        int cage = Mathf.Min(Info.MaxCountAmmoInCage, OverAllAmmo);
        if (cage <= CurrentCountAmmoInCage)
            return;
        CurrentCountAmmoInCage = cage;
        nextShotTime = Time.time + Info.ReloadTime;
        if (ReloadAmmoAction != null)
            ReloadAmmoAction();
        Changed();
    }

    private void Changed()
    {
        if (OnChange != null)
            OnChange(this);
    }
}
