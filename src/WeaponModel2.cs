/*
 * Weapon shop record that can be serialized. Its isBuy setter needs the weapon properties, a
 * positive price and enough money, and charges only when the ammo is not full. GetStats formats
 * the ammo counts.
 */
using UnityEngine;
using System;

[Serializable]
public class WeaponModel2 : IModel
{
    private bool bought = false;
    public bool isLocked = false;
    public WeaponsKinds Kind;
    public PropertiesWeapon PW;
    public int AmmoInCage = 0;
    public int AllAmmo = 0;
    public int ID = 1;
    public string Name = string.Empty;
    public float Damage = 0.5f;
    public float Range = 0.5f;
    public float Ammo = 0.2f;
    public int price = 1000;
    public int gems = 10;

    public WeaponsSubTypes SubType = WeaponsSubTypes.PISTOLS;

    public event Action ChangeModelEvent;
    public event Action NoMoneyEvent;
    public event Action<WeaponsKinds> BuyModelEvent;

    public bool isBuy
    {
        get { return bought; }
        set
        {
            if (PW != null && price > 0 && PlayerController.I.ControlMoney.Money >= price)
            {
                // With full ammo nothing happens: no money is taken, bought keeps its value and no
                // event is raised, not even NoMoneyEvent.
                if (!PW.FullAmmo)
                {
                    // The price is taken here whether value is true or false.
                    PlayerController.I.ControlMoney.Money -= price;

                    bought = value;
                    if (bought)
                    {
                        if (ChangeModelEvent != null) ChangeModelEvent();
                        if (BuyModelEvent != null) BuyModelEvent(Kind);
                    }
                }
            }
            else
            {
                if (NoMoneyEvent != null)
                    NoMoneyEvent();
            }
        }
    }

    public void GetStats(ref string outText)
    {
        if (PW != null)
        {
            // Gives the current ammo in the cage and the total count, for example "12 / 30". With
            // PW null, outText keeps the caller's value.
            outText = PW.CurrentCountAmmoInCage + " / " + PW.CountAmmo;
        }
    }
}
