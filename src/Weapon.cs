/*
 * Handles a character's weapon choice and firing. ChooseWeapon swaps the active PropertiesWeapon
 * PW through WeaponsData, moves the reload and change handlers to the new weapon and tells the
 * Animator the current gun. Fire requests arrive through EbaniyKostilForShoot and split by
 * ShootingMode into immediate fire or a hallway variant with a half-second delay. While IsShoot is
 * set, Update calls Shooting each frame, which aims a ray and hands it to MakeAShot for
 * raycasting, damage, pedestrian alerts and crime points.
 */
using System;
using System.Collections;
using UnityEngine;

public class Weapon : MonoBehaviour
{
    /// <summary>
    /// Change fires after every successful switch, and PreChange receives the outgoing PW before it
    /// is dropped. ChangeOnFists fires only on a switch to fists.
    /// </summary>
    public Action<Weapon> Change;
    public Action ChangeMelee;
    public Action ChangeOnFists;
    public WeaponsSubTypes CurrentTypeWeapon;
    public WeaponsData data;
    public Action<PropertiesWeapon> PreChange;
    public Action<PropertiesWeapon> ChangePWGun;
    /// <summary>
    /// Stays false until the first ChooseWeapon call, so that call runs even when its subtype
    /// equals CurrentTypeWeapon.
    /// </summary>
    private bool IsInit;
    [HideInInspector]
    public PropertiesWeapon PW;
    private Transform PlayerTransform;
    private CharacterInfo character;
    private Animator m_Animator;
    private int idGun;
    [HideInInspector]
    [SerializeField]
    private IkWeaponPoints[] ikPoints;
    /// <summary>
    /// IsShoot keeps Update firing every frame. isClickShoot asks for a single shot on the next
    /// Update, and isTarget remembers whether the crosshair had a target on the last frame.
    /// </summary>
    private bool IsShoot;
    private bool isTarget;
    private bool isClickShoot;
    private bool isReloading;
    private bool isPrepareForShooting;
    public WeaponMode ShootingMode;
    /// <summary>
    /// Threshold on a roll of 0 to 100: a hit lands when the roll is at least Accuracy, so 50 gives
    /// 51 chances in 101.
    /// </summary>
    public int Accuracy = 50;
    [HideInInspector]
    public bool shootingAllowed = true;
    private readonly YieldInstruction yi = new WaitForSeconds(0.5f);

    /// <summary>
    /// Returns false when nothing changes: the same subtype after initialisation, MELEE, or a
    /// subtype that WeaponsData does not supply.
    /// </summary>
    public bool ChooseWeapon(WeaponsSubTypes subType)
    {
        if (CurrentTypeWeapon == subType && IsInit)
        {
            return false;
        }
        IsInit = true;
        // Choosing fists drops the current weapon entirely, so CheckGun reports FISTS because PW
        // is null.
        if (subType == WeaponsSubTypes.FISTS)
        {
            if (PW != null)
            {
                PW.ReloadAmmoAction -= OnReload;
                PW.OnChange -= OnChangePWGun;
                PW.DeactivePW();
                if (PreChange != null)
                {
                    PreChange(PW);
                }
                PW = null;
            }
            CurrentTypeWeapon = subType;
            CheckGun();
            if (ChangeOnFists != null)
                ChangeOnFists();
            if (Change != null)
            {
                Change(this);
            }
            return true;
        }
        if (subType == WeaponsSubTypes.MELEE)
        {
            return false;
        }
        // PW is passed by ref and may be replaced by CheckAvailableWeapon, so the outgoing weapon
        // is kept here to unhook and deactivate it after the new one is in place.
        PropertiesWeapon weapon = PW;
        if (!data.CheckAvailableWeapon(subType, ref PW))
        {
            return false;
        }
        if (weapon != null)
        {
            weapon.ReloadAmmoAction -= OnReload;
            weapon.OnChange -= OnChangePWGun;
            weapon.DeactivePW();
            if (PreChange != null)
            {
                PreChange(weapon);
            }
        }
        CurrentTypeWeapon = subType;
        PW.ReloadAmmoAction += OnReload;
        PW.OnChange += OnChangePWGun;
        PW.ActivePW();
        CheckGun();
        if (Change != null)
        {
            Change(this);
        }
        return true;
    }

    private void OnChangePWGun(PropertiesWeapon __pw)
    {
        if (ChangePWGun != null)
            ChangePWGun(__pw);
    }

    private void OnReload()
    {
        character.Anim.SetTrigger(AnimatorHashes.t_Reload);
    }

    private void ReloadComplete()
    {
    }

