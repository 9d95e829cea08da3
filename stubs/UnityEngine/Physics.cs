// Stand-in for UnityEngine's colliders, Physics, Ray, Camera and NavMeshAgent (Unity is not here): box/sphere overlaps, sphere casts, one fixed projection, straight-line agents.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A collider with no size of its own (a point); BoxCollider and SphereCollider give it a shape.</summary>
    public class Collider : Component
    {
        static int sIds;
        internal readonly int id = ++sIds;
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        /// <summary>World-space box around the collider (from the transform's position, rotation and scale).</summary>
        public Bounds bounds => WorldBounds();
        internal virtual Bounds WorldBounds() => new Bounds(transform.position, Vector3.zero);
        internal virtual bool IsSphere(out Vector3 center, out float radius) { center = default; radius = 0; return false; }

        internal static bool Overlap(Collider a, Collider b)
        {
            bool sa = a.IsSphere(out var ca, out var ra), sb = b.IsSphere(out var cb, out var rb);
            if (sa && sb) return (ca - cb).sqrMagnitude <= (ra + rb) * (ra + rb);
            if (sa) return (b.WorldBounds().ClosestPoint(ca) - ca).sqrMagnitude <= ra * ra;
            if (sb) return (a.WorldBounds().ClosestPoint(cb) - cb).sqrMagnitude <= rb * rb;
            // Two boxes are tested with their axis-aligned world bounds, so rotated boxes can
            // count as touching where Unity's oriented test would find a gap.
            return a.WorldBounds().Intersects(b.WorldBounds());
        }

        /// <summary>Where a sphere of the radius moving along the ray first touches this collider.</summary>
        internal bool Sweep(Ray ray, float radius, float maxDistance, out float distance, out Vector3 point)
        {
            Vector3 o = ray.origin, d = ray.direction;
            distance = 0; point = default;
            if (IsSphere(out var c, out var r))
            {
                float R = r + radius;
                Vector3 oc = o - c;
                float b = Vector3.Dot(oc, d), cc = oc.sqrMagnitude - R * R;
                if (cc > 0)
                {
                    float disc = b * b - cc;
                    if (b > 0 || disc < 0) return false;
                    distance = -b - (float)Math.Sqrt(disc);
                }
                if (distance > maxDistance) return false;
                Vector3 at = o + d * distance;
                point = c + (at - c).normalized * r;
                return true;
            }
            // A box is swept as its axis-aligned world bounds grown by the radius on every axis,
            // so rotated boxes and box corners can be hit earlier than in Unity.
            Bounds box = WorldBounds();
            Vector3 min = box.min - Vector3.one * radius, max = box.max + Vector3.one * radius;
            float tMin = 0f, tMax = maxDistance;
            for (int axis = 0; axis < 3; axis++)
            {
                float oa = axis == 0 ? o.x : axis == 1 ? o.y : o.z, da = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
                float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z, hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
                if (Math.Abs(da) < 1e-9f) { if (oa < lo || oa > hi) return false; continue; }
                float t1 = (lo - oa) / da, t2 = (hi - oa) / da;
                if (t1 > t2) (t1, t2) = (t2, t1);
                tMin = Math.Max(tMin, t1); tMax = Math.Min(tMax, t2);
                if (tMin > tMax) return false;
            }
            distance = tMin;
            point = box.ClosestPoint(o + d * distance);
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Bounds WorldBounds()
        {
            Vector3 s = transform.lossyScale, h = new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y), Math.Abs(s.z * size.z)) * 0.5f;
            Quaternion q = transform.rotation;
            Vector3 ax = q * new Vector3(h.x, 0, 0), ay = q * new Vector3(0, h.y, 0), az = q * new Vector3(0, 0, h.z);
            var extents = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
            return new Bounds(transform.TransformPoint(center), extents * 2f);
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        internal override bool IsSphere(out Vector3 c, out float r)
        {
            Vector3 s = transform.lossyScale;
            c = transform.TransformPoint(center);
            r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            return true;
        }
        internal override Bounds WorldBounds() { IsSphere(out var c, out var r); return new Bounds(c, Vector3.one * (2f * r)); }
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }
        public Vector3 GetPoint(float distance) => origin + direction * distance;
        public override string ToString() => $"Origin: {origin}, Dir: {direction}";
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        static HashSet<(int, int)> sTouching = new HashSet<(int, int)>();

        public static RaycastHit[] SphereCastAll(Ray ray, float radius) => SphereCastAll(ray, radius, Mathf.Infinity);
        /// <summary>Every enabled collider on a live active object that the swept sphere touches within maxDistance.</summary>
        public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance)
        {
            var hits = new List<RaycastHit>();
            foreach (var c in LiveColliders())
                if (c.Sweep(ray, radius, maxDistance, out float distance, out Vector3 point))
                    hits.Add(new RaycastHit { collider = c, distance = distance, point = point });
            return hits.ToArray();
        }

        static List<Collider> LiveColliders()
        {
            var list = new List<Collider>();
            foreach (var go in Engine.Objects)
                if (!go.destroyed && go.activeInHierarchy && go.IsLive)
                    foreach (var c in go.components)
                        if (c is Collider col && col.enabled && !col.destroyed) list.Add(col);
            return list;
        }

        /// <summary>One fixed step: each pair that newly overlaps (at least one a trigger) gets OnTriggerEnter on both objects.</summary>
        internal static void Step()
        {
            // Unlike Unity, no Rigidbody is needed for a pair to trigger, and only OnTriggerEnter
            // is ever sent: there is no OnTriggerStay or OnTriggerExit, and non-trigger pairs get
            // no collision messages.
            var colliders = LiveColliders();
            var now = new HashSet<(int, int)>();
            var entered = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || (!a.isTrigger && !b.isTrigger) || !Collider.Overlap(a, b)) continue;
                    var key = a.id < b.id ? (a.id, b.id) : (b.id, a.id);
                    now.Add(key);
                    if (!sTouching.Contains(key)) entered.Add((a, b));
                }
            sTouching = now;
            foreach (var (a, b) in entered)
            {
                Tell(a, b);
                Tell(b, a);
            }
        }

        static void Tell(Collider self, Collider other)
        {
            if (self.destroyed || !self.gameObject.activeInHierarchy) return;
            foreach (var c in self.gameObject.components.ToArray())
                if (c is MonoBehaviour b && b.awoken && !b.destroyed) Engine.Send(b, "OnTriggerEnter", typeof(Collider), other);
        }

        internal static void Clear() { sTouching.Clear(); }
    }

    /// <summary>A camera at its transform position looking along its forward (its rotation turns the view). The screen
    /// centre is straight ahead; a screen offset of dx pixels at depth d is a world offset of dx * d / 100.</summary>
    public class Camera : Behaviour
    {
        const float PixelsPerUnit = 100f;

        public static Camera main
        {
            get
            {
                foreach (var o in FindObjectsOfType(typeof(Camera)))
                    if (o is Camera c && c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float depth = p.z, d = Math.Abs(depth) < 1e-6f ? 1e-6f : depth;
            return new Vector3(Screen.width / 2f + p.x * PixelsPerUnit / d, Screen.height / 2f + p.y * PixelsPerUnit / d, depth);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float d = position.z;
            return transform.position + transform.rotation * new Vector3((position.x - Screen.width / 2f) * d / PixelsPerUnit, (position.y - Screen.height / 2f) * d / PixelsPerUnit, d);
        }

        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position,
            transform.rotation * new Vector3((position.x - Screen.width / 2f) / PixelsPerUnit, (position.y - Screen.height / 2f) / PixelsPerUnit, 1f));
    }
}

