/*
 * Runs one chase stage of a mission driven by Mission2Main. TaskStart stores the manager, builds
 * the player's car and the fleeing car, and plays the intro cutscene. When the cutscene ends, an
 * ad bonus offer decides whether the player drives the free or the paid car; a KeepDist component
 * is then attached to the fleeing car and the chase starts along runnerPath. The chase ends
 * through CS2, either when the runner finishes its path or when a watchdog coroutine finds it
 * stalled, and OnEnd reports TaskComplete(1). A termination raised by KeepDist goes through a
 * dialog to manager.MissionFail, and RestartMission puts both cars back at their start points.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class Mission2_part2 : MonoBehaviour
{
    public CutSceneM2_1 Cutscene;

    /// <summary>
    /// Car IDs resolved through StaticCarData.GetPrefabCarID; the paid ID is used only when the
    /// bonus is accepted.
    /// </summary>
    public int IDPlayerFreeCar;
    public int IDPlayerPaidCar;
    public int IDRunAwayCar;

    public Transform PlayerStartTF;
    public Transform RunnerStartTF;

    public WayPointsPathInfo runnerPath;

    public Transform playerPosFinal;
    public Transform carPosFinal;

    public CharacterInfo Tommy;

    private CarInfo runawayCar;
    private CarInfo playerCar;

    private Mission2Main manager;

    /// <summary>
    /// Copied into the KeepDist added in ChangeCar and read only at that moment, so later edits
    /// don't reach an existing chase.
    /// </summary>
    public float DesiredDist = 250f;
    public float TerminationDist = 250f;
    public float MinSpeed = 80f;
    public float MaxSpeed = 250f;

    private float tScale;
    /// <summary>
    /// Set by TaskRelease so that OnDestroy does not destroy the cars a second time.
    /// </summary>
    private bool isTaskRelease;
    private Coroutine cor;
    /// <summary>
    /// A single instance, reused by every iteration of FIXBUG.
    /// </summary>
    YieldInstruction yi_frame = new WaitForEndOfFrame();

    public void TaskRelease()
    {
        // The flag is set before Destroy so that the OnDestroy that follows skips its own
        // DestroyCars call.
        this.isTaskRelease = true;
        this.DestroyCars();
        UnityEngine.Object.Destroy(base.gameObject);
    }

    /// <summary>
    /// Removes whichever mission cars were created; it runs from TaskRelease, or from OnDestroy
    /// when the object is destroyed some other way. Anyone seated in the player's car is kicked out
    /// before that car is destroyed.
    /// </summary>
    private void DestroyCars()
    {
        if (this.playerCar != null)
        {
            this.playerCar.Details.KickAllPassengers();
            UnityEngine.Object.Destroy(this.playerCar.GO);
        }
        if (this.runawayCar != null)
        {
            UnityEngine.Object.Destroy(this.runawayCar.GO);
        }
    }


    private void FailMission()
    {
        this.manager.MissionFail();
    }

    private void OnDestroy()
    {
        if (this.isTaskRelease)
        {
            return;
        }
        this.DestroyCars();
    }

    public void TaskStart(Mission2Main task)
    {
        this.manager = task;
        this.StartMission();
    }

    private void CreateCars()
    {
        // The free car starts at PlayerStartTF with its AI and navigation switched off and garage
        // entry blocked.
        this.playerCar = UnityEngine.Object.Instantiate<GameObject>(StaticCarData.GetPrefabCarID(this.IDPlayerFreeCar), this.PlayerStartTF.position, this.PlayerStartTF.rotation).GetComponent<CarInfo>();
        this.playerCar.AI.enabled = false;
        this.playerCar.Navigation.enabled = false;
        this.playerCar.Controller.engineTorque  =  5000;
        this.playerCar.Details.BlockEnterToGarage  = true;

        // The runner keeps its AI component enabled but in mode None, so it waits at RunnerStartTF
        // until StartChase gives it a path; it is also made immortal and its seats are blocked.
        this.runawayCar = UnityEngine.Object.Instantiate<GameObject>(StaticCarData.GetPrefabCarID(this.IDRunAwayCar), this.RunnerStartTF.position, this.RunnerStartTF.rotation).GetComponent<CarInfo>();
        if (!this.runawayCar.AI.enabled)
        {
            this.runawayCar.AI.enabled = true;
        }
        this.runawayCar.Navigation.enabled = false;
        this.runawayCar.AI.SetMode(VehicleTrafficAI.AIMode.None);
        this.runawayCar.Controller.engineTorque  =  6000;
        this.runawayCar.Details.BlockSeat  = true;
        this.runawayCar.LifeControl.Immortal  = true;

        // Published on the manager's shared Global state as CarTommy; the cutscene in StartMission
        // receives its transform from there.
        this.manager.Global.CarTommy = this.runawayCar;
    }

    private void SetDefaultCars()
    {
        // Called only from OnRestart: restores both cars' life state and brings them to a full
        // stop before the chase is replayed.
        this.runawayCar.LifeControl.SetDefault();
        this.playerCar.LifeControl.SetDefault();

        this.playerCar.Controller.FullStop();
        this.runawayCar.Controller.FullStop();
    }


    public void StartMission()
    {
        base.gameObject.SetActive(true);
        this.CreateCars();

        // Tommy is reparented under the manager and shared through Global before the cutscene is
        // given him.
        this.Tommy.TF.SetParent(manager.transform);
        this.manager.Global.Tommy = this.Tommy;

        // The handler is removed again inside OnEndCutscene, so it fires once per start.
        this.Cutscene.EndCutScene += OnEndCutscene ;
        this.Cutscene.MainStart(this.manager.Global.Z, Player.Info, this.Tommy, this.manager.Global.CarTommy.TF);
    }

    private void OnEndCutscene()
    {
        this.Cutscene.EndCutScene -= OnEndCutscene ;
        // Shows the bonus offer with the Russian or English prompt, chosen by
        // GLOBAL_STATIC_INFO.RUL; OnBonus receives the player's answer.
        ControllerAdBonus.I.SetBonus( GLOBAL_STATIC_INFO.RUL ?"Хочешь крутую тачку?" :  "Want a cool car?"  ,SpriteData.I.BonusCar, OnBonus );
    }

    private void OnBonus(bool status)
    {
        UserAnalytics.PushMessageSent("BONUS_MISSION_EVENTS:{ Mission2 - GET COOL CAR is " + status + " } ");
        // ChangeCar runs before StartChase because the chase seats the player in playerCar, and
        // KeepDist is handed playerCar, so both must see the replacement car when the bonus is
        // taken.
        ChangeCar(status);
        StartChase();
    }

    private void OnMissionFail()
    {
        MiniKostilMissionController.I.MissionUI.Failed.Set( GLOBAL_STATIC_INFO.RUL ? "Томми сбежал"  :" Tommy escaped");
        // The dialog is given two callbacks: the first fails the mission and also shows an ad, the
        // second only fails it.
        UserDialogMessage.ControllerUserDialogMessage.I.OnMissionFail(  () =>
        {
            FailMission();
            GenAdvert.I.ShowAnyAD(true, 1);
        },  FailMission  );
    }

    public void ChangeCar(bool isPaid)
    {
        if (isPaid)
        {
            // The free car is hidden at once because Destroy takes effect only at the end of the
            // frame; the paid car then takes its place at the same start point.
            this.playerCar.GO.SetActive(false);
            UnityEngine.Object.Destroy(this.playerCar.GO);
            this.playerCar = UnityEngine.Object.Instantiate(StaticCarData.GetPrefabCarID(this.IDPlayerPaidCar), this.PlayerStartTF.position, this.PlayerStartTF.rotation).GetComponent<CarInfo>();
            this.playerCar.AI.enabled = false;
            this.playerCar.Navigation.enabled = false;
            this.playerCar.Details.BlockEnterToGarage  = true;
        }
        // Runs for both answers to the offer: KeepDist goes on the runner, its OnTermination is
        // wired to OnMissionFail, and it is given playerCar after any swap.
        var distControll = this.runawayCar.GO.AddComponent<KeepDist>();
        distControll.OnTermination += OnMissionFail;
        distControll.playerInfo = this.playerCar;
        distControll.terminationDist = this.TerminationDist;
        distControll.desiredDistance = this.DesiredDist;
        distControll.minimalSpeed = this.MinSpeed;
        distControll.maximumSpeed = this.MaxSpeed;
    }

    private void StartChase()
    {
        // Traffic cars and walkers are cleared, and distance spawning for walkers is turned off,
        // before the player is seated for the chase.
        TSTrafficSpawner.I.ActiveAllCars(false, true);
        WalkerMetaController.I.IsSpawningOnDistance = false;
        WalkerMetaController.I.DespawnAll();
        
        Player.Info.GetCarControl.ForceSeatInVehicle(this.playerCar);
        this.manager.Global.Z.GO.SetActive(false);
        CheckPointArrow.Instance.AddTarget(this.runawayCar.TF);
        this.runawayCar.AI.SetPath(this.runnerPath.DataPath);
        this.runawayCar.AI.SetMode(VehicleTrafficAI.AIMode.FollowPath);
        // Reaching the end of runnerPath ends the chase through CS2.
        this.runawayCar.AI.OnFinishedPath += this.CS2;

        // Any earlier watchdog is stopped first so only one runs. A coroutine can't start on an
        // inactive or disabled behaviour, so that case is reported through EditorDebugError
        // instead.
        if (cor != null) StopCoroutine(cor);
        if(isActiveAndEnabled)
        cor = StartCoroutine(FIXBUG());
        else EditorDebugError.AnyError(GetType(), "StartChase isActiveAndEnabled is false", true);
    }
    
    /// <summary>
    /// ФИКС ЗАСТРЯВШЕЙ МАШИНЫ
    /// </summary>
    IEnumerator FIXBUG()
    {
        // Watchdog for a stalled runner: while the car moves, time tracks the current time; once
        // speed drops below 1, time holds the moment it first dropped. For example, a car that
        // stops at 100 s keeps time at 100, and just after 120 s CS2 ends the chase as if the path
        // had been finished.
        var freezeTime = false;
        var time = 0f;
        while (true)
        {
            if (runawayCar.Controller.speed < 1)
            {
                if (freezeTime == false)
                {
                    time = Time.time;
                    freezeTime = true;
                }
            }
            else
            {
                time = Time.time;
                freezeTime = false;
            }

            if (time + 20f < Time.time)
            {
                CS2();
                break;
            }

            yield return yi_frame;
        }
    }

    private void CS2()
    {
        // CS2 is reached from OnFinishedPath or from FIXBUG. It detaches both the path handler and
        // the fail handler, so KeepDist can no longer fail the mission during the fade, and it
        // stops the watchdog.
        this.runawayCar.AI.SetMode(VehicleTrafficAI.AIMode.None);
        this.runawayCar.AI.OnFinishedPath -= this.CS2;

        if (cor != null) StopCoroutine(cor);
        CheckPointArrow.Instance.Remove(this.runawayCar.TF);
        this.runawayCar.GO.GetComponent<KeepDist>().OnTermination -= OnMissionFail;
        // OnEnd is handed to the black-screen fade as its callback.
        ControllerScreenBlack.Instance.Show(0.5f, this.OnEnd, true);
    }

    private void OnEnd()
    {
        // The player leaves the car and both are placed at the final transforms before this stage
        // deactivates and reports task 1 complete to the manager.
        SetPlayerFinal();
        this.runawayCar.Controller.FullStop();
        base.gameObject.SetActive(false);
        UserAnalytics.PushMessageSent("CHECKPOINTS:{ Mission_2_Part_2 - Complete } ");
        GenAdvert.I.ShowAnyAD(true, -1);
        this.manager.TaskComplete(1);
    }

    private void SetPlayerFinal()
    {
        Player.Info.GetCarControl.GetOutOfVehicle();
        Player.Info.TF.position = this.playerPosFinal.position;
        Player.Info.TF.rotation = this.playerPosFinal.rotation;
        Player.Info.GO.SetActive(true);
        Player.Info.TF.SetParent(null);
        playerCar.TF.position = this.carPosFinal.position;
        playerCar.TF.rotation = this.carPosFinal.rotation;
        this.playerCar.Controller.FullStop();
    }

    public void RestartMission()
    {
        OnRestart();
    }

    /// <summary>
    /// Brings the chase back to its start without recreating the cars. The arrow list is cleared
    /// and the runner re-added, so it is the only target. The player is re-seated only when out of
    /// the car, and the runner's path and its KeepDist are reset, so ChangeCar must already have
    /// added that component.
    /// </summary>
    private void OnRestart()
    {
        CheckPointArrow.Instance.Clear();
        if (!this.playerCar.GO.activeSelf)
        {
            this.playerCar.GO.SetActive(true);
        }
        this.playerCar.TF.position = this.PlayerStartTF.position;
        this.playerCar.TF.rotation = this.PlayerStartTF.rotation;
        if (!Player.Info.GetCarControl.CharInVehicle)
        {
            Player.Info.GetCarControl.ForceSeatInVehicle(this.playerCar);
        }
        if (!this.runawayCar.GO.activeSelf)
        {
            this.runawayCar.GO.SetActive(true);
        }
        this.runawayCar.TF.position = this.RunnerStartTF.position;
        this.runawayCar.TF.rotation = this.RunnerStartTF.rotation;
        this.SetDefaultCars();
        this.runawayCar.AI.ResetPath();
        this.runawayCar.GO.GetComponent<KeepDist>().Reset();
        CheckPointArrow.Instance.AddTarget(this.runawayCar.TF);
    }

}
