using System;
using UnityEngine;

/// <summary>
/// A weapon the character holds: its catalogue info, the rounds in the cage and in all, reload.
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

    /// <summary> The same rounds in the cage, under the name some callers use. </summary>
    public int CurCountAmmoInCage { get { return CurrentCountAmmoInCage; } }

    /// <summary> The same total, under the name some callers use. </summary>
    public int CountAmmo { get { return OverAllAmmo; } }

    /// <summary> The total rounds; setting it changes the total. </summary>
    public int ChangeCountAmmo
    {
        get { return OverAllAmmo; }
        set { throw new NotImplementedException(); }
    }

    /// <summary> Sets UnlimitAmmo. </summary>
    public bool SetUnlimitAmmo { set { UnlimitAmmo = value; } }

    public bool FullAmmo
    {
        get { throw new NotImplementedException(); }
    }

    /// <summary> Spends a round; false when none could be fired. </summary>
    public bool Shot
    {
        get { throw new NotImplementedException(); }
    }

    public void Init()
    {
        throw new NotImplementedException();
    }

    public void ActivePW()
    {
        throw new NotImplementedException();
    }

    public void DeactivePW()
    {
        throw new NotImplementedException();
    }

    public void GunReloadAmmo()
    {
        throw new NotImplementedException();
    }
}
