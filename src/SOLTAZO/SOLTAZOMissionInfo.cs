using System;

namespace SOLTAZO
{
    /// <summary>
    /// State of a side mission: its timer and counts.
    /// </summary>
    public class SOLTAZOMissionInfo
    {
        public TimeSpan CurrentTimer;
        public int CurrentCount;
        public int TargetCount;
        public MissionModEnum TypeMissionMod;
    }
}
