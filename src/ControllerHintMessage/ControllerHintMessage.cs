/*
 * Singleton that shows one timed hint at a time on the HintPanel. Start initialises the panel and
 * listens to its activity event. Registry sets the text and starts a timer in real time, and the
 * timer hides the panel when it ends. A new hint or the panel being deactivated stops the running
 * timer.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using Advertising;

namespace ControllerHintMessage
{
    /// <summary>
    /// Контроллер который управляет вывдом подсказок на игровом экране
    /// </summary>
    public class ControllerHintMessage : MonoBehaviour
    {
        #region SINGLETON
        public static ControllerHintMessage I;
        #endregion
        #region UI
        public HintPanel UI;
        #endregion
        #region MBEHAVIOUR
        void Awake()
        {
            I = this;
        }

        void Start()
        {
            UI.Init();
            UI.Activity += OnActivity;
        }
        #endregion


        /// <summary>
        /// Text and display time pair.
        /// </summary>
        private class HintInfo
        {
            public string Text;
            public float Timer;
            public HintInfo(string text, float timer)
            {
                this.Text = text;
                this.Timer = timer;
            }
        }

        /// <summary>
        /// The one hint timer in flight; Registry and OnActivity stop it before it can hide a newer
        /// hint.
        /// </summary>
        private 
        Coroutine hintCoroutine = null;

        private void OnActivity(bool status)
        {
            if (status == false)
            {
                if (hintCoroutine != null)
                    StopCoroutine(hintCoroutine);
            }
        }

        /// <summary>
        /// Регистрация подсказки
        /// </summary>
        /// <param name="str">текст</param>
        /// <param name="timer">время показа подсказки</param>
        public void Registry(string str, float timer)
        {
            
            if (string.IsNullOrEmpty(str))
                return;
            // Zero or negative durations fall back to 5 seconds; an empty text is ignored without
            // touching the current hint.
            if (timer <= 0)
                timer = 5f;
            if(hintCoroutine != null)
                StopCoroutine(hintCoroutine);
            hintCoroutine = StartCoroutine(HintTimer(timer));
            UI.SetText(str);
        }

        private IEnumerator HintTimer (float timer)
        {
            // Uses realtimeSinceStartup, so the hint lasts its full time even when Time.timeScale
            // is 0.
            float pauseEndTime = Time.realtimeSinceStartup + timer;
            while (Time.realtimeSinceStartup < pauseEndTime)
            {
                yield return null;
            }
            UI.Active(false);
        }
    }
}
