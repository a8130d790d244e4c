/*
 * Links the player's weapon to the weapon-choice UI: in-game buttons step through weapon subtypes
 * or open the pause panel, and each weapon change is redrawn on screen. Start subscribes to the
 * current Weapon's Change and ChangePWGun events and to the pause panel's OnActive.
 * ChangeInnerWeapon sends a change to the pause panel while it is open, and otherwise to the
 * in-game sprite, attack button and ammo label. Picking CARABIN raises SniperRifleOn, and any
 * other weapon raises SniperRifleOff.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using Stats = ITEM_PROPERTIES.STATS;

public class ChooseWeaponController : MonoBehaviour
{
    public static ChooseWeaponController Instance;

    public UIPanelChooseWeaponInPause UIPanelInPause;
    public UIPanelChooseWeaponInGame UIPanelInGame;
    public ButtonAttack AttackButton;

    Weapon WeaponControl;
    /// <summary>
    /// Points at either the pause panel's refresh or OnUpdateChooseWeaponUI. OnChangeCurrentWeapon
    /// invokes it without a null check, so it gets its first value from OnCloseChoosePanel at the
    /// end of Start.
    /// </summary>
    System.Action ChangeInnerWeapon;

    public event UnityAction SniperRifleOn;
    public event UnityAction SniperRifleOff;
    public event System.Action ClickButtonChooseWeaponPanel;

    /// <summary>
    /// While the player is in a vehicle (state true), the choose buttons are hidden.
    /// </summary>
    private void OnActivityCar(bool state)
    {
        UIPanelInGame.ButtonsChooseWeapon.ActiveAll(!state);
    }

    public void ChooseNextWeapon()
    {
        PlayerController.I.ControlWeapon.ChooseNextSubTypeWeapon();
    }

    public void ChoosePrevWeapon()
    {
        PlayerController.I.ControlWeapon.ChoosePrevSubTypeWeapon();
    }


    private void OnClickChooseWeaponUI(int id, bool state)
    {
        // Acts only when state is false. Ids 0 and 1 step back or forward, 2 opens the pause
        // panel, and any other id does nothing.
        if (state) return;
        switch (id)
        {
            case 0:
                {
                    ChoosePrevWeapon();
                    break;
                }
            case 1:
                {
                    ChooseNextWeapon();
                    break;
                }
            case 2:
                {
                    UIPanelInPause.Active(true);
                    break;
                }
        }
    }

    void OnUpdateChooseWeaponUI()
    {
        // The sprite in slot 2 is picked by the numeric value of the current subtype.
        UIPanelInGame.SetSprite(2, (int)WeaponControl.CurrentTypeWeapon);
        if (WeaponControl.CurrentTypeWeapon == WeaponsSubTypes.FISTS)
        {
            AttackButton.SetHands();
            UIPanelInGame.LabelCountAmmoInGame.enabled = false;
        }
        else
        {
            AttackButton.SetShoot();
            UIPanelInGame.LabelCountAmmoInGame.enabled = true;
            if (WeaponControl.PW != null)
            {
                OnUpdateWeaponProperty(WeaponControl.PW);
            }
        }
    }

    void OnUpdateWeaponProperty(PropertiesWeapon _pw)
    {
        // The ammo label is hidden for unlimited ammo. Otherwise it shows the loaded and total
        // counts, so 7 and 30 read as 7/30.
        UIPanelInGame.LabelCountAmmoInGame.enabled = !_pw.UnlimitAmmo;
        if (!_pw.UnlimitAmmo)
        {
            UIPanelInGame.LabelCountAmmoInGame.text = _pw.CurCountAmmoInCage + "/" + _pw.CountAmmo;
        }
    }

    public void ActiveChooseWeaponPanelUI(int id,bool state)
    {
        if (state)OnActiveChoosePanel();
        else OnCloseChoosePanel();
    }
    void OnActiveChoosePanel()
    {
        // While the pause panel is open, weapon changes refresh it instead of the in-game HUD.
        ChangeInnerWeapon = UIPanelInPause.OnUpdateUIPanelChooseWeaponInPause;
        UIPanelInPause.OnUpdateUIPanelChooseWeaponInPause();
    }
    void OnCloseChoosePanel()
    {
        ChangeInnerWeapon = OnUpdateChooseWeaponUI;
        OnUpdateChooseWeaponUI();
    }

    void OnChangeCurrentWeapon(Weapon weapon)
    {
        WeaponControl = weapon;
        ChangeInnerWeapon();
        // The sniper rifle in hand opens the scope mode; any other weapon closes it.
        if (weapon.CurrentTypeWeapon == WeaponsSubTypes.CARABIN)
        {
            if (SniperRifleOn != null) SniperRifleOn();
        }
        else if (SniperRifleOff != null) SniperRifleOff();
    }

    void OnChangeWeapon(Weapon weapon)
    {
        if (weapon == null) return;
        // The old weapon's Change handler is removed before switching, so only the new weapon
        // drives updates.
        if (WeaponControl != null)
        {
            WeaponControl.Change -= OnChangeCurrentWeapon;
        }
        WeaponControl = weapon;
        WeaponControl.Change += OnChangeCurrentWeapon;
        WeaponControl.ChangePWGun += OnUpdateWeaponProperty;


        ActiveButtonsCallback(true);
        UIPanelInPause.Init(weapon);
    }




    private void Awake()
    {
        Instance = this;
    }
    private void Start()
    {
        OnChangeWeapon(PlayerController.I.ControlWeapon.Weapon);
        UIPanelInPause.OnActive += ActiveChooseWeaponPanelUI;
        PlayerController.I.CarControl.ActivityVehicle += OnActivityCar;
        AttackButton.SetHands();
        OnCloseChoosePanel();
    }

    public void ActiveButtonsCallback(bool state)
    {
        if (state)
        {
            UIPanelInGame.ButtonsChooseWeapon.Callback += OnClickChooseWeaponUI;
        }
        else
        {
            UIPanelInGame.ButtonsChooseWeapon.Callback -= OnClickChooseWeaponUI;
        }
    }
}
