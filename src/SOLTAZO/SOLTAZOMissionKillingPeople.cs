/*
 * Counts unit deaths that pass a caller-supplied predicate and completes the mission once that
 * count reaches the target. AddMission subscribes to global deaths and to the player's own death,
 * and in timed mode also to a countdown. A player death or an expired timer fails the mission.
 * Progress and remaining time are kept in the shared info object, and OnChange is raised after
 * each update.
 */
using System;
using UnityEngine;

namespace SOLTAZO
{
    public class SOLTAZOMissionKillingPeople : SOLTAZOMissionTemplate
    {
        Predicate<InfoAboutDeathUnit> ConditionsForKill;

        public SOLTAZOMissionKillingPeople(SOLTAZOMissionInfo _info, Predicate<InfoAboutDeathUnit> Conditions)
        {
            info = _info;
            ConditionsForKill = Conditions;
        }

        private void KillSecured(InfoAboutDeathUnit infoDeath)
        {
            if (ConditionsForKill(infoDeath))
            {
                info.CurrentCount++;
                OnChange();
                // Counts before comparing, so with TargetCount 3 the third matching death
                // completes the mission.
                if (info.CurrentCount >= info.TargetCount)
                {
                    CompleteMission();
                }
            }
        }

        protected override void AddMission()
        {
            if (info.TypeMissionMod == MissionModEnum.TimeToFinish)
            {
                // Starts the timer from the stored CurrentTimer, so a mission resumes from its
                // saved remaining time.
                SOLTAZOTimeController.I.ActivateTimer(info.CurrentTimer, false);
                SOLTAZOTimeController.I.TimedEvent += ChangeTime;
            }

            Healther.GlobalOnDeath += KillSecured;
            Player.Info.LifeControl.OnDeath += PlayerIsDead;
            OnChange();
        }

        void ChangeTime(TimeSpan newTimer)
        {
            info.CurrentTimer = newTimer;
            OnChange();
            // A tick that reaches zero or goes below it fails the mission.
            if (info.CurrentTimer.TotalSeconds <= 0)
            {
                FailMission();
            }
        }

        protected override void EndMission()
        {
            // Unsubscribes exactly what AddMission subscribed, including the timer only in timed
            // mode.
            Healther.GlobalOnDeath -= KillSecured;
            Player.Info.LifeControl.OnDeath -= PlayerIsDead;
            if (info.TypeMissionMod == MissionModEnum.TimeToFinish)
            {
                SOLTAZOTimeController.I.DeactivateTimer();
                SOLTAZOTimeController.I.TimedEvent -= ChangeTime;
            }
        }

        private void PlayerIsDead(GameObject sender)
        {
            FailMission();
        }
    }
}
