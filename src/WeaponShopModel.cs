using UnityEngine;

/// <summary>
/// A weapon in the gun shop: buying it opens the weapon for the player and adds its ammo, and its
/// count is the ammo the player holds. A weapon the player has not got or has full cannot be bought.
/// </summary>
public class WeaponShopModel : ShopModel
{
    readonly WeaponModel2 weapon;

    public WeaponShopModel(int id)
    {
        WeaponInfo info = StaticDataObjects.Weapons.GetInfo(id);
        weapon = new WeaponModel2 { ID = id, Name = info.Name, Kind = (WeaponsKinds)info.Type, SubType = (WeaponsSubTypes)id };
        Item = weapon;
        Init();
    }

    public override void Init()
    {
        ID = weapon.ID;
        Name = weapon.Name;
        SubType = (int)weapon.SubType;
        weapon.PW = PlayerController.I.ControlWeapon.GetWeaponByKind(weapon.Kind);
        Available = (byte)(GLOBAL_STATIC_INFO.PD.OpenWeapons[(int)weapon.Kind] == 1 ? 1 : 0);
    }

    protected override int Price
    {
        get { return weapon.price; }
    }

    public override GameObject GetObject()
    {
        return Object.Instantiate(StaticDataObjects.Weapons.GetPrefab(ID, (int)TemplatePrefabKinds.MODEL));
    }

    public override Stats[] ViewStats()
    {
        return StaticDataObjects.Weapons.ViewStats(weapon.Kind);
    }

    /// <summary>
    /// An open weapon is bought again for its ammo.
    /// </summary>
    public override StatusModelShop GetStatus(CurrencyType currency)
    {
        if (weapon.PW == null)
        {
            return StatusModelShop.NotAvailable;
        }
        return weapon.PW.FullAmmo ? StatusModelShop.FullAmmo : MoneyStatus();
    }

    protected override void Open()
    {
        GLOBAL_STATIC_INFO.PD.OpenWeapons[(int)weapon.Kind] = 1;
        PlayerController.I.ControlWeapon.Weapon.data.SetAvailableWeapon(weapon.SubType);
        PlayerController.I.ControlWeapon.AddWeaponAmmo(weapon.Kind);
    }
}
