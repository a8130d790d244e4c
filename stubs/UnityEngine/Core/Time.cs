// Stand-in for the Unity engine (UnityEngine.Time, Input, Touch): time and input as the host's
// frame step (EngineHost.Step) and input calls set them.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        static float scaledDelta;
        static bool inFixed;
        static float levelLoadTime;

        public static float time { get; private set; }
        public static float deltaTime => inFixed ? fixedDeltaTime : scaledDelta;
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float fixedTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }
        public static float timeSinceLevelLoad => time - levelLoadTime;
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float dt)
        {
            frameCount++;
            // Real time advances by the host's step here, so it always equals unscaledTime, unlike
            // Unity's, which reads the wall clock.
            realtimeSinceStartup += dt;
            unscaledTime += dt;
            unscaledDeltaTime = dt;
            // The step is not clamped here, whereas Unity caps deltaTime at maximumDeltaTime.
            scaledDelta = dt * timeScale;
            time += scaledDelta;
        }

        internal static void BeginFixed() { fixedTime += fixedDeltaTime; inFixed = true; }
        internal static void EndFixed() { inFixed = false; }
        internal static void OnLevelLoaded() { levelLoadTime = time; }

        internal static void Reset()
        {
            time = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = fixedTime = scaledDelta = levelLoadTime = 0f;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            inFixed = false;
        }
    }

    public enum KeyCode
    {
        None = 0, Space = 32, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly List<Touch> touchList = new List<Touch>();

        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static int touchCount => touchList.Count;
        public static Touch[] touches => touchList.ToArray();
        public static Touch GetTouch(int index) => touchList[index];

        /// <summary> A touch that began or moved is stationary the next frame; an ended one is gone. </summary>
        internal static void EndFrame()
        {
            touchList.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < touchList.Count; i++)
            {
                Touch t = touchList[i];
                t.phase = TouchPhase.Stationary;
                t.deltaPosition = Vector2.zero;
                touchList[i] = t;
            }
        }
    }
}
