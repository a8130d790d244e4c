using System;
using UnityEngine;

namespace SOLTAZO
{
    /// <summary>
    /// The side missions' countdown.
    /// </summary>
    public class SOLTAZOTimeController : MonoBehaviour
    {
        public static SOLTAZOTimeController I;
        public event Action<TimeSpan> TimedEvent;

        void Awake()
        {
            I = this;
        }

        public void ActivateTimer(TimeSpan time, bool show = true)
        {
            throw new NotImplementedException();
        }

        public void DeactivateTimer()
        {
            throw new NotImplementedException();
        }

        public void AddTimeToTimer(TimeSpan time)
        {
            throw new NotImplementedException();
        }
    }
}
