// Stand-in for Unity's API (UnityEngine): colliders, Rigidbody (forces change its velocities,
// and each frame moves it by them: Physics.Simulate; collisions are not simulated), layers, and Physics.RaycastAll as a plain sphere/box test of the
// enabled colliders on active objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        internal virtual float? Hit(Ray ray) => null;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override float? Hit(Ray ray)
        {
            var s = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            var oc = ray.origin - transform.TransformPoint(center);
            float b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - r * r, disc = b * b - c;
            if (disc < 0f) return null;
            float t = -b - (float)Math.Sqrt(disc);
            // A ray that starts inside the sphere hits at the far side here. Unity's raycasts do
            // not detect a collider that contains the ray's origin.
            if (t < 0f) t = -b + (float)Math.Sqrt(disc);
            return t < 0f ? (float?)null : t;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>An axis-aligned box (the object's rotation is left out).</summary>
        internal override float? Hit(Ray ray)
        {
            var c = transform.TransformPoint(center);
            var e = Vector3.Scale(size, transform.lossyScale) * 0.5f;
            float tmin = 0f, tmax = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { c.x - Math.Abs(e.x), c.y - Math.Abs(e.y), c.z - Math.Abs(e.z) }, hi = { c.x + Math.Abs(e.x), c.y + Math.Abs(e.y), c.z + Math.Abs(e.z) };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) return null; continue; }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
                if (tmin > tmax) return null;
            }
            // A ray starting inside the box hits at distance 0, since tmin starts at 0. Unity's
            // raycasts skip colliders that contain the origin.
            return tmin;
        }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider?.gameObject;
    }

    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float maxAngularVelocity { get; set; } = 7f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }

        Vector3 Change(Vector3 v, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: return v * (Time.fixedDeltaTime / mass);
                case ForceMode.Acceleration: return v * Time.fixedDeltaTime;
                case ForceMode.Impulse: return v / mass;
                default: return v;
            }
        }

        public void AddForce(Vector3 force, ForceMode mode) => velocity += Change(force, mode);
        /// <summary>
        /// Torque is scaled by mass as a force is, whereas Unity divides it by the body's inertia
        /// tensor.
        /// </summary>
        public void AddTorque(Vector3 torque, ForceMode mode) => angularVelocity = Vector3.ClampMagnitude(angularVelocity + Change(torque, mode), maxAngularVelocity);
        public void AddRelativeTorque(Vector3 torque, ForceMode mode) => AddTorque(transform.rotation * torque, mode);
    }

    public struct LayerMask
    {
        static readonly List<string> s_Names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null };
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int intVal) => new LayerMask { value = intVal };

        /// <summary>Unity's built-in layers; any other name gets the next user layer (8..31) the first time it is asked for.</summary>
        public static int NameToLayer(string layerName)
        {
            int i = s_Names.IndexOf(layerName);
            if (i >= 0 || layerName == null) return i;
            if (s_Names.Count >= 32) return -1;
            // Unity gives -1 for any name not defined in its settings. This stub only does so once
            // all 32 slots are taken.
            s_Names.Add(layerName);
            return s_Names.Count - 1;
        }
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }
        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        /// <summary>Moves every non-kinematic Rigidbody on an active object by its velocities over dt
        /// (gravity and drag applied); collisions are not simulated. The host runs it each frame.</summary>
        internal static void Simulate(float dt)
        {
            foreach (var g in UnityHost.s_Live.ToArray())
            {
                if (!g.activeInHierarchy) continue;
                foreach (var rb in g.GetComponents<Rigidbody>())
                {
                    if (rb.isKinematic) continue;
                    if (rb.useGravity) rb.velocity += gravity * dt;
                    rb.velocity *= Math.Max(0f, 1f - rb.drag * dt);
                    rb.transform.position += rb.velocity * dt;
                    if (rb.angularVelocity.sqrMagnitude > 0f)
                        rb.transform.rotation = Quaternion.Euler(rb.angularVelocity * (Mathf.Rad2Deg * dt)) * rb.transform.rotation;
                }
            }
        }

        /// <summary>Every enabled collider on an active object of the mask's layers that the ray meets within maxDistance, nearest first.</summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            foreach (var g in UnityHost.s_Live.ToArray())
            {
                if (!g.activeInHierarchy || (layerMask & (1 << g.layer)) == 0) continue;
                foreach (var c in g.GetComponents<Collider>())
                {
                    if (!c.enabled) continue;
                    var t = c.Hit(ray);
                    if (t.HasValue && t.Value <= maxDistance)
                        hits.Add(new RaycastHit { collider = c, distance = t.Value, point = ray.GetPoint(t.Value) });
                }
            }
            // The sort by distance belongs to this stub; Unity's RaycastAll returns its hits in no
            // guaranteed order.
            return hits.OrderBy(h => h.distance).ToArray();
        }
    }
}
