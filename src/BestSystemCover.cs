/*
 * Switches the player between free movement and a cover-to-cover shooting mode for a hallway
 * mission, and moves the player between cover points with swipes on a touchpad.
 * ActivateMobsAndLines starts the mission, places the player and raises OnCombatStart, whose
 * handler StartBattle hooks the touchpad and arrival callbacks and swaps the camera and animator.
 * DisableMobs, subscribed to the mission's completion event, raises OnCombatEnd so EndBattle
 * undoes those changes. A swipe chooses the back, right or left cover and sends the AI agent
 * there. The running and cameraFlying flags block further swipes until the agent arrives and any
 * camera flight ends.
 */
using UnityEngine;
using UnityEngine.Events;

public class BestSystemCover : MonoBehaviour
{
    public HallwayMission CurrentMission;

    public RuntimeAnimatorController DefaultController;
    public RuntimeAnimatorController HallwayController;

    /// <summary>
    /// Assigned in Awake, so other components can read it from their Start; if several instances
    /// exist, the last one to wake wins.
    /// </summary>
    public static BestSystemCover Instance { get; private set; } // Создание одного экземпляра BestSystemCover

    /// <summary>
    /// Swipes are ignored while this holds an enemy.
    /// </summary>
    private Transform selectedEnemy;

    [Header("Camera, touchpads, buttons: ")]
    private FreeLookCam FreeLook;
    private ManualTouch tpad; // использование джойстика для быстрого передвижения

    /// <summary>
    /// Touchpad point captured when the finger goes down; OnEndTouch subtracts it from the point
    /// where the finger lifts.
    /// </summary>
    private Vector2 startTouchPadPosition;

    public FlyingCamImproved FlyingCamera;

    [Header("Player controller: ")]
    public MainCharacterHallwayController playerHallwayControl;

    private PlayerCrosshair PCrosshair;

    private Transform playerTransform;
    private Animator playerAnimator;

    private ImprovedAICharacterControl playerCharacterControl;
    private EnemyHallway currentEnemy;

    private float gunTimer = 0f; // Переменная, конторлирующая поведение после выстрела

    public bool InCombat = false; // булева переменная для определения нахождения в перестрелке

    private bool outOfCover = false; // Проверка того, что игрок вышел из укрытия
    private bool running = false; // Бег персонажа к определённой цели
    /// <summary>
    /// Set when a flight toward a cover's camera point starts, and cleared by EndCameraFlight or by
    /// leaving combat.
    /// </summary>
    private bool cameraFlying = false; // Камера летит

    private Coroutine CheckAmmoCoroutine; // Сопрограмма для CheckAmmoCoroutine
    private bool reloading = false;
    private bool isShooting = false;

    public event System.Action OnCombatStart;
    public event System.Action OnCombatEnd;

    // ==================  Создание одного экземпляра класса  ================== //

    private void Awake()
    {
        Instance = this;
    }

    // =======================  Подключение компонетов  ======================== //
    private void Start()
    {
        // These singletons must already be assigned by their own Awake, since Start only reads
        // them.
        FreeLook = FreeLookCam.I;

        playerAnimator = Player.Info.Anim;
        playerTransform = Player.Info.TF;
        playerCharacterControl = Player.Info.AI;
        PCrosshair = PlayerCrosshair.Instance;

        tpad = ManualTouch.I;
        FlyingCamera = FlyingCamImproved.I;
    }

    private void OnEnable()
    {
        // The class listens to its own events, so if the component is disabled, raising
        // OnCombatStart or OnCombatEnd runs neither StartBattle nor EndBattle.
        OnCombatStart += StartBattle;
        OnCombatEnd += EndBattle;
    }

    private void OnDisable()
    {
        OnCombatStart -= StartBattle;
        OnCombatEnd -= EndBattle;
    }

    // ======================  Методы для быстрого передвижения  ===================== //
    /// <summary>
    /// Метод срабатывает, когда на тачпад совершают нажатие
    /// </summary>
    private void OnStartTouch()
    {
        startTouchPadPosition = tpad.PublicMotionPoint;
    }

