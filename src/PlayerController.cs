using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Game-wide signals that start as empty delegates, so they can be invoked without a null check.
/// Because they are public fields, any code may reassign them as well as subscribe.
/// </summary>
public static class GlobalEventInGame {
    public static Action PlayerIsDeath = delegate { };
    public static Action PlayerRespawn = delegate { };

    public static Action MissionFail = delegate { };
    public static Action MissionComplete = delegate { };

    /// <summary>
    /// Replaces all four delegates with empty ones, discarding every subscriber. OnDestroy calls it
    /// so handlers left by a destroyed scene are not invoked later.
    /// </summary>
    public static void SetDefault() {
        PlayerIsDeath = delegate { };
        PlayerRespawn = delegate { };

        MissionFail = delegate { };
        MissionComplete = delegate { };
    }
}

public class PlayerController : MonoBehaviour {
    //Cache
    public static PlayerController I;

    /// <summary>
    /// Must be assigned before Start, which reads its LifeControl, AI, WeaponControl and
    /// DamagerControl without null checks.
    /// </summary>
    public CharacterInfo PlayerTarget;

    public HealthControl ControlHealth = new HealthControl();

    private MediatorDeath deathPlayer = new MediatorDeath();

    public MoneyControl ControlMoney = new MoneyControl();
    public WeaponControl ControlWeapon = new WeaponControl();
    public ThirdPersonUserControl MoveControl = new ThirdPersonUserControl();
    public UserCarControl CarControl = new UserCarControl();

    private void Awake() {
        I = this;
    }

    private void OnDestroy() {
        GlobalEventInGame.SetDefault();
    }

    /// <summary>
    /// Health is bound first and weapons before money. SetUserControl then leaves manual movement
    /// on and the AI off. Player.Active is subscribed last.
    /// </summary>
    private void Start() {
        ControlHealth.SetPlayerHealth(PlayerTarget.LifeControl);

        MoveControl.Init(PlayerTarget);

        if (PlayerTarget.GetCarControl != null) {
            CarControl.Set(PlayerTarget);
            // The vehicle-entry hook goes through Player.Info's car control. On entry it refits
            // the camera to the vehicle's size.
            Player.Info.GetCarControl.InVehicle += OnInCar;
        }
        ControlWeapon.Init(PlayerTarget.WeaponControl, PlayerTarget.DamagerControl);

        ControlMoney.Init();

        SetUserControl();

        Player.Active += OnPlayerActive;
    }

    void OnInCar(VehicleInfo _veh) {
        FreeLookCam.I.PositionCameraToCar(_veh.DetailsVehicle.SizeVeh);
    }

    /// <summary>
    /// True returns control to the user. False turns off both the AI and manual movement, leaving
    /// the character without a driver.
    /// </summary>
    void OnPlayerActive(bool state) {
        if (state) {
            SetUserControl();
        }
        else {
            DeactiveMoveControl();
        }
    }

    /// <summary>
    /// Each of the three mode setters writes both the AI and manual movement, so the AI is on in
    /// only one mode (SetAIControl) and manual movement in only one (SetUserControl).
    /// </summary>
    public void DeactiveMoveControl() {
        PlayerTarget.AI.Active(false);
        MoveControl.Active(false);
    }

    public void SetUserControl() {
        PlayerTarget.AI.Active(false);
        MoveControl.Active(true);
    }

    public void SetAIControl() {
        PlayerTarget.AI.Active(true);
        MoveControl.Active(false);
    }

    /// <summary>
    /// OnEnable runs before Start, while Healther is still null, so this first call leaves health
    /// inactive. SetPlayerHealth subscribes once Start assigns the Healther.
    /// </summary>
    private void OnEnable() {
        ControlHealth.Active(true);
        deathPlayer.Active(true);
    }

    private void OnDisable() {
        ControlHealth.Active(false);
        deathPlayer.Active(false);
    }

    /// <summary>
    /// Depends on JoyMobile.I and FreeLookCam.I existing on every frame this component is enabled.
    /// </summary>
    private void Update() {
        MoveControl.ManualControl(JoyMobile.I.PublicMotion, FreeLookCam.I.camTrans.rotation);
    }

    #region CLASS

    public class HealthControl {
        
        public int CountDeathInSession;
        public int LastTimeDeath;

        public Healther Healther;

        /// <summary>
        /// Tracks whether handlers are attached to Healther. Active compares against it so repeated
        /// calls never subscribe twice.
        /// </summary>
        private bool isActive;
        private bool isDeath;

