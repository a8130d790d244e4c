using System;

namespace SOLTAZO
{
    /// <summary>
    /// Base of the side missions.
    /// </summary>
    public abstract class SOLTAZOMissionTemplate
    {
        protected SOLTAZOMissionInfo info;

        protected abstract void AddMission();
        protected abstract void EndMission();

        protected void CompleteMission()
        {
            throw new NotImplementedException();
        }

        protected void FailMission()
        {
            throw new NotImplementedException();
        }

        protected void OnChange()
        {
            throw new NotImplementedException();
        }
    }
}