namespace UnityEngine.AI
{
    /// <summary>No navigation mesh: each frame the agent walks straight (on the ground plane) toward its destination at
    /// speed, stopping at stoppingDistance; its transform sits baseOffset above the ground point.</summary>
    public class NavMeshAgent : Behaviour
    {
        [NonSerialized] Vector3 mDestination, mGround, mPlaced;   // the path is not copied by Instantiate
        [NonSerialized] bool mHasPath, mIsPlaced;

        public float speed { get; set; } = 3.5f;
        /// <summary>
        /// acceleration and angularSpeed are kept but never read in this stub: the agent moves at
        /// full speed at once and never turns its transform, whereas Unity's agent speeds up and
        /// rotates toward its path by default.
        /// </summary>
        public float acceleration { get; set; } = 8f;
        public float angularSpeed { get; set; } = 120f;
        public float stoppingDistance { get; set; }
        public float baseOffset { get; set; }
        public bool isStopped { get; set; }
        public Vector3 velocity { get; set; }
        public bool hasPath => mHasPath;
        public Vector3 destination { get => mDestination; set => SetDestination(value); }

        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh.");
                return false;
            }
            mDestination = target;
            mHasPath = true;
            return true;
        }

        /// <summary>Distance left to the destination, on the ground plane.</summary>
        public float remainingDistance
        {
            get
            {
                if (!mHasPath) return 0f;
                Vector3 from = mIsPlaced && transform.position == mPlaced ? mGround : transform.position;
                return new Vector2(mDestination.x - from.x, mDestination.z - from.z).magnitude;
            }
        }

        void Step(float deltaTime)
        {
            Vector3 position = transform.position;
            if (!mIsPlaced || position != mPlaced) mGround = position;   // moved by the game: take it as the ground point
            velocity = Vector3.zero;
            if (mHasPath && !isStopped)
            {
                var toTarget = new Vector3(mDestination.x - mGround.x, 0, mDestination.z - mGround.z);
                float distance = toTarget.magnitude, left = distance - stoppingDistance;
                if (left > 0f && distance > 0f)
                {
                    float step = Math.Min(speed * deltaTime, left);
                    Vector3 direction = toTarget / distance;
                    mGround += direction * step;
                    velocity = deltaTime > 0f ? direction * (step / deltaTime) : Vector3.zero;
                }
            }
            mPlaced = mGround + Vector3.up * baseOffset;
            mIsPlaced = true;
            transform.position = mPlaced;
        }

        internal static void StepAll(float deltaTime)
        {
            foreach (var go in Engine.Objects.ToArray())
                if (!go.destroyed && go.activeInHierarchy && go.IsLive)
                    foreach (var c in go.components.ToArray())
                        if (c is NavMeshAgent agent && agent.enabled && !agent.destroyed) agent.Step(deltaTime);
        }
    }
}