        public HealthControl() {
            this.CountDeathInSession = 0;
            this.LastTimeDeath = -1;
        }

        public event Action<Healther> SwitchTarget;
        public event Action<int, int> ChangeHealth;
        public event Action<int, int> ChangeArmor;
        public event Action<int> OnTakeDamage;

        /// <summary>
        /// A null argument is ignored and the current Healther stays bound.
        /// </summary>
        public void SetPlayerHealth(Healther healther) {
            if (healther == null) {
                return;
            }
            if (Healther != null) {
                // Detach from the previous Healther so its changes no longer write into saved
                // progress, and mark it inactive so Active(true) subscribes the new one.
                SetEvents(false);
                isActive = false;
            }

            Healther = healther;
            Active(true);
            Set();
        }

        /// <summary>
        /// Maximums come from global constants and current values from saved progress, so a
        /// reloaded player resumes with the saved health and armor.
        /// </summary>
        void Set() {
            Healther.Health = GLOBAL_STATIC_INFO.MaxPlayerHealth;
            Healther.Armor = GLOBAL_STATIC_INFO.MaxPlayerArmor;

            Healther.HP = GLOBAL_STATIC_INFO.PD.CurrentHealth;
            Healther.ARMOR = GLOBAL_STATIC_INFO.PD.CurrentArmor;
        }

        /// <summary>
        /// Attaches or detaches the same five handlers. Calls stay balanced because only Active and
        /// SetPlayerHealth call this, guarded by isActive.
        /// </summary>
        void SetEvents(bool state) {
            if (state) {
                Healther.OnChangeArmor += OnChangeArmor;
                Healther.OnChangeHealth += OnChangeHealth;
                Healther.OnDeath += DeathPlayer;
                Healther.OnResurrection += PlayerRespawn;
                Healther.TakenDamage += OnTakenDamage;
            }
            else {
                Healther.OnChangeArmor -= OnChangeArmor;
                Healther.OnChangeHealth -= OnChangeHealth;
                Healther.OnDeath -= DeathPlayer;
                Healther.OnResurrection -= PlayerRespawn;
                Healther.TakenDamage -= OnTakenDamage;
            }
        }

        void OnTakenDamage(int damage) {
            if (OnTakeDamage != null) {
                OnTakeDamage(damage);
            }
        }

        /// <summary>
        /// Without a Healther the state stays false even when true is requested, so a later
        /// SetPlayerHealth can still subscribe.
        /// </summary>
        public void Active(bool state) {
            if (state == isActive) {
                return;
            }
            
            if (Healther != null) {
                isActive = state;
                SetEvents(state);
            }
            else {
                isActive = false;
            }
        }

        private void DeathPlayer(GameObject sender) {
            GlobalEventInGame.PlayerIsDeath();
        }

        private void PlayerRespawn() {
            GlobalEventInGame.PlayerRespawn();
        }

        /// <summary>
        /// Saved progress is updated before listeners run, so anything reading PD from a
        /// ChangeHealth handler already sees the new value.
        /// </summary>
        void OnChangeHealth(int val, int max) {
            GLOBAL_STATIC_INFO.PD.CurrentHealth = val;
            if (ChangeHealth != null) {
                ChangeHealth(val, max);
            }
        }

        void OnChangeArmor(int val, int max) {
            GLOBAL_STATIC_INFO.PD.CurrentArmor = val;
            if (ChangeArmor != null) {
                ChangeArmor(val, max);
            }
        }
    }

    public class MediatorDeath {
        bool isActive = false;

        /// <summary>
        /// Only real state changes reach FailMission; a repeated call with the same state returns
        /// early.
        /// </summary>
        public void Active(bool state) {
            if (isActive == state) {
                return;
            }
            isActive = state;
            FailMission(state);
        }

        void Death() {

        }

        void FailMission(bool state) {
            if(state) {

            } else {

            }
        }
    }

    public class MoneyControl {
        private int _money;

        public int Money {
            get {
                return _money;
            }
            // The value is written to PD and read back, so _money always matches the stored
            // amount. Change fires on every assignment, even when the amount is unchanged.
            set {
                GLOBAL_STATIC_INFO.PD.Money = value;
                _money = GLOBAL_STATIC_INFO.PD.Money;
                if (Change != null) {
                    Change(_money);
                }
            }
        }

        public event Action<int> Change;

        /// <summary>
        /// Goes through the setter, so Change fires once with the starting balance.
        /// </summary>
        public void Init() {
            Money = GLOBAL_STATIC_INFO.PD.Money;
        }
    }

