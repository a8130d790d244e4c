// Stand-in for the Unity engine: the player loop. It keeps the live objects, calls the scripts'
// messages in Unity's order (Awake and OnEnable on creation or activation, Start before the first
// Update, FixedUpdate with the physics step, Update, the animators, coroutines and Invoke,
// LateUpdate, end of frame, then the destroys), copies hierarchies for Instantiate and loads the
// host's scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal sealed class InvokeEntry
        {
            internal readonly string method;
            internal float due;
            internal readonly float repeat;
            internal InvokeEntry(string method, float due, float repeat) { this.method = method; this.due = due; this.repeat = repeat; }
        }

        enum Phase { AfterFixed, AfterUpdate, EndOfFrame }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        static int deferDepth;
        internal static int pendingScene = -1;
        internal static readonly List<AsyncOperation> sceneLoads = new List<AsyncOperation>();
        internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static readonly List<Exception> errors = new List<Exception>();

        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(o => !o.destroyed && !o.isAsset).ToArray();

        internal static void Clear()
        {
            foreach (GameObject go in SceneObjects())
                if (go.transform.parent == null && !go.destroyed) DestroyNow(go);
            // Assets are files, not scene objects: one the game keeps (a cached prefab) stays usable.
            foreach (GameObject go in objects.Where(o => !o.isAsset).ToArray()) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            sceneLoads.Clear();
            scenes.Clear();
            errors.Clear();
            pendingScene = -1;
            deferDepth = 0;
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void OnComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
                RefreshBehaviour(mb);
            }
        }

        internal static void ReplaceTransform(GameObject go, Transform t)
        {
            Transform old = go.m_Transform;
            t.m_GameObject = go;
            t.localPosition = old.localPosition;
            t.localRotation = old.localRotation;
            t.localScale = old.localScale;
            t.m_Parent = old.m_Parent;
            if (old.m_Parent != null) old.m_Parent.children[old.m_Parent.children.IndexOf(old)] = t;
            foreach (Transform child in old.children) { child.m_Parent = t; t.children.Add(child); }
            go.components[go.components.IndexOf(old)] = t;
            go.m_Transform = t;
        }

        /// <summary> Runs code that builds objects (a scene, a prefab) with their messages held until it ends. </summary>
        internal static void Deferred(Action build)
        {
            deferDepth++;
            try { build(); }
            finally { deferDepth--; }
            if (deferDepth == 0)
                foreach (GameObject go in SceneObjects())
                    if (go.transform.parent == null) RefreshHierarchy(go);
        }

        internal static void MakeAsset(GameObject go)
        {
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.isAsset = true;
                foreach (Component c in t.gameObject.components)
                    if (c is MonoBehaviour mb) behaviours.Remove(mb);
            }
        }

        // ---------------------------------------------------------------- lifecycle

        internal static void RefreshHierarchy(GameObject go)
        {
            if (deferDepth > 0 || go.isAsset || go.destroyed) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb) RefreshBehaviour(mb);
            foreach (Transform child in go.transform.children.ToArray())
                RefreshHierarchy(child.gameObject);
        }

        internal static void RefreshBehaviour(MonoBehaviour mb)
        {
            GameObject go = mb.m_GameObject;
            if (deferDepth > 0 || go.isAsset || mb.destroyed) return;
            bool active = go.activeInHierarchy;
            if (active && !mb.awoken)
            {
                mb.awoken = true;
                CallMessage(mb, "Awake", null);
                if (mb.destroyed) return;
                active = go.activeInHierarchy;
            }
            bool shouldLive = active && mb.m_Enabled && mb.awoken;
            if (shouldLive && !mb.live)
            {
                mb.live = true;
                CallMessage(mb, "OnEnable", null);
            }
            else if (!shouldLive && mb.live)
            {
                mb.live = false;
                CallMessage(mb, "OnDisable", null);
            }
            if (!active) StopCoroutines(mb, c => true);
        }

        static MethodInfo FindMessage(Type type, string name)
        {
            if (!messages.TryGetValue(type, out var byName)) messages[type] = byName = new Dictionary<string, MethodInfo>();
            if (byName.TryGetValue(name, out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethod);
            return byName[name] = m;
        }

        internal static bool CallMessage(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMessage(mb.GetType(), name);
            if (m == null) return false;
            object result = Invoke(mb, m, arg);
            if (result is IEnumerator routine && (name == "Start" || name == "OnCollisionEnter" || name == "OnTriggerEnter"))
                StartCoroutine(mb, routine, name);
            return true;
        }

        internal static object CallMessageResult(MonoBehaviour mb, string name, object arg, bool logMissing)
        {
            MethodInfo m = FindMessage(mb.GetType(), name);
            if (m == null) return null;
            return Invoke(mb, m, arg);
        }

        static object Invoke(MonoBehaviour mb, MethodInfo m, object arg)
        {
            try
            {
                return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        // ---------------------------------------------------------------- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb, routine = routine, methodName = methodName };
            co.stack.Push(routine);
            mb.coroutines.Add(co);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which)
        {
            foreach (Coroutine co in mb.coroutines.ToArray())
                if (which(co)) Finish(co);
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            co.owner.coroutines.Remove(co);
            coroutines.Remove(co);
        }

        /// <summary> Runs the coroutine until it yields something to wait for, or ends. </summary>
        static void Step(Coroutine co)
        {
            co.waitFor = null;
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(co); return; }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitFor = y;
                co.yieldFrame = Time.frameCount;
                if (y is WaitForSeconds w) co.resumeTime = Time.time + w.m_Seconds;
                return;
            }
        }

        static bool Ready(Coroutine co, Phase phase)
        {
            switch (co.waitFor)
            {
                case WaitForEndOfFrame _: return phase == Phase.EndOfFrame;
                case WaitForFixedUpdate _: return phase == Phase.AfterFixed;
                case WaitForSeconds _: return phase == Phase.AfterUpdate && Time.time >= co.resumeTime;
                case Coroutine other: return phase == Phase.AfterUpdate && other.done;
                case AsyncOperation op: return phase == Phase.AfterUpdate && op.isDone;
                default: return phase == Phase.AfterUpdate && Time.frameCount > co.yieldFrame;
            }
        }

        static void RunCoroutines(Phase phase)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && Ready(co, phase)) Step(co);
        }

        static void RunInvokes()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.destroyed || mb.invokes.Count == 0) continue;
                foreach (InvokeEntry entry in mb.invokes.ToArray())
                {
                    if (entry.due > Time.time || !mb.invokes.Contains(entry)) continue;
                    if (entry.repeat > 0f) entry.due += entry.repeat;
                    else mb.invokes.Remove(entry);
                    if (!CallMessage(mb, entry.method, null))
                        Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + entry.method + " couldn't be called.");
                }
            }
        }

        // ---------------------------------------------------------------- frame

        internal static void Frame(float dt)
        {
            Time.Advance(dt);
            if (pendingScene >= 0) { int s = pendingScene; pendingScene = -1; LoadScene(s); }
            RunStarts();
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                Time.BeginFixed();
                foreach (MonoBehaviour mb in Started()) if (mb.live) CallMessage(mb, "FixedUpdate", null);
                Physics.Simulate(Time.fixedDeltaTime);
                RunCoroutines(Phase.AfterFixed);
                Time.EndFixed();
            }
            RunStarts();
            foreach (MonoBehaviour mb in Started()) if (mb.live) CallMessage(mb, "Update", null);
            foreach (GameObject go in SceneObjects())
                foreach (Animator a in go.GetComponents<Animator>()) if (a.isActiveAndEnabled) a.Tick(Time.deltaTime);
            RunCoroutines(Phase.AfterUpdate);
            RunInvokes();
            AdvanceSceneLoads();
            foreach (MonoBehaviour mb in Started()) if (mb.live) CallMessage(mb, "LateUpdate", null);
            RunCoroutines(Phase.EndOfFrame);
            RunDestroys();
            Input.EndFrame();
        }

        static MonoBehaviour[] Started() => behaviours.Where(b => b.started && !b.destroyed).ToArray();

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.live && !mb.started && !mb.destroyed)
                {
                    mb.started = true;
                    CallMessage(mb, "Start", null);
                }
        }

        // ---------------------------------------------------------------- destroy

        internal static void ScheduleDestroy(Object obj, float t)
        {
            pendingDestroy.Add(new KeyValuePair<Object, float>(obj, t > 0f ? Time.time + t : float.MinValue));
        }

        static void RunDestroys()
        {
            foreach (var pair in pendingDestroy.ToArray())
            {
                if (pair.Value > Time.time) continue;
                pendingDestroy.Remove(pair);
                if (pair.Key) DestroyNow(pair.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                var all = go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToArray();
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour mb && mb.live) { mb.live = false; CallMessage(mb, "OnDisable", null); }
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour mb) Remove(mb);
                go.transform.m_Parent?.children.Remove(go.transform);
                go.transform.m_Parent = null;
                foreach (GameObject g in all)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) c.destroyed = true;
                    objects.Remove(g);
                }
            }
            else if (obj is Transform)
                Debug.LogError("Destroying the transform component is not permitted.");
            else if (obj is Component comp)
            {
                if (comp is MonoBehaviour mb)
                {
                    if (mb.live) { mb.live = false; CallMessage(mb, "OnDisable", null); }
                    Remove(mb);
                }
                comp.destroyed = true;
                comp.gameObject.components.Remove(comp);
            }
            else obj.destroyed = true;
        }

        static void Remove(MonoBehaviour mb)
        {
            StopCoroutines(mb, c => true);
            mb.invokes.Clear();
            if (mb.awoken && !mb.destroyed) CallMessage(mb, "OnDestroy", null);
            mb.destroyed = true;
            behaviours.Remove(mb);
        }

        // ---------------------------------------------------------------- scenes

        internal static void LoadScene(int index)
        {
            if (!scenes.TryGetValue(index, out Action build))
                throw new ArgumentException("Scene with build index " + index + " couldn't be loaded: the host registered no builder for it.");
            foreach (GameObject go in SceneObjects())
                if (go.transform.parent == null && !go.dontDestroyOnLoad && !go.destroyed) DestroyNow(go);
            Time.OnLevelLoaded();
            SceneManagement.SceneManager.activeIndex = index;
            Deferred(build);
        }

        static void AdvanceSceneLoads()
        {
            foreach (AsyncOperation op in sceneLoads.ToArray())
            {
                // Unlike Unity, which loads a scene over several frames, this stub reaches 0.9
                // progress in the first frame it sees the operation. If activation is allowed, it
                // loads the scene at once, within that same frame's step.
                op.m_Progress = 0.9f;
                if (!op.allowSceneActivation) continue;
                sceneLoads.Remove(op);
                LoadScene(op.sceneIndex);
                op.m_Progress = 1f;
                op.isDone = true;
                op.RaiseCompleted();
            }
        }

        // ---------------------------------------------------------------- instantiate

        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation, bool worldPositionStays)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return (Object)CopyPlain(original);
            var map = new Dictionary<Object, Object>();
            GameObject copy = null;
            Deferred(() =>
            {
                copy = CopyHierarchy(source, map);
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map, 0);
                copy.name = source.name + "(Clone)";
                if (parent != null) copy.transform.SetParent(parent, worldPositionStays);
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            });
            if (deferDepth == 0) RefreshHierarchy(copy);
            return map[original];
        }

        static object CopyPlain(object original)
        {
            object copy = Activator.CreateInstance(original.GetType(), true);
            CopyFields(original, copy, new Dictionary<Object, Object>(), 0);
            return copy;
        }

        static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            go.m_ActiveSelf = source.m_ActiveSelf;
            if (source.transform is RectTransform rt) { ReplaceTransform(go, new RectTransform()); CopyFields(rt, go.transform, map, 0); }
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.m_GameObject = go;
                if (c is Behaviour b) ((Behaviour)nc).m_Enabled = b.m_Enabled;
                go.components.Add(nc);
                map[c] = nc;
                OnComponentAdded(nc);
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject cc = CopyHierarchy(child.gameObject, map);
                cc.transform.m_Parent = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        /// <summary> Copies the fields Unity serializes: public or [SerializeField], not delegates or dictionaries. </summary>
        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Serialized(f)) continue;
                    object v = f.GetValue(from);
                    if (CopyValue(v, map, depth, out object copied)) f.SetValue(to, copied);
                }
        }

        static bool Serialized(FieldInfo f) =>
            (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), true);

        static bool CopyValue(object v, Dictionary<Object, Object> map, int depth, out object copied)
        {
            copied = v;
            if (v == null) return true;
            Type type = v.GetType();
            if (v is Object o) { copied = map.TryGetValue(o, out Object m) ? m : o; return true; }
            if (type.IsPrimitive || type.IsEnum || v is string) return true;
            if (v is Delegate || depth > 10) return false;
            if (v is Array array)
            {
                var a = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    if (CopyValue(array.GetValue(i), map, depth + 1, out object e)) a.SetValue(e, i);
                copied = a;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)v)
                    list.Add(CopyValue(item, map, depth + 1, out object e) ? e : null);
                copied = list;
                return true;
            }
            // Unity's Instantiate copies only the serialized fields of a struct and remaps its
            // references into the cloned hierarchy. This stub copies a struct whole, so Object
            // references inside it still point at the original's objects.
            if (type.IsValueType) { copied = v; return true; }
            if (!type.IsDefined(typeof(SerializableAttribute), false) || type.IsGenericType) return false;
            object n = Activator.CreateInstance(type, true);
            CopyFields(v, n, map, depth + 1);
            copied = n;
            return true;
        }
    }
}