    /// <summary>
    /// Steps forward through the subtypes, wrapping around, until ChooseWeapon accepts one; the
    /// loop also ends once FISTS has been tried, even if that was refused.
    /// </summary>
    public void ChooseNextSubTypeWeapon()
    {
        WeaponsSubTypes nextSubType = CurrentTypeWeapon;
        do
        {
            nextSubType = (WeaponsSubTypes)(((int)nextSubType + 1) % (int)WeaponsSubTypes.COUNT_ELEMS);
        }
        while (!ChooseWeapon(nextSubType) && nextSubType != WeaponsSubTypes.FISTS);
    }

    public void ChoosePrevSubTypeWeapon()
    {
        WeaponsSubTypes prevSubType = CurrentTypeWeapon;
        do
        {
            // Stepping back from 0 wraps to COUNT_ELEMS - 1.
            int typeOfWeapon = (int)prevSubType - 1;
            if (typeOfWeapon < 0)
            {
                typeOfWeapon = (int)WeaponsSubTypes.COUNT_ELEMS - 1;
            }
            prevSubType = (WeaponsSubTypes)typeOfWeapon;
        }
        while (!ChooseWeapon(prevSubType) && prevSubType != WeaponsSubTypes.FISTS);
    }

    private void Awake()
    {
        character = GetComponent<CharacterInfo>();
        PlayerTransform = character.TF;
        m_Animator = character.Anim;
    }

    private void OnEnable()
    {
        CheckGun();
    }
    /// <summary>
    /// Only CUSTOM mode drives the Animator: the trigger starts a gun change, and the integer
    /// carries PW's subtype, or FISTS when there is no weapon.
    /// </summary>
    public void CheckGun()
    {
        if(ShootingMode == WeaponMode.CUSTOM){

            m_Animator.SetTrigger(AnimatorHashes.t_ChangeGun);

            m_Animator.SetInteger(
                AnimatorHashes.i_CurrentGun,
                PW != null ? (int)PW.SubType : (int)WeaponsSubTypes.FISTS
            );
        }
    }

    private void PlayIK(int id)
    {
        ikPoints[idGun].Active(true);
    }

    /// <summary>
    /// In CUSTOM mode, with the crosshair enabled but empty, it asks for the next target before the
    /// shot is taken.
    /// </summary>
    private void ContinueShoot()
    {
        isClickShoot = true;
        if (ShootingMode == WeaponMode.CUSTOM && PlayerCrosshair.Instance.enabled && PlayerCrosshair.Instance.TARGET == null)
        {
            PlayerCrosshair.Instance.FindNextTarget();
        }
    }
    
    public void EbaniyKostilForShoot(bool _state){
        // Turns fire on or off, routed by ShootingMode; other modes ignore the call.
        switch (ShootingMode)
        {
            case WeaponMode.CUSTOM:
                ShootOn(_state);
                break;
            case WeaponMode.HALLWAY:
                OnShootHallWay(_state);
                break;
        }
    }
    /// <summary>
    /// Releasing fire schedules DropHands after 1 s when no target is held; with a target the hands
    /// stay raised.
    /// </summary>
    private void ShootOn(bool _state)
    {
        if (_state)
        {
            IsShoot = true;
            StartShooting();
        }
        else
        {
            IsShoot = false;
            if (PlayerCrosshair.Instance.TARGET == null)
            {
                Invoke("DropHands", 1f);
            }
            else
            {
                CancelInvoke("DropHands");
            }
        }
    }
    /// <summary>
    /// Pressing fire takes effect only with a crosshair target and no delay already running; the
    /// shot starts after the 0.5 s coroutine. Otherwise both flags are cleared.
    /// </summary>
    private void OnShootHallWay(bool _state)
    {
        if (_state)
        {
            if (PlayerCrosshair.Instance.HAS_TARGET && !isPrepareForShooting)
            {
                // The hallway main character is told only when this weapon sits on the player's
                // object.
                if (TestHallwayController.I != null && Player.Info.GO == this.gameObject)
                {
                    TestHallwayController.I.mainCharacterCtrl.Shooooooting(_state);
                }
                isPrepareForShooting = true;
                StartCoroutine("ShootInHallwayMode");
            }
            else
            {
                IsShoot = isPrepareForShooting = false;
            }
        }
        else
        {
            if (TestHallwayController.I != null && Player.Info.GO == this.gameObject)
            {
                TestHallwayController.I.mainCharacterCtrl.Shooooooting(_state);
            }
            // Stopped by name because StartCoroutine was given the same string; Unity stops only
            // string-started coroutines this way.
            StopCoroutine("ShootInHallwayMode");
            IsShoot = isPrepareForShooting = false;
            if (PlayerCrosshair.Instance.TARGET == null)
            {
                Invoke("DropHands", 1f);
            }
            else
            {
                CancelInvoke("DropHands");
            }
        }
    }

