/*
 * Runs a survival mission under a forced wanted level. The police stars are set to the mission's
 * target count and frozen, and no stars can be added. The mission completes when the timer reaches
 * zero and fails if the player dies first. EndMission clears the stars and unfreezes the police.
 */
using UnityEngine;
using System;

namespace SOLTAZO
{
    public class SOLTAZOMissionChaosWalker : SOLTAZOMissionTemplate
    {
        public SOLTAZOMissionChaosWalker(SOLTAZOMissionInfo _info)
        {
            info = _info;
        }

        protected override void AddMission()
        {
            // The timer starts in every mode here, because running out the clock is how this
            // mission is won.
            SOLTAZOTimeController.I.ActivateTimer(info.CurrentTimer);
            SOLTAZOTimeController.I.TimedEvent += ChangeTime;

            Player.Info.LifeControl.OnDeath += PlayerIsDead;

            PoliceController.Instance.Stars = info.TargetCount;
            PoliceController.Instance.freezeStarTimer = true;
            PoliceController.Instance.CanAddStars = false;

            OnChange();
        }

        void ChangeTime(TimeSpan newTimer)
        {
            info.CurrentTimer = newTimer;
            OnChange();
            // When the timer reaches zero here, the mission completes instead of failing, which is
            // the reverse of the car missions.
            if (info.CurrentTimer.TotalSeconds <= 0)
            {
                Debug.Log("AA");
                CompleteMission();
            }
        }

        /// <summary>
        /// The timer is stopped and its handler removed in every mode, as AddMission always
        /// starts and subscribes them.
        /// </summary>
        protected override void EndMission()
        {
            Player.Info.LifeControl.OnDeath -= PlayerIsDead;

            SOLTAZOTimeController.I.DeactivateTimer();
            SOLTAZOTimeController.I.TimedEvent -= ChangeTime;

            // Restores the police to zero stars with normal star gain, undoing the settings made
            // in AddMission.
            PoliceController.Instance.Stars = 0;
            PoliceController.Instance.freezeStarTimer = false;
            PoliceController.Instance.CanAddStars = true;
        }

        void PlayerIsDead(GameObject sender)
        {
            FailMission();
        }
    }
}
