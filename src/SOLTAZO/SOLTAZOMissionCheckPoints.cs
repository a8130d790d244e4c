/*
 * Runs a checkpoint race. A random car is spawned at the main checkpoint, and while the player
 * drives it, each checkpoint reached adds the time to the next one to the timer. CheckpointsCars'
 * Finish event completes the mission. Getting out of the car deactivates the checkpoint and points
 * the arrow back at the car, and getting in reactivates the checkpoint. Car destruction, player
 * death or an expired timer fails the mission. EndMission detaches every handler, ejects the
 * player, destroys the car and finally requests a new course.
 */
using UnityEngine;
using System;

namespace SOLTAZO
{
    public class SOLTAZOMissionCheckPoints : SOLTAZOMissionTemplate
    {
        VehicleInfo curVeh;

        public SOLTAZOMissionCheckPoints(SOLTAZOMissionInfo _info)
        {
            info = _info;
        }

        void CreateAuto()
        {
            // Here the maximum is fixed, so the prefab is always one of Car1 to Car11.
            curVeh = MonoBehaviour.Instantiate(GlobalPrefabInfo.Get("Car" + UnityEngine.Random.Range(1, 12))).GetComponent<VehicleInfo>();

            Transform icon = MonoBehaviour.Instantiate(GlobalPrefabInfo.Get("Icon")).transform;
            icon.SetParent(curVeh.TF);
            icon.position = new Vector3(0, 150, 0);
            icon.localScale = Vector3.one * 30;

            if (curVeh.VehicleType == CategoryVehicle.CAR)
            {
                TSNavigation nav = curVeh.GO.GetComponent<TSNavigation>();
                VehicleTrafficAI ai = curVeh.GO.GetComponent<VehicleTrafficAI>();
                nav.enabled = ai.enabled = false;
            }

            // The car spawns on the main checkpoint, so the race starts from the first
            // checkpoint's position.
            curVeh.transform.position = CheckpointsCars.I.MainCheckPoint.transform.position;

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

            CreateAuto();

            CheckPointArrow.Instance.AddTarget(curVeh.TF);

            curVeh.LifeControlVehicle.OnDeath += CarDestroyed;

            // Reaching a checkpoint (Enter) extends the timer, and Finish, raised by
            // CheckpointsCars, ends the mission.
            CheckpointsCars.I.MainCheckPoint.Enter += AddTime;
            CheckpointsCars.I.Finish += CompleteMission;

            PlayerController.I.CarControl.InVeh += EnterVeh;
            PlayerController.I.CarControl.OutVeh += ExitVeh;

            Player.Info.LifeControl.OnDeath += PlayerIsDead;

            OnChange();
        }

        void AddTime()
        {
            // AddTime is detached before advancing and reattached only while the course is
            // unfinished. This keeps at most one AddTime attached and none after the last
            // checkpoint.
            CheckpointsCars.I.MainCheckPoint.Enter -= AddTime;
            CheckpointsCars.I.ReachedActiveMainCheckPoint();
            // The seconds to the next checkpoint are truncated by the int cast, so 12.8 adds 12
            // seconds.
            SOLTAZOTimeController.I.AddTimeToTimer(new TimeSpan(0, 0, (int)CheckpointsCars.I.GetTimeToNextCheckPoint()));

            if (!CheckpointsCars.I.IsFinish())
            {
                CheckpointsCars.I.MainCheckPoint.Enter += AddTime;
            }
        }

        void PlayerIsDead(GameObject sender)
        {
            FailMission();
        }

        void ExitVeh(VehicleInfo sender)
        {
            if (sender == curVeh)
            {
                // The arrow stops pointing at the checkpoint and points at the car, so the player
                // is led back to the car.
                CheckPointArrow.Instance.Remove(CheckpointsCars.I.MainCheckPoint.transform);
                CheckPointArrow.Instance.AddTarget(sender.TF);
                CheckpointsCars.I.DeactivateMainCheckPoint();
            }
        }

        void EnterVeh(VehicleInfo sender)
        {
            if (sender == curVeh)
            {
                CheckPointArrow.Instance.Remove(sender.TF);
                CheckpointsCars.I.ActivateMainCheckPoint();
            }
        }

        void CarDestroyed(GameObject sender)
        {
            FailMission();
        }

        void ChangeTime(TimeSpan newTimer)
        {
            info.CurrentTimer = newTimer;
            OnChange();
            // Time running out is a failure here. Checkpoints only push the deadline further away.
            if (info.CurrentTimer.TotalSeconds <= 0)
            {
                FailMission();
            }
        }

        protected override void EndMission()
        {
            if (curVeh != null)
            {
                curVeh.LifeControlVehicle.OnDeath -= CarDestroyed;
            }

            CheckPointArrow.Instance.Clear();
            CheckpointsCars.I.MainCheckPoint.Enter -= AddTime;
            CheckpointsCars.I.Finish -= CompleteMission;

            PlayerController.I.CarControl.InVeh -= EnterVeh;
            PlayerController.I.CarControl.OutVeh -= ExitVeh;

            ControllerScreenBlack.Instance.Hide(1f);

            PlayerController.I.CarControl.GetOutOfVehicle();

            Player.Info.LifeControl.OnDeath -= PlayerIsDead;

            // The car is destroyed after GetOutOfVehicle has taken the player out of it.
            UnityEngine.Object.Destroy(curVeh.GO);

            if (info.TypeMissionMod == MissionModEnum.TimeToFinish)
            {
                SOLTAZOTimeController.I.DeactivateTimer();
                SOLTAZOTimeController.I.TimedEvent -= ChangeTime;
            }

            // This runs last, after all handlers on CheckpointsCars are detached.
            CheckpointsCars.I.GetNewCourse();
        }
    }
}