    /// <summary>
    /// Метод срабатывает, когда на тачпад палец выводят
    /// </summary>
    private void OnEndTouch()
    {
        // Swipes count only in combat, with the player standing in cover, the camera at rest and
        // no enemy selected.
        if (InCombat && !running && !cameraFlying && selectedEnemy == null)
        {
            Vector2 endPadPoint = tpad.PublicMotionPoint;
            float xNow = endPadPoint.x - startTouchPadPosition.x; // Удаление от старта по оси x
            float yNow = endPadPoint.y - startTouchPadPosition.y; // Удаление от старта по оси y
            // xMod is minus the absolute x distance, so a swipe goes back only when it points down
            // more than sideways. For example, an offset of (3, -5) gives xMod -3; since -5 < -3
            // it goes back. An offset of (3, -2) fails that test and goes right, and (0, 0) does
            // nothing.
            float xMod = xNow > 0 ? -xNow : xNow; // Значение xNow по модулю

            if (yNow < 0 && yNow < xMod)
            {
                // The target node is read from the mission before GoBack, GoRightNode or
                // GoLeftNode is called. CheckTargetReached later snaps the player to whatever
                // CurrentCoverPoint the mission holds after that call.
                if (CurrentMission.CheckParentPoint())
                {
                    playerHallwayControl.NoCover();
                    playerCharacterControl.SetTarget(CurrentMission.PreviousCoverPoint.selfTransform);
                    CurrentMission.PreviousCoverPoint.DeactivateHighlight();

                    if (CurrentMission.PreviousCoverPoint.CameraPointTransform)
                    {
                        cameraFlying = true;
                        FlyingCamera.FlyFromTo(CurrentMission.PreviousCoverPoint.CameraPointTransform);
                        // Each flight adds one subscription, which EndCameraFlight removes, so
                        // handlers do not pile up across moves.
                        FlyingCamera.OnFlyEnd += EndCameraFlight;
                    }

                    CurrentMission.GoBack();
                    SetRunningMode(true);
                }
            }
            else if (xNow > 0)
            {
                if (CurrentMission.CheckRightNode())
                {
                    playerHallwayControl.NoCover();
                    playerCharacterControl.SetTarget(CurrentMission.CurrentCoverPoint.RightNode.selfTransform);
                    CurrentMission.CurrentCoverPoint.RightNode.DeactivateHighlight();

                    if (CurrentMission.CurrentCoverPoint.RightNode.CameraPointTransform)
                    {
                        cameraFlying = true;
                        FlyingCamera.FlyFromTo(CurrentMission.CurrentCoverPoint.RightNode.CameraPointTransform);
                        FlyingCamera.OnFlyEnd += EndCameraFlight;
                    }

                    CurrentMission.GoRightNode();
                    SetRunningMode(true);
                }
            }
            else if (xNow < 0)
            {
                if (CurrentMission.CheckLeftNode())
                {
                    playerHallwayControl.NoCover();
                    playerCharacterControl.SetTarget(CurrentMission.CurrentCoverPoint.LeftNode.selfTransform);
                    CurrentMission.CurrentCoverPoint.LeftNode.DeactivateHighlight();

                    if (CurrentMission.CurrentCoverPoint.LeftNode.CameraPointTransform)
                    {
                        cameraFlying = true;
                        FlyingCamera.FlyFromTo(CurrentMission.CurrentCoverPoint.LeftNode.CameraPointTransform);
                        FlyingCamera.OnFlyEnd += EndCameraFlight;
                    }

                    CurrentMission.GoLeftNode();
                    SetRunningMode(true);
                }
            }
        }
    }

    /// <summary>
    /// Unsubscribes itself before clearing the flag, so the next flight starts with exactly one
    /// handler attached.
    /// </summary>
    public void EndCameraFlight()
    {
        FlyingCamera.OnFlyEnd -= EndCameraFlight;
        cameraFlying = false;
    }

    /// <summary>
    /// Resets the flying camera's offsets and speed the same way StartBattle does. Combat starts
    /// only when a mission is assigned.
    /// </summary>
    public void ActivateMobsAndLines()
    {
        FlyingCamera.enabled = true;
        FlyingCamera.ChangeCamPos(0, 0, 0);
        FlyingCamera.ChangePivot(0, 0, 0);
        FlyingCamera.FlySpeed = 0.4f;

        if (CurrentMission != null)
        {
            CurrentMission.ActivateMobsAndLines();
            CurrentMission.MissionCompleteEvent += DisableMobs;

            if (CurrentMission.StartPoint)
            {
                CurrentMission.SetStartPoint();
                playerCharacterControl.Agent.enabled = true;
                playerCharacterControl.SetTarget(CurrentMission.CurrentCoverPoint.selfTransform);
                // Vector3.forward is world +Z, not the start point's facing, so the player appears
                // one unit along world Z from the start point.
                Player.Info.TF.position = CurrentMission.StartPoint.selfTransform.position + Vector3.forward;
                Player.Info.TF.rotation = CurrentMission.StartPoint.selfTransform.rotation;

                if (CurrentMission.StartPoint.CameraPointTransform)
                {
                    // The camera is snapped onto the point before FlyFromTo, so the flight starts
                    // from the target pose.
                    FlyingCamera.transform.position = CurrentMission.StartPoint.CameraPointTransform.position;
                    FlyingCamera.transform.rotation = CurrentMission.StartPoint.CameraPointTransform.rotation;
                    FlyingCamera.FlyFromTo(CurrentMission.StartPoint.CameraPointTransform);
                }
            }

            OnCombatStart?.Invoke();
        }
    }

