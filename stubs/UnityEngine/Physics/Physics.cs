// Stand-in for the Unity engine (UnityEngine.Physics): colliders are boxes by their world bounds;
// Raycast and OverlapSphere test those bounds, and the physics step moves rigidbodies by their
// velocity, lets fixed joints hold their bodies and sends trigger and collision messages when
// bounds start or stop overlapping. No more physics than that.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        /// <summary>
        /// Always the collider's transform here. Unity's RaycastHit.transform gives the attached
        /// rigidbody's transform when there is one.
        /// </summary>
        public Transform transform => collider ? collider.transform : null;
        public Rigidbody rigidbody => collider ? collider.attachedRigidbody : null;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public Vector3 relativeVelocity { get; internal set; }
        /// <summary>
        /// The collider's own object even when its rigidbody sits on another object. Unity's
        /// Collision.gameObject and transform give the rigidbody's object then.
        /// </summary>
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody rigidbody => collider.attachedRigidbody;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static GameObject[] Active() => Engine.SceneObjects().Where(go => go.activeInHierarchy).ToArray();

        static Collider[] Live() => Live(Active());

        static Collider[] Live(GameObject[] active) =>
            active.SelectMany(go => go.GetComponents<Collider>()).Where(c => c.enabled).ToArray();

        static bool Hits(Collider c, int layerMask, QueryTriggerInteraction q) =>
            (layerMask & (1 << c.gameObject.layer)) != 0 && !(c.isTrigger && q == QueryTriggerInteraction.Ignore);

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity,
                                   int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Raycast(origin, direction, out RaycastHit _, maxDistance, layerMask, queryTriggerInteraction);

        /// <summary> The nearest collider whose bounds the ray enters within maxDistance; as in Unity, not one it starts inside. </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity,
                                   int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            var ray = new Ray(origin, direction);
            hitInfo = default(RaycastHit);
            bool found = false;
            foreach (Collider c in Live())
            {
                if (!Hits(c, layerMask, queryTriggerInteraction)) continue;
                Bounds b = c.bounds;
                if (b.Contains(origin) || !b.IntersectRay(ray, out float d) || d > maxDistance || (found && d >= hitInfo.distance)) continue;
                Vector3 p = ray.GetPoint(d);
                found = true;
                hitInfo = new RaycastHit { point = p, distance = d, collider = c, normal = Normal(b, p, ray.direction) };
            }
            return found;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

        static Vector3 Normal(Bounds b, Vector3 p, Vector3 dir)
        {
            Vector3 local = p - b.center, e = b.extents;
            int axis = 0;
            float best = -1f;
            for (int i = 0; i < 3; i++)
            {
                float f = e[i] > 0f ? System.Math.Abs(local[i]) / e[i] : 1f;
                if (f > best) { best = f; axis = i; }
            }
            Vector3 n = Vector3.zero;
            n[axis] = local[axis] >= 0f ? 1f : -1f;
            return best > 0f ? n : -dir;
        }

        /// <summary> Colliders whose bounds come within radius of the position. </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1,
                                               QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Live().Where(c => Hits(c, layerMask, queryTriggerInteraction) && c.bounds.SqrDistance(position) <= radius * radius).ToArray();

        internal static void Reset() { touching.Clear(); }

        internal static void Simulate(float dt)
        {
            // No script runs within the step, so one list of the active objects serves it all.
            GameObject[] active = Active();
            foreach (Rigidbody rb in active.SelectMany(go => go.GetComponents<Rigidbody>()))
                rb.Move(dt);
            foreach (FixedJoint joint in active.SelectMany(go => go.GetComponents<FixedJoint>()))
                joint.Hold();

            Collider[] live = Live(active);
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Length; i++)
                for (int j = i + 1; j < live.Length; j++)
                {
                    Collider a = live[i], b = live[j];
                    Rigidbody ra = a.attachedRigidbody, rbB = b.attachedRigidbody;
                    if (ra == null && rbB == null || (ra != null && ra == rbB)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && (ra == null || ra.isKinematic) && (rbB == null || rbB.isKinematic)) continue;
                    if (a.bounds.Intersects(b.bounds)) now.Add((a, b));
                }
            foreach (var pair in now)
                if (!touching.Contains(pair)) Send(pair.Item1, pair.Item2, true);
            foreach (var pair in touching.ToArray())
                if (!now.Contains(pair) && pair.Item1 && pair.Item2 && live.Contains(pair.Item1) && live.Contains(pair.Item2))
                    Send(pair.Item1, pair.Item2, false);
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Send(Collider a, Collider b, bool enter)
        {
            // Solid pairs get OnCollisionEnter only, and no pair gets a Stay message. Unity also
            // sends OnCollisionExit and the OnTriggerStay and OnCollisionStay messages.
            if (a.isTrigger || b.isTrigger)
            {
                string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
                Deliver(a, message, b);
                Deliver(b, message, a);
            }
            else if (enter)
            {
                Vector3 va = a.attachedRigidbody ? a.attachedRigidbody.velocity : Vector3.zero;
                Vector3 vb = b.attachedRigidbody ? b.attachedRigidbody.velocity : Vector3.zero;
                Deliver(a, "OnCollisionEnter", new Collision { collider = b, relativeVelocity = va - vb });
                Deliver(b, "OnCollisionEnter", new Collision { collider = a, relativeVelocity = vb - va });
            }
        }

        /// <summary> To the collider's object, and to its rigidbody's object when that is another one. </summary>
        static void Deliver(Collider to, string message, object arg)
        {
            var targets = new List<GameObject> { to.gameObject };
            Rigidbody rb = to.attachedRigidbody;
            if (rb && rb.gameObject != to.gameObject) targets.Add(rb.gameObject);
            foreach (GameObject go in targets)
                foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                    if (!mb.destroyed) Engine.CallMessage(mb, message, arg);
        }
    }
}
