/*
 * Runs a tutorial part in which Z walks to a spot during a cutscene and the player then drives
 * their car to a checkpoint. TaskStart moves the crane, container and doors out of this object
 * into manager.Global for later parts. It then resets the car, player and camera, and fades in to
 * Z_CUTSCENE. When Z reaches PosZ, ZComplete restores control and traffic, and the arrow then
 * switches between the car and Checkpoint as the player gets in and out. Entering the checkpoint
 * calls EndPart. Car death or player death calls TaskBreak, which fades out and reports failure
 * once.
 */
using System;
using UnityEngine;

// ReSharper disable once CheckNamespace
public class MissionTutorialPart2 : MonoBehaviour, ITask<MissionTutorialMain>
{
    public TriggerZone Checkpoint;
    public CharacterInfo Z;
    public Transform PosZ;
    public Transform CarStartPos;
    public Transform PlayerStartPos;
    public GameObject Crane;
    public GameObject Container;
    public Transform[] ContainerDoors;

    private MissionTutorialMain manager;
    /// <summary>
    /// The player's car transform, set in TaskStart; used as the arrow target and to recognise that
    /// car in the vehicle events.
    /// </summary>
    private Transform target;

    private int stateTask;

    public event Action EndPartMission;

    /// <summary>
    /// Detaches every handler and the respawn override before reporting completion, so later parts
    /// get default death handling.
    /// </summary>
    private void EndPart()
    {
        Checkpoint.Enter -= EndPart;
        CheckPointArrow.Instance.Remove(Checkpoint.TF);
        PlayerController.I.CarControl.InVeh -= ChangeArrowTargetCP;
        PlayerController.I.CarControl.OutVeh -= ChangeArrowTargetCar;
        WalkLifeController.I.SetManualRespawnActions(null, null, null);
        UserAnalytics.PushMessageSent("CHECKPOINTS:{ Mission_1_Part_2 - Complete } ");
        manager.TaskComplete();
    }

    /// <summary>
    /// Removing before adding keeps single subscriptions when a restarted part gets here again.
    /// </summary>
    private void StartMoveToContainer()
    {
        CheckPointArrow.Instance.AddTarget(target);
        PlayerController.I.CarControl.InVeh -= ChangeArrowTargetCP;
        PlayerController.I.CarControl.InVeh += ChangeArrowTargetCP;
        PlayerController.I.CarControl.OutVeh -= ChangeArrowTargetCar;
        PlayerController.I.CarControl.OutVeh += ChangeArrowTargetCar;
        Checkpoint.Enter -= EndPart;
        Checkpoint.Enter += EndPart;
    }

    /// <summary>
    /// Only entering the player's own car arms the checkpoint; any other vehicle leaves the arrow
    /// on the car.
    /// </summary>
    private void ChangeArrowTargetCP(VehicleInfo sender)
    {
        if (sender.TF == target)
        {
            Checkpoint.Active(true);

            CheckPointArrow.Instance.Remove(target);
            CheckPointArrow.Instance.AddTarget(Checkpoint.TF);
        }
    }

    /// <summary>
    /// Any exit, from whatever vehicle, disarms the checkpoint and points back at the car.
    /// </summary>
    private void ChangeArrowTargetCar(VehicleInfo sender)
    {
        Checkpoint.Active(false);
        CheckPointArrow.Instance.Remove(Checkpoint.TF);
        CheckPointArrow.Instance.AddTarget(target);
    }

    /// <summary>
    /// Thin wrappers that run act as the fade's callback and forward the optional time.
    /// </summary>
    private void ActionOnShowBlackScreen(Action act, float time = -1)
    {
        ControllerScreenBlack.Instance.Show(time, act, true);
    }

    private void ActionOnHideBlackScreen(Action act, float time = -1)
    {
        ControllerScreenBlack.Instance.Hide(time, act, true);
    }

    public void TaskStart(MissionTutorialMain task)
    {
        manager = task;
        stateTask = 0;
        CheckPointArrow.Instance.Clear();

        manager.Global.Crane = Crane;
        // Detaching with world positions kept lets these objects outlive Destroy(gameObject) in
        // TaskRelease, which would otherwise take its children with it.
        Crane.transform.SetParent(null, true);
        manager.Global.Container = Container;
        Container.transform.SetParent(null, true);
        manager.Global.ContainerDoors = ContainerDoors;
        // The doors become children of the container so they move with it in the crane part.
        foreach (Transform child in ContainerDoors)
            child.SetParent(Container.transform, true);

        target = manager.Global.PlayerCar.TF;
        // The part takes over the player's death: no dialog, the part fails and starts again.
        WalkLifeController.I.SetManualRespawnActions(TaskBreak);

        InitDefault();
        // Fades in over 1.5 seconds and only then starts the cutscene.
        ActionOnHideBlackScreen(Z_CUTSCENE, 1.5f);
    }