    private IEnumerator ShootInHallwayMode()
    {
        yield return yi;
        IsShoot = true;
        StartShooting();
    }

    /// <summary>
    /// Raises the arms through Attake: 0 when idGun is -1, otherwise 2. For idGun 1 or 3 it enables
    /// that IK point and leaves firing to IsShoot in Update; other guns request one shot through
    /// ContinueShoot.
    /// </summary>
    public void StartShooting()
    {
        CancelInvoke("DropHands");
        character.MoveControl.Attake((idGun == -1) ? 0 : 2);
        if (idGun == 3 || idGun == 1)
        {
            ikPoints[idGun].Active(true);
        }
        else
        {
            ContinueShoot();
        }
    }

    public void UnShootKostil(){
        if (idGun == 3 || idGun == 1)
        {
            ikPoints[idGun].Active(false);
        }
    }

    /// <summary>
    /// Priority each frame: a missing crosshair disables this component, then a pending single
    /// shot, then continuous fire. Otherwise the target is edge-tracked: losing it schedules
    /// DropHands once, and gaining it cancels that and raises the arms once, with 0 for fists and 2
    /// otherwise.
    /// </summary>
    private void Update()
    {
        if (PlayerCrosshair.Instance == null)
        {
            enabled = false;
        }
        else if (isClickShoot)
        {
            isClickShoot = false;
            Shooting();
        }
        else if (IsShoot)
        {
            Shooting();
        }
        else if (PlayerCrosshair.Instance.TARGET == null)
        {
            if (isTarget)
            {
                isTarget = false;
                Invoke("DropHands", 1f);
            }
        }
        else
        {
            CancelInvoke("DropHands");
            if (!isTarget)
            {
                isTarget = true;
                character.MoveControl.Attake((CurrentTypeWeapon == WeaponsSubTypes.FISTS) ? 0 : 2);
            }
        }
    }

    /// <summary>
    /// Called by name through Invoke; it lowers the IK point for idGun 1 or 3 and resets the arm
    /// pose to 0.
    /// </summary>
    private void DropHands()
    {
        if (idGun == 3 || idGun == 1)
        {
            ikPoints[idGun].Active(false);
        }
        character.MoveControl.Attake(0);
    }

    /// <summary>
    /// Does nothing when PW.Shot is false or the ray hits nothing within MaxDistance. Any hit
    /// alerts pedestrians and adds 3 crime points while below 2 stars.
    /// </summary>
    public void MakeAShot(Ray ray)
    {
        if (PW == null)
        {
            EditorDebugError.AnyError(this.GetType(), " MakeAShot PW is null",true);
            return;
        }
        RaycastHit hitInfo;
        if (PW.Shot && Physics.Raycast(ray, out hitInfo, PW.Info.MaxDistance))
        {
            if (hitInfo.collider != null)
            {
                // A shotgun ignores the hit collider and uses only the hit point to aim its
                // pellets.
                if (PW.SubType != WeaponsSubTypes.SHOTGUNS)
                {
                    CheckBulletHit(hitInfo.collider);
                    if (BulletHitPoolController.I)
                    {
                        BulletHitPoolController.I.Hit(hitInfo);
                    }
                    else
                    {
                        EditorDebugError.AnyError(this.GetType(), " BulletHitPoolController is null",true);
                    }
                }
                else
                {
                    ShotGunCheck(hitInfo.point);
                }
            }
            if (ShootsController.Instance)
            {
                ShootsController.Instance.CheckPedestriansAfterShooting(PlayerTransform, 1f);
            }
            else
            {
                EditorDebugError.AnyError(this.GetType(), " ShootsController is null",true);
            }
            if (PoliceController.Instance)
            {
                if (PoliceController.Instance.Stars < 2)
                {
                    PoliceController.Instance.AddCrimeStar(3);
                }
            }
            else
            {
                EditorDebugError.AnyError(this.GetType(), " PoliceController is null",true);
            }
        }
    }

    /// <summary>
    /// Random.Range over ints excludes its top value, so 10 to 14 pellets fly from one unit above
    /// the player. Each direction is 25 units along the aim plus a random offset of up to a tenth
    /// of the distance. At 10 m that offset is up to 1 unit, about 2.3°, and within 1 m there is
    /// none.
    /// </summary>
    private void ShotGunCheck(Vector3 pnt)
    {
        Vector3 direction;
        int pellets = UnityEngine.Random.Range(10, 15);
        Vector3 origin = PlayerTransform.position + PlayerTransform.up;
        for (int i = 0; i < pellets; i++)
        {
            direction = (pnt - origin).normalized * 25f + UnityEngine.Random.insideUnitSphere * (((origin - pnt).sqrMagnitude <= 1f) ? 0f : (origin - pnt).magnitude) / 10f;
            RaycastHit raycastHit;
            if (UnityEngine.Physics.Raycast(origin, direction, out raycastHit) && raycastHit.collider != null)
            {
                CheckBulletHit(raycastHit.collider);
                if (BulletHitPoolController.I)
                {
                    BulletHitPoolController.I.Hit(raycastHit);
                }
            }
        }
    }

