using System;

namespace SOLTAZO
{
    /// <summary>
    /// Base of the side missions: StartMission adds the mission to the world, and it ends once,
    /// completed or failed, taking itself out again. Changed tells its state after each update.
    /// </summary>
    public abstract class SOLTAZOMissionTemplate
    {
        protected SOLTAZOMissionInfo info;

        private bool isRunning;

        /// <summary> The mission's state after each update: its timer and counts. </summary>
        public event Action<SOLTAZOMissionInfo> Changed;
        /// <summary> Raised once when the mission ends: true when completed, false when failed. </summary>
        public event Action<bool> Ended;

        public void StartMission()
        {
            if (isRunning)
                return;

            isRunning = true;
            AddMission();
        }

        protected abstract void AddMission();
        protected abstract void EndMission();

        protected void CompleteMission()
        {
            End(true);
        }

        protected void FailMission()
        {
            End(false);
        }

        /// <summary>
        /// Only the first ending counts: a fail after the end (the dropped car's loss, the last
        /// tick) finds the mission already taken out.
        /// </summary>
        private void End(bool completed)
        {
            if (!isRunning)
                return;

            isRunning = false;
            EndMission();
            if (Ended != null)
                Ended(completed);
        }

        protected void OnChange()
        {
            if (Changed != null)
                Changed(info);
        }
    }
}