    /// <summary>
    /// Unsubscribes before ending combat and then clears CurrentMission, so a second call does
    /// nothing.
    /// </summary>
    public void DisableMobs()
    {
        if (CurrentMission != null)
        {
            CurrentMission.MissionCompleteEvent -= DisableMobs;
            CurrentMission.DeactivateMobsAndLines();
            OnCombatEnd?.Invoke();
            CurrentMission = null;
        }
    }

    /// <summary>
    /// Переход из универсального режима в режим перестрелки в укрытиях
    /// </summary>
    private void StartBattle()
    {
        // A thinner, taller capsule while in cover; EndBattle restores radius 0.3 and height 2.0.
        Player.Info.GO.GetComponent<CapsuleCollider>().radius = 0.1f;
        Player.Info.GO.GetComponent<CapsuleCollider>().height = 2.2f;

        tpad.StartTouch += OnStartTouch;
        tpad.EndTouch += OnEndTouch;

        SetCombatMode(true);
        playerHallwayControl.OnEndShootingAnimation += StopShooting;
        playerAnimator.runtimeAnimatorController = HallwayController;
        // CheckTargetReached fires when the agent arrives; it is subscribed only during combat,
        // where CurrentMission is expected to be set.
        playerCharacterControl.WasReachedTarget += CheckTargetReached;
        FreeLook.enabled = false;
        FlyingCamera.enabled = true;

        FlyingCamera.ChangeCamPos(0, 0, 0);
        FlyingCamera.ChangePivot(0, 0, 0);
        FlyingCamera.FlySpeed = 0.4f;
        // This sets the flag directly instead of calling SetRunningMode, so the touchpad stays
        // enabled but swipes are ignored until the first arrival calls SetRunningMode(false).
        running = true;
    }

    /// <summary>
    /// Отключение режима перестрелки и включение универсального режима героя
    /// </summary>
    private void EndBattle()
    {
        Player.Info.GO.GetComponent<CapsuleCollider>().radius = 0.3f;
        Player.Info.GO.GetComponent<CapsuleCollider>().height = 2.0f;

        FlyingCamera.enabled = false;
        FreeLook.enabled = true;

        tpad.StartTouch -= OnStartTouch;
        tpad.EndTouch -= OnEndTouch;

        SetCombatMode(false);
        // Hands movement back to the player's normal controls once the hallway mode is gone.
        PlayerController.I.SetUserControl();
        playerHallwayControl.OnEndShootingAnimation -= StopShooting;
        playerAnimator.runtimeAnimatorController = DefaultController;
        playerCharacterControl.WasReachedTarget -= CheckTargetReached;
        SetRunningMode(false);
    }

    public void SetCombatMode(bool inCombat)
    {
        InCombat = inCombat;

        // Entering combat leaves flight state untouched; only leaving resets it.
        if (!inCombat)
        {
            // Leaving combat drops the pending flight callback and stops any flight in progress,
            // so the flight no longer blocks swipes.
            FlyingCamera.OnFlyEnd -= EndCameraFlight;
            FlyingCamera.AbortFlight();
            cameraFlying = false;
        }
    }

    private void CheckTargetReached()
    {
        SetRunningMode(false);
        // The agent only gets near the target, so position and rotation are copied exactly from
        // the cover point after the cover type is set.
        playerHallwayControl.SetCoverType(CurrentMission.CurrentCoverPoint.type);
        playerTransform.position = CurrentMission.CurrentCoverPoint.selfTransform.position;
        playerTransform.rotation = CurrentMission.CurrentCoverPoint.selfTransform.rotation;
    }

    /// <summary>
    /// While running, the touchpad, crosshair and the attack button's target view are all turned
    /// off, and they come back together on arrival.
    /// </summary>
    private void SetRunningMode(bool isRunning)
    {
        running = isRunning;
        tpad.enabled = !isRunning;
        PCrosshair.enabled = !isRunning;
        UIGamePanel.I.AttackButton.Button.ActiveClickable(Clickables.TargetView, !isRunning);
    }

    private void StartShooting()
    {
        // A shot starts only when none is in progress and the weapon isn't reloading; the flag is
        // cleared by the end-of-shooting animation event wired in StartBattle.
        if (!isShooting && !reloading)
        {
            isShooting = true;
        }
    }

    private void StopShooting()
    {
        isShooting = false;
    }
}
