// Stand-in for the Unity engine (UnityEngine.Collider, BoxCollider, SphereCollider, CapsuleCollider,
// Rigidbody, Joint, FixedJoint): shapes kept as world bounds, and a body that moves by its velocity,
// falls by gravity and rests on the level's ground, flat at y 0.
using System;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezeRotation = 112 }

    public abstract class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] bool m_IsTrigger;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }

        public Rigidbody attachedRigidbody => gameObject.GetComponentInParent<Rigidbody>() ?? FirstBody();

        Rigidbody FirstBody()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
                if (rb) return rb;
            }
            return null;
        }

        /// <summary> The local box of the shape, before the transform. </summary>
        internal abstract Bounds LocalBox { get; }

        /// <summary> World axis-aligned box around the shape, turned and scaled by the transform. </summary>
        public Bounds bounds
        {
            get
            {
                Bounds local = LocalBox;
                Vector3 e = Vector3.Scale(local.extents, transform.lossyScale);
                Quaternion r = transform.rotation;
                Vector3 ax = r * Vector3.right, ay = r * Vector3.up, az = r * Vector3.forward;
                var world = new Vector3(
                    Math.Abs(ax.x) * Math.Abs(e.x) + Math.Abs(ay.x) * Math.Abs(e.y) + Math.Abs(az.x) * Math.Abs(e.z),
                    Math.Abs(ax.y) * Math.Abs(e.x) + Math.Abs(ay.y) * Math.Abs(e.y) + Math.Abs(az.y) * Math.Abs(e.z),
                    Math.Abs(ax.z) * Math.Abs(e.x) + Math.Abs(ay.z) * Math.Abs(e.y) + Math.Abs(az.z) * Math.Abs(e.z));
                return new Bounds(transform.TransformPoint(local.center), world * 2f);
            }
        }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        internal override Bounds LocalBox => new Bounds(center, size);
    }

    public sealed class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        internal override Bounds LocalBox => new Bounds(center, Vector3.one * radius * 2f);
    }

    /// <summary> Upright along Y (direction 1), as characters use it. </summary>
    public sealed class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;
        internal override Bounds LocalBox => new Bounds(center, new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f));
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public Vector3 centerOfMass;
        public float drag;
        public bool isKinematic;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }

        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.TransformDirection(force), mode); }

        /// <summary> A push away from the centre, falling off to none at the radius. </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            Vector3 d = position - explosionPosition;
            float dist = d.magnitude;
            if (explosionRadius > 0f && dist > explosionRadius) return;
            float falloff = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
            Vector3 dir = (d + Vector3.up * upwardsModifier).normalized;
            AddForce(dir * explosionForce * falloff, mode);
        }

        public void MovePosition(Vector3 position) { this.position = position; }
        public void MoveRotation(Quaternion rot) { rotation = rot; }

        /// <summary> The bottom of the body's solid colliders, or its position without one. </summary>
        float Lowest()
        {
            float low = float.PositiveInfinity;
            foreach (Collider c in GetComponentsInChildren<Collider>())
                if (c.enabled && !c.isTrigger && c.attachedRigidbody == this) low = Math.Min(low, c.bounds.min.y);
            return float.IsPositiveInfinity(low) ? position.y : low;
        }

        internal void Move(float dt)
        {
            if (isKinematic) return;
            if (useGravity) velocity += Vector3.down * 9.81f * dt;
            if (drag > 0f) velocity *= Math.Max(0f, 1f - drag * dt);
            // A body on the ground goes no lower; one that falls through it is set back on it.
            float low = Lowest();
            if (velocity.y < 0f && low <= 0.001f) velocity.y = 0f;
            transform.position += velocity * dt;
            low += velocity.y * dt;
            if (low < 0f)
            {
                transform.position += Vector3.up * -low;
                velocity.y = 0f;
            }
            if (angularVelocity.sqrMagnitude > 0f && (constraints & RigidbodyConstraints.FreezeRotation) == 0)
                transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * Mathf.Rad2Deg * dt, angularVelocity) * transform.rotation;
        }
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody;
        public float breakForce = float.PositiveInfinity;
    }

    /// <summary> Holds the connected body at the place it had, relative to this joint's object, when it was connected. </summary>
    public sealed class FixedJoint : Joint
    {
        Rigidbody heldBody;
        Vector3 heldOffset;

        internal void Hold()
        {
            if (connectedBody != heldBody)
            {
                heldBody = connectedBody;
                if (heldBody) heldOffset = transform.InverseTransformPoint(heldBody.position);
            }
            if (heldBody) heldBody.position = transform.TransformPoint(heldOffset);
        }
    }
}
