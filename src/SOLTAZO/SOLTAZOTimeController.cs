using System;
using UnityEngine;
using UnityEngine.UI;

namespace SOLTAZO
{
    /// <summary>
    /// The side missions' countdown: while active it takes a second off each second of game time,
    /// shows what is left and raises TimedEvent with it; at zero it stops.
    /// </summary>
    public class SOLTAZOTimeController : MonoBehaviour
    {
        public static SOLTAZOTimeController I;
        public Text TimerText;
        public event Action<TimeSpan> TimedEvent;

        private TimeSpan timer;
        private float tick;
        private bool isActive;

        void Awake()
        {
            I = this;
            TimerText.gameObject.SetActive(false);
        }

        /// <summary>
        /// Starts the countdown from time; show puts it on the screen.
        /// </summary>
        public void ActivateTimer(TimeSpan time, bool show = true)
        {
            timer = time;
            tick = 0f;
            isActive = true;
            TimerText.gameObject.SetActive(show);
            ShowTime();
        }

        public void DeactivateTimer()
        {
            isActive = false;
            TimerText.gameObject.SetActive(false);
        }

        public void AddTimeToTimer(TimeSpan time)
        {
            timer += time;
            ShowTime();
        }

        void Update()
        {
            if (!isActive)
                return;

            tick += Time.deltaTime;
            while (isActive && tick >= 1f)
            {
                tick -= 1f;
                timer -= TimeSpan.FromSeconds(1);
                // Stopped before the event, so a handler may start it again.
                if (timer <= TimeSpan.Zero)
                    isActive = false;
                ShowTime();
                if (TimedEvent != null)
                    TimedEvent(timer);
            }
        }

        void ShowTime()
        {
            TimerText.text = string.Format("{0}:{1:00}", (int)timer.TotalMinutes, timer.Seconds);
        }
    }
}
