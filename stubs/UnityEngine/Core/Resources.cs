// Stand-in for the Unity engine (UnityEngine.Resources, AsyncOperation and
// UnityEngine.SceneManagement.SceneManager): they hand out what the host registered under a path
// or a build index (EngineHost).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

        public static Object Load(string path) => registered.TryGetValue(path, out Object o) ? o : null;

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object o = Load(path);
            return o != null && systemTypeInstance.IsInstanceOfType(o) ? o : null;
        }

        /// <summary> The object registered under the path, or its component of that type; null otherwise. </summary>
        public static T Load<T>(string path) where T : Object
        {
            Object o = Load(path);
            if (o is T t) return t;
            if (o is GameObject go && typeof(Component).IsAssignableFrom(typeof(T))) return go.GetComponent(typeof(T)) as T;
            return null;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int sceneIndex;
        internal float m_Progress;

        public bool isDone { get; internal set; }
        public float progress => m_Progress;
        public bool allowSceneActivation { get; set; } = true;
        public event Action<AsyncOperation> completed;

        internal void RaiseCompleted() { completed?.Invoke(this); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static int activeIndex = -1;

        public static Scene GetActiveScene() => new Scene { buildIndex = activeIndex };

        /// <summary> Loads at the start of the next frame, as Unity does. </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Check(sceneBuildIndex);
            Engine.pendingScene = sceneBuildIndex;
        }

        /// <summary> Loads in a later frame; holds at progress 0.9 while allowSceneActivation is false. </summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            Check(sceneBuildIndex);
            var op = new AsyncOperation { sceneIndex = sceneBuildIndex };
            Engine.sceneLoads.Add(op);
            return op;
        }

        static void Check(int index)
        {
            if (!Engine.scenes.ContainsKey(index))
                throw new ArgumentException("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
        }
    }
}
