// Stand-in for the Unity engine: the calls that only the host (the start program and the tests)
// makes, in place of the Unity player. The host registers the scenes (a builder per build index)
// and the objects Resources.Load hands out, loads a scene, steps frames, sets input, and clears
// everything between runs. Builders run with the scripts' messages held until they end, so that
// inspector fields are set before Awake, as a scene file would have them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary> The file PlayerPrefs reads and saves; null keeps them in memory only. </summary>
        public static string PlayerPrefsPath
        {
            get { return playerPrefsPath; }
            set { playerPrefsPath = value; PlayerPrefs.Reset(); }
        }
        static string playerPrefsPath;

        /// <summary> Exceptions the scripts threw and the loop logged, as Unity's console would show them. </summary>
        public static IReadOnlyList<Exception> Errors => Engine.errors;

        public static int ActiveScene => SceneManagement.SceneManager.activeIndex;

        public static void RegisterScene(int buildIndex, Action build) { Engine.scenes[buildIndex] = build; }

        /// <summary> Registers a prefab or asset for Resources.Load; a GameObject becomes an asset (never live). </summary>
        public static void RegisterResource(string path, Object obj)
        {
            if (obj is GameObject go) Engine.MakeAsset(go);
            Resources.registered[path] = obj;
        }

        /// <summary> Builds a prefab: an object that is never live itself and is copied by Instantiate. </summary>
        public static GameObject Prefab(string name, Action<GameObject> build)
        {
            GameObject go = null;
            Engine.Deferred(() => { go = new GameObject(name); build(go); Engine.MakeAsset(go); });
            return go;
        }

        /// <summary> Loads the scene at once: the old scene's objects go, the builder runs, Awake and OnEnable follow. </summary>
        public static void LoadScene(int buildIndex) { Engine.LoadScene(buildIndex); }

        /// <summary> Runs one frame of dt seconds of real time. </summary>
        public static void Step(float dt) { Engine.Frame(dt); }

        /// <summary> Runs frames of dt seconds until the given real time has passed. </summary>
        public static void Run(float seconds, float dt = 1f / 30f)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / dt));
            for (int i = 0; i < frames; i++) Engine.Frame(dt);
        }

        /// <summary> Placeholder for an animator's clips: their root walks forward at speed times the float parameter, per second. </summary>
        public static void SetRootMotion(Animator animator, string parameter, float speed) { animator.SetRootMotion(parameter, speed); }

        /// <summary> Maps a humanoid bone of a placeholder model to a transform, for GetBoneTransform. </summary>
        public static void SetBone(Animator animator, HumanBodyBones bone, Transform t) { animator.SetBone(bone, t); }

        /// <summary> Placeholder for a state of an animator's controller: entered while the int parameter has the value, it ends after length seconds and the behaviour hears OnStateExit. </summary>
        public static void SetStateClip(Animator animator, string parameter, int value, float length, StateMachineBehaviour behaviour) { animator.SetStateClip(parameter, value, length, behaviour); }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down) Input.keys.Add(key);
            else Input.keys.Remove(key);
        }

        /// <summary> Sets a finger on the screen: began when new, moved when it changes place, ended when up. </summary>
        public static void SetTouch(int fingerId, Vector2 position, bool down)
        {
            int i = Input.touchList.FindIndex(t => t.fingerId == fingerId);
            if (i < 0)
            {
                if (down) Input.touchList.Add(new Touch { fingerId = fingerId, position = position, phase = TouchPhase.Began });
                return;
            }
            Touch touch = Input.touchList[i];
            touch.deltaPosition = position - touch.position;
            touch.position = position;
            touch.phase = down ? TouchPhase.Moved : TouchPhase.Ended;
            Input.touchList[i] = touch;
        }

        /// <summary> The live objects of the scene, roots and children. </summary>
        public static GameObject[] Objects() => Engine.SceneObjects().ToArray();

        /// <summary> What Unity does when the player quits: OnApplicationQuit, the objects go, PlayerPrefs are saved. </summary>
        public static void Quit()
        {
            foreach (GameObject go in Engine.SceneObjects())
                foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                    Engine.CallMessage(mb, "OnApplicationQuit", null);
            Engine.Clear();
            PlayerPrefs.Save();
        }

        /// <summary> Forgets every object, scene, resource, key, touch and time, for a new run. </summary>
        public static void Clear()
        {
            Engine.Clear();
            Resources.registered.Clear();
            Input.keys.Clear();
            Input.touchList.Clear();
            Time.Reset();
            Physics.Reset();
            PlayerPrefs.Reset();
            SceneManagement.SceneManager.activeIndex = -1;
        }
    }
}
