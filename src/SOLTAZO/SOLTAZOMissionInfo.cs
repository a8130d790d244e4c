using System;

namespace SOLTAZO
{
    /// <summary>
    /// State of a side mission: its mode, the time left and the counts (kills made of the target,
    /// or the police stars to survive).
    /// </summary>
    public class SOLTAZOMissionInfo
    {
        public MissionModEnum TypeMissionMod;
        public TimeSpan CurrentTimer;
        public int CurrentCount;
        public int TargetCount;
    }
}
