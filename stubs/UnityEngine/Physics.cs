// Stand-in for the Unity engine (UnityEngine): plain physics. Rigidbodies with a sphere collider move
// in fixed steps under gravity and drag and collide with box and sphere colliders that have no
// rigidbody: pushed out, the velocity along the contact normal reflected with one fixed bounciness
// (slow contacts just stop), checked in sub-steps so a fast ball does not pass through. Collision
// and trigger messages go to both sides. Raycasts test non-trigger colliders on the mask's layers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Only Force and Impulse exist here. Unity's ForceMode also has Acceleration and
    /// VelocityChange.
    /// </summary>
    public enum ForceMode { Force, Impulse }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal bool Active
        {
            get { return enabled && !destroyed && !gameObject.destroyed && !gameObject.prefab; }
        }

        /// <summary>Closest point of this collider to p, and the outward normal there (world space).</summary>
        internal virtual bool Closest(Vector3 p, out Vector3 point, out Vector3 normal, out bool inside) { point = normal = Vector3.zero; inside = false; return false; }
        internal virtual bool RaycastLocal(Vector3 origin, Vector3 dir, float inflate, out float t, out Vector3 normal) { t = 0; normal = Vector3.zero; return false; }
    }

    public sealed class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public Vector3 center;

        internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
        internal float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        }

        internal override bool Closest(Vector3 p, out Vector3 point, out Vector3 normal, out bool inside)
        {
            Vector3 d = p - WorldCenter;
            float m = d.magnitude;
            normal = m > 1e-6f ? d / m : Vector3.up;
            point = WorldCenter + normal * WorldRadius;
            inside = m < WorldRadius;
            return true;
        }

        internal override bool RaycastLocal(Vector3 origin, Vector3 dir, float inflate, out float t, out Vector3 normal)
        {
            float r = WorldRadius + inflate;
            Vector3 oc = origin - WorldCenter;
            float b = Vector3.Dot(oc, dir), c = oc.sqrMagnitude - r * r, disc = b * b - c;
            t = -b - (float)Math.Sqrt(Math.Max(0, disc));
            normal = (origin + dir * t - WorldCenter).normalized;
            return disc >= 0 && c > 0 && t >= 0;
        }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override bool Closest(Vector3 p, out Vector3 point, out Vector3 normal, out bool inside)
        {
            Matrix4x4 m = transform.localToWorldMatrix;
            Vector3 q = m.inverse.MultiplyPoint3x4(p) - center, h = size * 0.5f;
            var c = new Vector3(Mathf.Clamp(q.x, -h.x, h.x), Mathf.Clamp(q.y, -h.y, h.y), Mathf.Clamp(q.z, -h.z, h.z));
            inside = c == q;
            if (!inside)
            {
                point = m.MultiplyPoint3x4(c + center);
                normal = (p - point).normalized;
                return true;
            }
            // Inside: leave through the nearest face, measured in world units.
            Vector3 s = transform.lossyScale;
            float[] gaps = { (h.x - Math.Abs(q.x)) * Math.Abs(s.x), (h.y - Math.Abs(q.y)) * Math.Abs(s.y), (h.z - Math.Abs(q.z)) * Math.Abs(s.z) };
            int axis = Array.IndexOf(gaps, gaps.Min());
            var n = new Vector3(axis == 0 ? Math.Sign(q.x) | 1 : 0, axis == 1 ? Math.Sign(q.y) | 1 : 0, axis == 2 ? Math.Sign(q.z) | 1 : 0);
            normal = (transform.rotation * n).normalized;
            point = p + normal * gaps[axis];
            return true;
        }

        internal override bool RaycastLocal(Vector3 origin, Vector3 dir, float inflate, out float t, out Vector3 normal)
        {
            Matrix4x4 inv = transform.localToWorldMatrix.inverse;
            Vector3 o = inv.MultiplyPoint3x4(origin) - center, d = inv.MultiplyVector(dir), s = transform.lossyScale;
            float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z };
            float[] h = { size.x / 2 + inflate / Math.Abs(s.x), size.y / 2 + inflate / Math.Abs(s.y), size.z / 2 + inflate / Math.Abs(s.z) };
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            int hitAxis = 0; float sign = 1;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dd[i]) < 1e-9f)
                {
                    if (Math.Abs(oo[i]) > h[i]) { t = 0; normal = Vector3.zero; return false; }
                    continue;
                }
                float t1 = (-h[i] - oo[i]) / dd[i], t2 = (h[i] - oo[i]) / dd[i];
                float near = Math.Min(t1, t2), far = Math.Max(t1, t2);
                if (near > tMin) { tMin = near; hitAxis = i; sign = dd[i] > 0 ? -1 : 1; }
                tMax = Math.Min(tMax, far);
            }
            t = tMin;
            var n = new Vector3(hitAxis == 0 ? sign : 0, hitAxis == 1 ? sign : 0, hitAxis == 2 ? sign : 0);
            normal = (transform.rotation * n).normalized;
            return tMin <= tMax && tMin >= 0;
        }
    }

    public sealed class Rigidbody : Component
    {
        public float mass = 1, drag;
        public bool isKinematic;
        /// <summary>
        /// Stored but never applied, so nothing here rotates the body. Unity integrates angular
        /// velocity into the rotation.
        /// </summary>
        public Vector3 angularVelocity;
        Vector3 linearVelocity, force;
        /// <summary>
        /// Set only by Sleep. Unity also puts a body to sleep by itself once its energy falls below
        /// the sleep threshold.
        /// </summary>
        bool sleeping;

        public Vector3 velocity
        {
            get { return linearVelocity; }
            set { linearVelocity = value; if (value.sqrMagnitude > 0) sleeping = false; }
        }
        public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
        public void AddForce(Vector3 f, ForceMode mode)
        {
            sleeping = false;
            if (mode == ForceMode.Impulse) linearVelocity += f / mass;
            else force += f;
        }
        public void Sleep() { sleeping = true; linearVelocity = angularVelocity = Vector3.zero; force = Vector3.zero; }
        public bool IsSleeping() { return sleeping; }

        internal void Integrate(float dt)
        {
            linearVelocity += Physics.gravity * dt;
            linearVelocity += force / mass * dt;
            force = Vector3.zero;
            linearVelocity *= Math.Max(0, 1 - drag * dt);
        }
    }

    /// <summary>
    /// Holds only a normal. Unity's ContactPoint also gives the contact point, the separation and
    /// both colliders.
    /// </summary>
    public struct ContactPoint
    {
        public Vector3 normal;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Collider collider;
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        public const int DefaultRaycastLayers = ~(1 << 2);
        /// <summary>The one fixed bounciness; contacts slower than the threshold do not bounce.</summary>
        const float Bounciness = 0.7f, BounceThreshold = 1f, Skin = 0.01f;

        static Dictionary<(SphereCollider, Collider), Collision> touching = new Dictionary<(SphereCollider, Collider), Collision>();
        static HashSet<(SphereCollider, Collider)> inTriggers = new HashSet<(SphereCollider, Collider)>();

        internal static void Reset() { touching.Clear(); inTriggers.Clear(); }

        static List<Collider> Colliders()
        {
            var list = new List<Collider>();
            foreach (GameObject go in Engine.objects)
                if (!go.destroyed)
                    foreach (Component c in go.components)
                        if (c is Collider && ((Collider)c).Active) list.Add((Collider)c);
            return list;
        }

        internal static void Step(float dt)
        {
            List<Collider> all = Colliders();
            List<Collider> solids = all.Where(c => !c.isTrigger && c.GetComponent<Rigidbody>() == null).ToList();
            List<Collider> triggers = all.Where(c => c.isTrigger).ToList();
            var nowTouching = new Dictionary<(SphereCollider, Collider), Collision>();
            var nowIn = new HashSet<(SphereCollider, Collider)>();
            // Only non-trigger spheres with a rigidbody move or collide, and only against
            // colliders without a rigidbody. Unity simulates every collider shape, including
            // contacts between two rigidbodies.
            foreach (SphereCollider sphere in all.OfType<SphereCollider>().Where(c => !c.isTrigger).ToList())
            {
                Rigidbody body = sphere.GetComponent<Rigidbody>();
                if (body == null) continue;
                if (!body.isKinematic && !body.IsSleeping()) Move(body, sphere, solids, dt);
                foreach (Collider other in solids)
                {
                    Collision hit = Contact(body, sphere, other, Skin);
                    if (hit != null) nowTouching[(sphere, other)] = hit;
                }
                foreach (Collider trigger in triggers)
                    if (trigger.gameObject != sphere.gameObject && Overlaps(sphere, trigger)) nowIn.Add((sphere, trigger));
            }
            Dictionary<(SphereCollider, Collider), Collision> before = touching;
            HashSet<(SphereCollider, Collider)> wasIn = inTriggers;
            touching = nowTouching;
            inTriggers = nowIn;
            foreach (var kv in nowTouching) SendCollision(before.ContainsKey(kv.Key) ? "OnCollisionStay" : "OnCollisionEnter", kv.Key, kv.Value);
            foreach (var kv in before) if (!nowTouching.ContainsKey(kv.Key)) SendCollision("OnCollisionExit", kv.Key, kv.Value);
            foreach (var t in nowIn) SendTrigger(wasIn.Contains(t) ? "OnTriggerStay" : "OnTriggerEnter", t);
            foreach (var t in wasIn) if (!nowIn.Contains(t)) SendTrigger("OnTriggerExit", t);
        }

        static void Move(Rigidbody body, SphereCollider sphere, List<Collider> solids, float dt)
        {
            body.Integrate(dt);
            float r = sphere.WorldRadius;
            Vector3 p = sphere.WorldCenter, v = body.velocity;
            int steps = Math.Min(100, Math.Max(1, (int)Math.Ceiling(v.magnitude * dt / (r * 0.5f))));
            for (int i = 0; i < steps; i++)
            {
                p += v * (dt / steps);
                foreach (Collider other in solids)
                {
                    Vector3 point, normal; bool inside;
                    if (!other.Closest(p, out point, out normal, out inside)) continue;
                    float distance = (p - point).magnitude;
                    if (!inside && distance >= r) continue;
                    p = point + normal * r;
                    float vn = Vector3.Dot(v, normal);
                    if (vn < 0) v -= normal * vn * (-vn > BounceThreshold ? 1 + Bounciness : 1);
                }
            }
            body.velocity = v;
            sphere.transform.position += p - sphere.WorldCenter;
        }

        static Collision Contact(Rigidbody body, SphereCollider sphere, Collider other, float skin)
        {
            Vector3 point, normal; bool inside;
            if (!other.Closest(sphere.WorldCenter, out point, out normal, out inside)) return null;
            if (!inside && (sphere.WorldCenter - point).magnitude > sphere.WorldRadius + skin) return null;
            return new Collision
            {
                gameObject = other.gameObject, collider = other, relativeVelocity = body.velocity,
                contacts = new[] { new ContactPoint { normal = normal } }
            };
        }

        static bool Overlaps(SphereCollider sphere, Collider trigger)
        {
            Vector3 point, normal; bool inside;
            return trigger.Closest(sphere.WorldCenter, out point, out normal, out inside)
                && (inside || (sphere.WorldCenter - point).magnitude < sphere.WorldRadius);
        }

        static void SendCollision(string message, (SphereCollider, Collider) pair, Collision hit)
        {
            SphereCollider sphere = pair.Item1;
            if (sphere.destroyed || hit.collider.destroyed) return;
            Engine.SendToObject(sphere.gameObject, message, hit);
            Engine.SendToObject(pair.Item2.gameObject, message, new Collision
            {
                gameObject = sphere.gameObject, collider = sphere, relativeVelocity = hit.relativeVelocity, contacts = hit.contacts
            });
        }

        static void SendTrigger(string message, (SphereCollider, Collider) pair)
        {
            SphereCollider sphere = pair.Item1;
            Collider trigger = pair.Item2;
            if (trigger.destroyed || sphere.destroyed) return;
            Engine.SendToObject(trigger.gameObject, message, sphere);
            Engine.SendToObject(sphere.gameObject, message, trigger);
        }

        // Queries.

        static IEnumerable<RaycastHit> Cast(Ray ray, float radius, float distance, int layerMask)
        {
            foreach (Collider c in Colliders())
            {
                // Triggers are always skipped here. Unity's raycasts hit triggers by default,
                // unless Physics.queriesHitTriggers is off or QueryTriggerInteraction.Ignore is
                // passed.
                if (c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float t; Vector3 normal;
                if (!c.RaycastLocal(ray.origin, ray.direction, radius, out t, out normal) || t > distance) continue;
                yield return new RaycastHit { point = ray.GetPoint(t) - normal * radius, normal = normal, distance = t, collider = c };
            }
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            return Nearest(Cast(ray, 0, distance, layerMask), out hitInfo);
        }
        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
        {
            return Cast(ray, 0, distance, layerMask).ToArray();
        }
        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float distance, int layerMask)
        {
            return Nearest(Cast(ray, radius, distance, layerMask), out hitInfo);
        }

        static bool Nearest(IEnumerable<RaycastHit> hits, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            bool any = false;
            foreach (RaycastHit h in hits)
                if (!any || h.distance < hitInfo.distance) { hitInfo = h; any = true; }
            return any;
        }
    }
}
