/*
 * Keeps the bonuses offered in the bonus panel. Init builds four instant bonuses keyed by their
 * GiftType number, and each bonus has an action that changes health, armor, police stars or ammo.
 * Start hands that dictionary to the UI panel and hooks the plus button, which opens the panel and
 * checks availability. Every bonus action starts one shared loop that polls each container once a
 * second. The loop ends when no container's CheckState returns true and then clears timeCoroutine,
 * so the next action can start it again; disabling the object pauses the loop and enabling it
 * resumes it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class BonusesController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake with no check, so a later instance replaces an earlier one.
    /// </summary>
    public static BonusesController Instance;

    public UIBonusesPanel UIPanel;
    public HintPanel HintForBonuses;
    public UIPointerDownUpElements PlusButton;
    /// <summary>
    /// Non-null while the loop runs or is paused by OnDisable. TimeCount sets it back to null when
    /// it ends.
    /// </summary>
    Coroutine timeCoroutine;
    /// <summary>
    /// A single WaitForEndOfFrame is reused for every step of the loop.
    /// </summary>
    YieldInstruction yi = new WaitForEndOfFrame();

    private bool russian;
    /// <summary>
    /// Keyed by the int value of GiftType. Dictionary.Add throws on a repeated key, so Init can run
    /// only once per component.
    /// </summary>
    Dictionary<int, BonusContainer> bonusesList = new Dictionary<int, BonusContainer>();
    /// <summary>
    /// Objects spawned by unique bonuses, with at most one per GiftType.
    /// </summary>
    Dictionary<GiftType, UniqueBonus> CreatedBonusesDict = new Dictionary<GiftType, UniqueBonus>();

    void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start ()
    {
        russian = GLOBAL_STATIC_INFO.RUL;
        // Must run before SetBonuses, which does nothing while the dictionary is empty.
        Init();

        PlusButton.Callback += OnClickPlusButton;
        SetBonuses();
    }
    private void OnEnable()
    {
        // A loop stopped by OnDisable goes on when the object is enabled again.
        if (timeCoroutine != null)
            timeCoroutine = StartCoroutine(TimeCount());
    }
    private void OnDisable()
    {
        // Clears nothing else: timeCoroutine keeps its old value, so OnEnable restarts the loop
        // and StartTimer does not start a second one.
        if (timeCoroutine != null)
            StopCoroutine(timeCoroutine);
    }
    void Init()
    {
        var quickBonus = new BonusContainer(string.Empty, GiftType.HEALTH, BonusType.InMoment, 50, AddHealth);
        quickBonus.SetTime(300);
        bonusesList.Add((int)GiftType.HEALTH, quickBonus);
        quickBonus = new BonusContainer(string.Empty, GiftType.ARMOR, BonusType.InMoment, 50, AddArmor);
        quickBonus.SetTime(300);
        bonusesList.Add((int)GiftType.ARMOR, quickBonus);
        // The -2 is the number shown on the panel for this bonus, and it matches the two stars the
        // action removes.
        quickBonus = new BonusContainer(string.Empty, GiftType.COP_STARS, BonusType.InMoment, -2, DecreaseCopStars);
        quickBonus.SetTime(300);
        bonusesList.Add((int)GiftType.COP_STARS, quickBonus);
        quickBonus = new BonusContainer(string.Empty, GiftType.AMMO, BonusType.InMoment, 50, AddAmmo);
        quickBonus.SetTime(60);
        bonusesList.Add((int)GiftType.AMMO, quickBonus);
    }
	void OnClickPlusButton(int id, bool status)
    {
        // Acts only on a false status; a true status returns at once.
        if (status) return;
        UserAnalytics.PushMessageSent("USER_ACTION_EVENTS:{ Click BonusPanel } ");
        UIPanel.Active(true);
        UIPanel.CheckBonuses(bonusesList);
    }
    bool ViewAds()
    {
        return true;
    }
    #region Callback Events

    #region BonusPanel
    // timer

    void StartTimer()
    {
        // The null check makes bonuses taken in a row share one loop instead of starting several.
        if (timeCoroutine == null)
            timeCoroutine = StartCoroutine(TimeCount());
    }
    public void AddHealth()
    {
        Player.Info.LifeControl.HP += 50;
        UserAnalytics.PushMessageSent("BONUS_EVENTS:{ +50 HP }");
        StartTimer();
    }
    public void AddArmor()
    {
        Player.Info.LifeControl.ARMOR += 50;
        UserAnalytics.PushMessageSent("BONUS_EVENTS:{ +50 ARMOR }");
        StartTimer();
    }
    public void DecreaseCopStars()
    {
        // Only applies when there is at least one star; with one star the Stars setter clamps the
        // result to 0.
        if (PoliceController.Instance.Stars > 0)
        {
            PoliceController.Instance.Stars -= 2;
            UserAnalytics.PushMessageSent("BONUS_EVENTS:{ -2 Police Stars }");
        }
        StartTimer();
    }
    public void AddAmmo()
    {
        PlayerController.I.ControlWeapon.AddWeaponAllAmmo(50);
        UserAnalytics.PushMessageSent("BONUS_EVENTS:{ +50 ammo all weapons }");
        StartTimer();
    }
    public void TakeUniqueCar()
    {
        if (!CreatedBonusesDict.ContainsKey(GiftType.UNIQUE_CAR))
        {
            // Spawns the car 10 units in front of the player and 2 units up, turned the same way
            // as the player.
            var go = CarShopController.Instance.CreateCar(CarsKinds.Dominator, Player.Info.TF.position + Player.Info.TF.forward * 10f + Vector3.up * 2f, Player.Info.TF.rotation);
            if (go != null)
            {
                // Stored only when CreateCar returned an object. A null result leaves the key
                // free, so the next call tries again.
                CreatedBonusesDict.Add(GiftType.UNIQUE_CAR, new UniqueBonus(go));
            }
        }
        StartTimer();
        ViewAds();
    }
    /// <summary>
    /// Takes the player out if he is driving this car, freezes its physics, lifts it 100 units and
    /// destroys it after 3 seconds. The key is removed at once, so a new car can be made before the
    /// old one is gone.
    /// </summary>
    private void DestroyUniqueCar(BonusType type)
    {
        UniqueBonus ub;
        if (CreatedBonusesDict.TryGetValue(GiftType.UNIQUE_CAR, out ub))
        {
            if (Player.CurrentObjectPlayerControl == ub.BonusObject.transform)
                PlayerController.I.CarControl.GetOutOfVehicle();

            ub.BonusObject.GetComponent<Rigidbody>().isKinematic = true;
            ub.BonusObject.transform.position += Vector3.up * 100;
            Destroy(ub.BonusObject, 3);
            CreatedBonusesDict.Remove(GiftType.UNIQUE_CAR);
        }
    }
    public void TakeUniqueWeapon()
    {
        StartTimer();
        ViewAds();
    }
    public void TakeHulkGloves()
    {
        StartTimer();
        ViewAds();
    }
    public void SetBonuses()
    {
        // Skips an unassigned panel and an empty list.
        if (UIPanel && bonusesList.Count > 0)
        {
            UIPanel.SetAllBonuses(bonusesList);
        }
    }
    public void ActiveBonusByID(GiftType gift)
    {
        BonusContainer container;
        // A gift that is not in the list is ignored.
        if (bonusesList.TryGetValue((int)gift, out container))
        {
            container.ActivateBonus();
        }
    }
    public bool CheckBonusByID(GiftType gift)
    {
        BonusContainer container;
        if (bonusesList.TryGetValue((int)gift, out container))
        {
            // A gift that is not in the list counts as unavailable.
            return container.CheckAvailable();
        }
        else return false;
    }
    #endregion

    #endregion

    #region Coroutines
    IEnumerator TimeCount()
    {
        // The first check comes one second after the start on real time, so timeScale does not
        // stretch it.
        float pauseEndTime = Time.realtimeSinceStartup + 1;
        int activeBonuses;
        while (true)
        {
            yield return yi;
            // Runs once per real second. For example, a loop started at 10.0 s checks on the first
            // frame end after 11.0 s, and then about a second after that check.
            if (pauseEndTime <= Time.realtimeSinceStartup)
            {
                activeBonuses = 0;
                foreach (var container in bonusesList.Values)
                {
                    if (container.CheckState()) activeBonuses++;
                }
                pauseEndTime = Time.realtimeSinceStartup + 1;
                // Leaves the loop only when no container's CheckState returned true during this
                // pass.
                if (activeBonuses == 0)
                    break;
            }
        }
        timeCoroutine = null;
    }
    #endregion
}

/// <summary>
/// Wraps a spawned bonus object and an optional end callback. EndBonusActivate passes
/// BonusType.ByTime to that callback.
/// </summary>
public class UniqueBonus
{
    public event UnityAction<BonusType> EndBonusEvent;
    public GameObject BonusObject;
    public UniqueBonus(GameObject obj)
    {
        BonusObject = obj;
    }
    public UniqueBonus(GameObject obj, UnityAction<BonusType> callback)
    {
        BonusObject = obj;
        // A null callback leaves the event empty, so EndBonusActivate then does nothing.
        if (callback != null)
            EndBonusEvent = callback;
    }
    public void EndBonusActivate()
    {
        if (EndBonusEvent != null)
            EndBonusEvent.Invoke(BonusType.ByTime);
    }
}