    public class WeaponControl {
        public Action<Weapon> ChangeWeapon;

        public WeaponsSubTypes CurrentWeapon;

        public Weapon Weapon;
        public MeleeCombat Damager;

        public bool ChangeTypeWeaponInSubtype(WeaponsKinds weaponKind) {
            return false;
        }

        public string ViewCountAmmo(WeaponsKinds weaponKind) {
            PropertiesWeapon weap = GetWeaponByKind(weaponKind);
            // Formats loaded rounds over the weapon's CountAmmo, e.g. 12 and 60 give "12/60".
            // Returns an empty string if the player lacks that kind.
            return weap == null ? string.Empty : weap.CurrentCountAmmoInCage + "/" + weap.CountAmmo;
        }

        public bool IsFullAmmo(WeaponsKinds weaponKind) {
            PropertiesWeapon weap = GetWeaponByKind(weaponKind);
            return weap != null && weap.OverAllAmmo == weap.Info.MaxCountAmmo;
        }

        /// <summary>
        /// Increase total ammo for weapons and store in GlobalStatic for saving
        /// </summary>
        /// <param name="weaponKind"></param>
        public void AddWeaponAmmo(WeaponsKinds weaponKind) {
            PropertiesWeapon weap = GetWeaponByKind(weaponKind);
            if (weap != null) {
                // Adds the refill amount that GLOBAL_STATIC_INFO gives for this weapon type, then
                // stores the resulting total in PD at the type's integer index.
                weap.ChangeCountAmmo += GLOBAL_STATIC_INFO.GetCountAmmo((int)weap.Type);
                GLOBAL_STATIC_INFO.PD.CountAmmoWeapons[(int)weap.Type] = weap.OverAllAmmo;
            }
        }

        /// <summary>
        /// Increase total ammo for weapons and store in GlobalStatic for saving
        /// </summary>
        /// <param name="weaponKind"></param>
        public void AddWeaponAmmo(WeaponsKinds weaponKind, int count) {
            PropertiesWeapon weap = GetWeaponByKind(weaponKind);
            if (weap != null) {
                weap.ChangeCountAmmo += count;
                GLOBAL_STATIC_INFO.PD.CountAmmoWeapons[(int)weap.Type] = weap.OverAllAmmo;
            }
        }

        /// <summary>
        /// Increase total ammo for weapons and store in GlobalStatic for saving
        /// </summary>
        /// <param name="count"></param>
        public void AddWeaponAllAmmo(int count) {
            // Called with 0 by OnSaveKostil, which changes no ammo and only copies every weapon's
            // current total into PD.
            if(Weapon != null && Weapon.data != null && Weapon.data.CurrentWeapons != null) {
                for(int i = Weapon.data.CurrentWeapons.Count - 1; i >= 0; i--) {
                    AddWeaponAmmo(Weapon.data.CurrentWeapons[i].Type, count);
                }
            }
        }

        public PropertiesWeapon GetWeaponByKind(WeaponsKinds weaponKind) {
            // Scans from the end, so the last listed weapon of a kind wins. Weapon and its data
            // must already be set.
            for (int i = Weapon.data.CurrentWeapons.Count - 1; i >= 0; --i) {
                if (Weapon.data.CurrentWeapons[i].Type == weaponKind) {
                    return Weapon.data.CurrentWeapons[i];
                }
            }
            return null;
        }

        public bool ChooseWeapon(WeaponsSubTypes subType) {
            // The previous subtype is captured before switching. The button is rebound only when
            // crossing into or out of melee, because ranged-to-ranged switches keep
            // EbaniyKostilForShoot hooked.
            WeaponsSubTypes current = Weapon.CurrentTypeWeapon;
            if (Weapon.ChooseWeapon(subType)) {
                if (subType == WeaponsSubTypes.HandToHand) {
                    UIGamePanel.I.ClickButtonAttack -= Weapon.EbaniyKostilForShoot;
                    UIGamePanel.I.ClickButtonAttack += Damager.FightOn;
                } else if (current == WeaponsSubTypes.HandToHand) {
                    UIGamePanel.I.ClickButtonAttack += Weapon.EbaniyKostilForShoot;
                    UIGamePanel.I.ClickButtonAttack -= Damager.FightOn;
                }
                    
                return true;
            }
            return false;
        }

