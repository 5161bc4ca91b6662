// Stand-in for Unity's physics, on colliders' world bounds (rotation ignored): queries, and trigger
// messages for overlapping pairs where one collider is a trigger.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool isTrigger;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
        internal virtual void FitMesh() { }
        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;

        /// <summary>Distance along the ray to where a sphere of the given radius first touches this
        /// collider, or null; a sweep that starts inside it does not hit it.</summary>
        internal virtual float? Sweep(Vector3 origin, Vector3 dir, float radius)
        {
            var b = bounds; b.extents += Vector3.one * radius;
            if (b.Contains(origin)) return null;
            float tmin = 0, tmax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dir[i]) < 1e-8f) { if (origin[i] < b.min[i] || origin[i] > b.max[i]) return null; continue; }
                float t1 = (b.min[i] - origin[i]) / dir[i], t2 = (b.max[i] - origin[i]) / dir[i];
                tmin = Math.Max(tmin, Math.Min(t1, t2)); tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            return tmin <= tmax ? tmin : (float?)null;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(size, transform.lossyScale)));
        internal static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
        /// <summary>Added to an object with a mesh, the box fits the mesh.</summary>
        internal override void FitMesh()
        {
            var mesh = GetComponent<MeshFilter>()?.sharedMesh;
            if (mesh != null) { center = mesh.bounds.center; size = mesh.bounds.size; }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        float WorldRadius { get { var s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.one * 2 * WorldRadius);
        internal override float? Sweep(Vector3 origin, Vector3 dir, float radius)
        {
            var oc = origin - transform.TransformPoint(center);
            float r = WorldRadius + radius, b = Vector3.Dot(oc, dir), c = oc.sqrMagnitude - r * r;
            if (c <= 0) return null;
            float disc = b * b - c;
            if (disc < 0) return null;
            float t = -b - (float)Math.Sqrt(disc);
            return t >= 0 ? t : (float?)null;
        }
    }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2));
        /// <summary>Moves axis by axis, stopping at the face of a non-trigger collider of another
        /// object that lies ahead; colliders it already overlaps do not hold it.</summary>
        public void Move(Vector3 motion)
        {
            // Returns nothing and only stops at faces; Unity's Move returns CollisionFlags and
            // also slides up slopes, climbs steps and keeps a skin width.
            var solid = Host.Live<Collider>().Where(c => c.Live && !c.isTrigger && c.transform.root != (object)transform.root).Select(c => c.bounds).ToList();
            for (int axis = 0; axis < 3; axis++)
            {
                var b = bounds;
                float d = motion[axis];
                foreach (var o in solid)
                {
                    bool across = Enumerable.Range(0, 3).All(i => i == axis || (b.min[i] < o.max[i] && b.max[i] > o.min[i]));
                    if (across && d > 0 && b.max[axis] <= o.min[axis] + 1e-4f) d = Math.Min(d, o.min[axis] - b.max[axis]);
                    if (across && d < 0 && b.min[axis] >= o.max[axis] - 1e-4f) d = Math.Max(d, o.max[axis] - b.min[axis]);
                }
                var p = transform.position;
                p[axis] += d;
                transform.position = p;
            }
        }
    }

    public class Collider2D : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool isTrigger;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public Vector2 offset;
        public Vector2 size = Vector2.one;
        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;
        internal Bounds bounds => new Bounds(transform.position + (Vector3)offset, BoxCollider.Abs(Vector3.Scale(new Vector3(size.x, size.y, 1), transform.lossyScale)));
    }

    public class BoxCollider2D : Collider2D { }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        static List<RaycastHit> Cast(Vector3 origin, float radius, Vector3 direction, float maxDistance)
        {
            var dir = direction.normalized;
            var hits = new List<RaycastHit>();
            foreach (var c in Host.Live<Collider>().Where(c => c.Live))
            {
                var t = c.Sweep(origin, dir, radius);
                if (t.HasValue && t.Value <= maxDistance)
                    hits.Add(new RaycastHit { collider = c, distance = t.Value, point = origin + dir * (t.Value + radius) });
            }
            return hits.OrderBy(h => h.distance).ToList();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity) =>
            SphereCast(origin, 0, direction, out hitInfo, maxDistance);
        /// <summary>
        /// Sorted nearest first here; Unity's RaycastAll returns hits in no guaranteed order.
        /// </summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity) =>
            Cast(origin, 0, direction, maxDistance).ToArray();
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            var hits = Cast(origin, radius, direction, maxDistance);
            hitInfo = hits.FirstOrDefault();
            return hits.Count > 0;
        }
        /// <summary>Hits nearest first.</summary>
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance = float.PositiveInfinity) =>
            Cast(origin, radius, direction, maxDistance).ToArray();

        public static bool CheckSphere(Vector3 position, float radius) => Host.Live<Collider>().Any(c =>
        {
            if (!c.Live) return false;
            var b = c.bounds;
            var closest = Vector3.Max(b.min, Vector3.Min(b.max, position));
            return (closest - position).sqrMagnitude <= radius * radius;
        });

        /// <summary>Sends OnTriggerEnter/Stay/Exit (2D: OnTriggerEnter2D/Exit2D) to both objects of
        /// each pair that overlaps where one collider is a trigger.</summary>
        internal static void Triggers(HashSet<(int, int)> touching)
        {
            var now = new HashSet<(int, int)>();
            var byId = new Dictionary<int, Component>();
            void Pair(Component a, Component b, bool trigger, Bounds ba, Bounds bb, bool flat, string suffix)
            {
                // No Rigidbody is needed here; in Unity trigger messages are only sent when one of
                // the two objects has a Rigidbody.
                if (!trigger || a.transform.root == (object)b.transform.root) return;
                bool overlap = flat ? ba.min.x <= bb.max.x && ba.max.x >= bb.min.x && ba.min.y <= bb.max.y && ba.max.y >= bb.min.y : ba.Intersects(bb);
                if (!overlap) return;
                var key = (a.GetInstanceID(), b.GetInstanceID());
                now.Add(key);
                string msg = (touching.Contains(key) ? "OnTriggerStay" : "OnTriggerEnter") + suffix;
                a.gameObject.SendMessage(msg, b);
                b.gameObject.SendMessage(msg, a);
            }
            var cols = Host.Live<Collider>().Where(c => c.Live).ToList();
            foreach (var c in cols) byId[c.GetInstanceID()] = c;
            var bounds = cols.Select(c => c.bounds).ToList();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                    Pair(cols[i], cols[j], cols[i].isTrigger || cols[j].isTrigger, bounds[i], bounds[j], false, "");
            var flat = Host.Live<Collider2D>().Where(c => c.Live).ToList();
            foreach (var c in flat) byId[c.GetInstanceID()] = c;
            for (int i = 0; i < flat.Count; i++)
                for (int j = i + 1; j < flat.Count; j++)
                    Pair(flat[i], flat[j], flat[i].isTrigger || flat[j].isTrigger, flat[i].bounds, flat[j].bounds, true, "2D");
            foreach (var key in touching.Where(k => !now.Contains(k)))
                if (byId.TryGetValue(key.Item1, out var a) && byId.TryGetValue(key.Item2, out var b))
                {
                    string msg = a is Collider2D ? "OnTriggerExit2D" : "OnTriggerExit";
                    a.gameObject.SendMessage(msg, b);
                    b.gameObject.SendMessage(msg, a);
                }
            touching.Clear();
            touching.UnionWith(now);
        }
    }
}