    /// <summary>
    /// Damageable targets are found through the collider's parents, while bandit and policeman
    /// components are looked up in its children; both are turned on the player before the damage is
    /// dealt.
    /// </summary>
    private void CheckBulletHit(Collider hitCollider)
    {
        Healther healther = hitCollider.GetComponentInParent<Healther>();
        if (healther != null)
        {
            BanditCtrl banditCtrl = hitCollider.GetComponentInChildren<BanditCtrl>();
            if (banditCtrl != null)
            {
                banditCtrl.AttackBand(PlayerTransform, false);
            }
            Policeman policeman = hitCollider.GetComponentInChildren<Policeman>();
            if (policeman != null)
            {
                policeman.SetTarget(PlayerTransform);
                policeman.behaviorType = PolicemanState.Attack;
            }
            healther.TakeDamage(PW.Info.DamageInBody, false, this.gameObject);
            // A kill adds 15 crime points below 3 stars and 10 at or above, where there
            // are police, then moves the crosshair on.
            if (healther.HP <= 0)
            {
                if (PoliceController.Instance)
                {
                    if (PoliceController.Instance.Stars < 3)
                    {
                        PoliceController.Instance.AddCrimeStar(15);
                    }
                    else
                    {
                        PoliceController.Instance.AddCrimeStar(10);
                    }
                }
                PlayerCrosshair.Instance.FindNextTarget();
            }
            // The Health guard keeps the slider fraction from dividing by zero; HP 30 of 120 shows
            // 0.25.
            if (healther.Health > 0)
            {
                if (EnemyHealthController.Instance != null)
                {
                    EnemyHealthController.Instance.ViewHealthSlider((float)healther.HP / healther.Health, hitCollider.transform);
                }
            }
        }
        else
        {
            // Anything else is checked for a car, which takes DamageInOther only when the Accuracy
            // roll passes.
            CarLife carLife = hitCollider.GetComponentInParent<CarLife>();
            if (carLife != null)
            {
                if (UnityEngine.Random.Range(0, 101) >= Accuracy)
                {
                    carLife.SetDamage(PW.Info.DamageInOther);
                }
            }
        }
    }

    /// <summary>
    /// Nothing fires while IsFallBack is set. The ray starts 0.4 up plus the player's up axis, then
    /// 0.1 forward in CUSTOM mode or 5 forward otherwise. Its direction runs between the 0.4-raised
    /// player and target positions, so the origin offsets do not bend it; without a target it fires
    /// straight ahead.
    /// </summary>
    public void Shooting()
    {
        if(character.MoveControl.IsFallBack){
            return;
        }
        if (PlayerTransform != null)
        {
            Ray ray = new Ray();
            if (PlayerCrosshair.Instance.TARGET != null)
            {
                ray.origin = PlayerTransform.position + new Vector3(0f, 0.4f, 0f) + ((ShootingMode == WeaponMode.CUSTOM) ? PlayerTransform.forward * 0.1f + PlayerTransform.up : PlayerTransform.forward * 5f + PlayerTransform.up);
                ray.direction = PlayerCrosshair.Instance.TARGET.position + new Vector3(0f, 0.4f, 0f) - (PlayerTransform.position + new Vector3(0f, 0.4f, 0f));
                MakeAShot(ray);
            }
            else
            {
                ray.origin = PlayerTransform.position + new Vector3(0f, 0.4f, 0f) + ((ShootingMode == WeaponMode.CUSTOM) ? PlayerTransform.forward * 0.1f + PlayerTransform.up : PlayerTransform.forward * 5f + PlayerTransform.up);
                ray.direction = PlayerTransform.forward;
                MakeAShot(ray);
            }
        }
    }
    /// <summary>
    /// A direct hit with no raycast: a living target takes DamageInOther when PW.Shot is true and
    /// the Accuracy roll passes.
    /// </summary>
    public void MakeAShot(Healther targetShot)
    {
        if(targetShot.isLived && PW.Shot && UnityEngine.Random.Range(0, 101) >= Accuracy)
        {
            targetShot.TakeDamage(PW.Info.DamageInOther, false, this.gameObject);
        }
    }
}