        public void ChooseNextSubTypeWeapon() {
            WeaponsSubTypes current = Weapon.CurrentTypeWeapon;
            do {
                // Steps forward and wraps with modulo, e.g. with COUNT_ELEMS 4 the last value 3
                // becomes 0. The loop stops at the first subtype ChooseWeapon accepts, or when it
                // lands on HandToHand.
                current = (WeaponsSubTypes)(((int)current + 1) % (int)WeaponsSubTypes.COUNT_ELEMS);
            } while (!ChooseWeapon(current) && current != WeaponsSubTypes.HandToHand);
        }

        public void ChoosePrevSubTypeWeapon() {
            WeaponsSubTypes current = Weapon.CurrentTypeWeapon;
            do {
                // Steps backward, wrapping 0 to COUNT_ELEMS - 1, with the same stop conditions as
                // the forward search.
                int id = ((int)current - 1);
                if (id < 0) {
                    id = (int)WeaponsSubTypes.COUNT_ELEMS - 1;
                }
                current = (WeaponsSubTypes)(id);
            } while (!ChooseWeapon(current) && current != WeaponsSubTypes.HandToHand);
        }

        public bool AvailableWeapon(WeaponsKinds kind) {
            return Weapon.data.CheckAvaialbleWeaponByKinds(kind);
        }

        public void SetWeapon(Weapon newWeapon, MeleeCombat newDmgControl) {
            // Both parts are required. The old handlers are unhooked first, so the attack button
            // never calls a replaced weapon or damager.
            if (newWeapon == null || newDmgControl == null) {
                return;
            }

            if (Weapon != null) {
                UIGamePanel.I.ClickButtonAttack -= Weapon.EbaniyKostilForShoot;
            }
            if (Damager != null) {
                UIGamePanel.I.ClickButtonAttack -= Damager.FightOn;
            }

            Weapon = newWeapon;
            Damager = newDmgControl;

            if (ChangeWeapon != null) {
                ChangeWeapon(Weapon);
            }

            // Re-applies the current subtype. ChooseWeapon hooks the attack button only on a switch
            // to or from melee, so the new weapon's shot, or the new Damager once, is hooked here.
            ChooseWeapon(Weapon.CurrentTypeWeapon);
            if (Weapon.CurrentTypeWeapon != WeaponsSubTypes.HandToHand) {
                UIGamePanel.I.ClickButtonAttack += Weapon.EbaniyKostilForShoot;
            } else {
                // Removing before adding leaves FightOn attached exactly once, even if
                // ChooseWeapon above already hooked it.
                UIGamePanel.I.ClickButtonAttack -= Damager.FightOn;
                UIGamePanel.I.ClickButtonAttack += Damager.FightOn;
            }

            // Restores each weapon's total from PD by type index, so a newly assigned Weapon
            // starts with the saved counts.
            if (Weapon != null && Weapon.data != null && Weapon.data.CurrentWeapons != null) {
                for (int i = Weapon.data.CurrentWeapons.Count - 1; i >= 0; i--) {
                    Weapon.data.CurrentWeapons[i].ChangeCountAmmo = GLOBAL_STATIC_INFO.PD.CountAmmoWeapons[
                        (int)Weapon.data.CurrentWeapons[i].Type];
                }
            }
        }

        /// <summary>
        /// It uses once. at start
        /// </summary>
        public void Init(Weapon newWeaponControl, MeleeCombat newDmgControl) {
            SetWeapon(newWeaponControl, newDmgControl);

            // Removing before adding keeps a single PreSave subscription if Init runs more than
            // once.
            GLOBAL_STATIC_INFO.PreSave -= OnSaveKostil;
            GLOBAL_STATIC_INFO.PreSave += OnSaveKostil;
        }

        void OnSaveKostil() {
            AddWeaponAllAmmo(0);
        }

        public bool OpenWeapon(int id) {
            return false;
        }

        /// <summary>
        /// true if weapon available and we change that. false otherwise
        /// </summary>
        /// <param name="subType"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public bool SetUnlimitedAmmo(WeaponsSubTypes subType, bool state = true) {
            PropertiesWeapon weap = null;
            // When the subtype is available, weap is filled through the ref argument and its
            // unlimited-ammo flag is set.
            if (Weapon.data.CheckAvailableWeapon(subType, ref weap)) {
                weap.SetUnlimitAmmo = state;
                return true;
            }
            return false;
        }
    }

    #endregion

    private class TestJ {
        float jj;
        TestJ self;
        public TestJ(float ll) {
            self = new TestJ(ll + 1);
            jj = ll;
        }

        public TestJ Get { get { return self; } set { self = value; } }
    }
}
