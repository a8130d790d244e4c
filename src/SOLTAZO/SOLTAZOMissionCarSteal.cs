/*
 * Runs a car-steal mission. It spawns a random car, marks it and points the arrow at it, and
 * completes the mission when the player drives it into the main waypoint checkpoint. Getting into
 * the car switches the arrow off the car and activates the checkpoint, and getting out reverses
 * this. The mission fails if the car is destroyed, the player dies, or, in TimeToFinish mode, the
 * timer reaches zero. EndMission detaches every handler that AddMission attached, ejects the
 * player and destroys the car.
 */
using UnityEngine;
using System;

namespace SOLTAZO
{
    public class SOLTAZOMissionCarSteal : SOLTAZOMissionTemplate
    {
        VehicleInfo curVeh;

        public SOLTAZOMissionCarSteal(SOLTAZOMissionInfo _info)
        {
            info = _info;
        }

        void CreateAuto()
        {
            // Random.Range with int arguments excludes the maximum, so the +1 makes the prefab
            // names run from Car1 to CarN, where N is StaticCarData.CountCars. For example, with 5
            // cars it picks Car1 to Car5.
            curVeh = MonoBehaviour.Instantiate(GlobalPrefabInfo.Get("Car" + UnityEngine.Random.Range(1, StaticCarData.CountCars + 1))).GetComponent<VehicleInfo>();                        

            Transform icon = MonoBehaviour.Instantiate(GlobalPrefabInfo.Get("Icon")).transform;
            icon.SetParent(curVeh.TF);
            icon.position = new Vector3(0, 150, 0);
            icon.localScale = Vector3.one * 30;

            // For CAR types, the navigation and traffic AI are switched off so the spawned car
            // stays parked for the player.
            if (curVeh.VehicleType == CategoryVehicle.CAR)
            {
                TSNavigation nav = curVeh.GO.GetComponent<TSNavigation>();
                VehicleTrafficAI ai = curVeh.GO.GetComponent<VehicleTrafficAI>();
                nav.enabled = ai.enabled = false;
            }

            curVeh.TF.position = WaypointsCars.I.GetWaypoint().position;

            if (!curVeh.GO.activeSelf)
            {
                curVeh.GO.SetActive(true);
            }
        }

        protected override void AddMission()
        {
            if (info.TypeMissionMod == MissionModEnum.TimeToFinish)
            {
                SOLTAZOTimeController.I.ActivateTimer(info.CurrentTimer);
                SOLTAZOTimeController.I.TimedEvent += ChangeTime;
            }

            // The car must exist before the arrow target and the OnDeath subscription below,
            // because both read curVeh.
            CreateAuto();

            CheckPointArrow.Instance.AddTarget(curVeh.TF);

            curVeh.LifeControlVehicle.OnDeath += CarDestroyed;

            WaypointsCars.I.MainCheckPoint.Enter += CompleteMission;

            PlayerController.I.CarControl.InVeh += EnterVehicle;
            PlayerController.I.CarControl.OutVeh += ExitVehicle;

            Player.Info.LifeControl.OnDeath += PlayerIsDead;

            OnChange();
        }

        void PlayerIsDead(GameObject sender)
        {
            FailMission();
        }

        void ExitVehicle(VehicleInfo sender)
        {
            // Events from other vehicles are ignored. Only the mission car moves the arrow and the
            // checkpoint.
            if (sender == curVeh)
            {
                CheckPointArrow.Instance.AddTarget(curVeh.TF);
                WaypointsCars.I.InActiveMainCheckPoint();
            }
        }

        void EnterVehicle(VehicleInfo sender)
        {
            if (sender == curVeh)
            {
                CheckPointArrow.Instance.Remove(sender.transform);
                WaypointsCars.I.ActiveMainCheckPoint();
            }
        }

        void CarDestroyed(GameObject sender)
        {
            FailMission();
        }

        /// <summary>
        /// This is the timer callback. It stores the remaining time, notifies listeners through
        /// OnChange, and fails the mission once the remaining time is zero or less.
        /// </summary>
        void ChangeTime(TimeSpan newTimer)
        {
            info.CurrentTimer = newTimer;
            OnChange();
            if (info.CurrentTimer.TotalSeconds <= 0)
            {
                FailMission();
            }
        }

        protected override void EndMission()
        {
            // The null check guards the unsubscribe in case the car was never created.
            if(curVeh != null)
            {
                curVeh.LifeControlVehicle.OnDeath -= CarDestroyed;
            }   
         
            CheckPointArrow.Instance.Clear();
            WaypointsCars.I.InActiveMainCheckPoint();
            WaypointsCars.I.MainCheckPoint.Enter -= CompleteMission;

            PlayerController.I.CarControl.InVeh -= EnterVehicle;
            PlayerController.I.CarControl.OutVeh -= ExitVehicle;

            ControllerScreenBlack.Instance.Hide(1f);

            PlayerController.I.CarControl.GetOutOfVehicle();

            Player.Info.LifeControl.OnDeath -= PlayerIsDead;

            UnityEngine.Object.Destroy(curVeh.GO);

            // The timer is stopped only in TimeToFinish mode, matching the condition under which
            // AddMission started it.
            if (info.TypeMissionMod == MissionModEnum.TimeToFinish)
            {
                SOLTAZOTimeController.I.DeactivateTimer();
                SOLTAZOTimeController.I.TimedEvent -= ChangeTime;
            }
        }        
    }
}