    private void InitDefault()
    {
        PoliceController.Instance.SetStarsToZero();

        var carInfo = manager.Global.PlayerCar;

        // An active car has its damage state reset, while an inactive one is only switched back
        // on.
        if (carInfo.GO.activeSelf)
            manager.Global.PlayerCar.LifeControl.SetDefault();
        else
            carInfo.GO.SetActive(true);

        carInfo.Controller.canControl = false;
        carInfo.LifeControl.Immortal = false;
        carInfo.TF.position = CarStartPos.position;
        carInfo.TF.rotation = CarStartPos.rotation;
        carInfo.Controller.FullStop();
        // Removing before adding keeps one death handler across restarts of this part.
        carInfo.LifeControl.OnDeath -= OnDeathCar;
        carInfo.LifeControl.OnDeath += OnDeathCar;

        // The look point takes the camera's own height, so the camera turns toward Z without
        // tilting. Example: with the camera at y 10 and Z at y 0, the camera looks at Z's x and z
        // at height 10.
        var pointLook = Z.TF.position;
        pointLook.y = FreeLookCam.I.thisTrans.position.y;

        FreeLookCam.I.thisTrans.LookAt(pointLook);
        FreeLookCam.I.SetMode(CameraState.FixedDirection);

        UIGamePanel.I.gameObject.SetActive(false);

        // A dead player is respawned before being placed; the last argument to SetDefault differs
        // between the two branches.
        if (!Player.Info.LifeControl.isLived)
        {
            WalkLifeController.I.OnRespawnPlayer();
            Player.Info.Character.SetDefault(PlayerStartPos.position, PlayerStartPos.rotation, true);
        }
        else
            Player.Info.Character.SetDefault(PlayerStartPos.position, PlayerStartPos.rotation, false);
    }

    private void OnDeathCar(GameObject sender)
    {
        TaskBreak();
    }

    private void Z_CUTSCENE() 
    {
        // Plays the dialog with an ad callback, sends Z toward PosZ and switches off traffic for
        // the cutscene.
        MissionsDialogs.PlayDialog(0, 10, () => { GenAdvert.I.ShowAnyAD(true, -1); }, false);
        Z.GO.SetActive(true);
        Z.AI.SetTarget(PosZ);
        TSTrafficSpawner.I.ActiveAllCars(false, true);

        // Removing before adding keeps one arrival handler when the cutscene runs again after a
        // restart.
        Z.AI.WasReachedTarget -= ZComplete;
        Z.AI.WasReachedTarget += ZComplete;
    }

    /// <summary>
    /// Runs when Z reaches PosZ. It gives back the UI, camera control and traffic, then starts the
    /// drive to the checkpoint.
    /// </summary>
    private void ZComplete()
    {
        UIGamePanel.I.gameObject.SetActive(true);
        FreeLookCam.I.SetMode(CameraState.HANDLE);

        TSTrafficSpawner.I.ActiveAllCars(true, true);

        WalkerMetaController.I.IsSpawningOnDistance = true;
        Z.GO.SetActive(false);
        StartMoveToContainer();
    }

    /// <summary>
    /// These handlers live on shared controllers and the player car, which outlive this object, so
    /// they are detached before it is destroyed.
    /// </summary>
    public void TaskRelease()
    {
        PlayerController.I.CarControl.InVeh -= ChangeArrowTargetCP;
        PlayerController.I.CarControl.OutVeh -= ChangeArrowTargetCar;
        manager.Global.PlayerCar.LifeControl.OnDeath -= OnDeathCar;
        Destroy(gameObject);
    }

    public int GetState()
    {
        return stateTask;
    }

    /// <summary>
    /// stateTask 2 marks a failure already started, so repeated car deaths fade and fail only once;
    /// TaskStart clears it for the restarted part.
    /// </summary>
    public void TaskBreak()
    {
        if (stateTask == 2)
            return;

        stateTask = 2;
        ActionOnShowBlackScreen(manager.TaskFail, 3f);
    }
}
