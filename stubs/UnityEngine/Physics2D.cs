// Stand-in for the Unity engine (UnityEngine): the 2D physics the games call. Colliders are axis-aligned boxes
// (rotation only turns a box's extents, e.g. by 90 degrees) and circles; bodies move with gravity and velocity in the
// fixed step; trigger and collision messages are sent like Unity's; a body that hits a solid collider is pushed out
// and loses its velocity along the contact normal, or bounces back if a PhysicsMaterial2D with bounciness is set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's 2D physics with a simpler model: Simulate moves every non-kinematic body
    /// and then tests each pair of live colliders once. It keeps the trigger and contact pairs of
    /// each step in static sets, so the next step can tell new pairs from old ones, and Clear
    /// empties those sets for a new scene. Shapes are only circles and axis-aligned boxes, so a
    /// rotated box is tested as the upright box around it, not as the turned box Unity would test.
    /// </summary>
    public class PhysicsMaterial2D : Object
    {
        public float bounciness;
        /// <summary>
        /// Friction is never read here, while Unity's solver applies it to sliding contacts.
        /// </summary>
        public float friction = 0.4f;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public PhysicsMaterial2D sharedMaterial;

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        internal bool IsCircle { get { return this is CircleCollider2D; } }

        internal Vector2 WorldCenter
        {
            get
            {
                Transform t = transform;
                return t.position + t.rotation * Vector3.Scale(offset, t.lossyScale);
            }
        }

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return ((CircleCollider2D)this).radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            }
        }

        // Box half-size in world units (rotation about z turns the extents).
        internal Vector2 WorldExtents
        {
            get
            {
                Vector2 size = this is BoxCollider2D ? ((BoxCollider2D)this).size : Vector2.one;
                Vector3 s = transform.lossyScale;
                float ex = Math.Abs(size.x * s.x) / 2, ey = Math.Abs(size.y * s.y) / 2;
                float a = transform.eulerAngles.z * Mathf.Deg2Rad, cs = Math.Abs((float)Math.Cos(a)), sn = Math.Abs((float)Math.Sin(a));
                return new Vector2(cs * ex + sn * ey, sn * ex + cs * ey);
            }
        }

        public Bounds bounds
        {
            get
            {
                Vector2 c = WorldCenter;
                Vector3 center = new Vector3(c.x, c.y, transform.position.z);
                if (IsCircle) { float r = WorldRadius; return new Bounds(center, new Vector3(2 * r, 2 * r, 0)); }
                Vector2 e = WorldExtents;
                return new Bounds(center, new Vector3(2 * e.x, 2 * e.y, 0));
            }
        }

        public bool OverlapPoint(Vector2 point)
        {
            Vector2 c = WorldCenter;
            if (IsCircle) return (point - c).sqrMagnitude <= WorldRadius * WorldRadius;
            Vector2 e = WorldExtents;
            return Math.Abs(point.x - c.x) <= e.x && Math.Abs(point.y - c.y) <= e.y;
        }

        public int OverlapCollider(ContactFilter2D contactFilter, Collider2D[] results)
        {
            int n = 0;
            foreach (Collider2D other in Physics2D.Live())
            {
                if (n >= results.Length) break;
                if (other == this || !contactFilter.Accepts(other.gameObject)) continue;
                Vector2 normal; float depth;
                if (Physics2D.Contact(this, other, out normal, out depth) && depth >= 0) results[n++] = other;
            }
            return n;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    // The three below are treated as a box of size (1,1) (times the scale) around their offset.
    public class PolygonCollider2D : Collider2D { }
    public class EdgeCollider2D : Collider2D { }
    public class CapsuleCollider2D : Collider2D { }

    /// <summary>
    /// Holds only the other collider, while Unity's Collision2D also carries contact points,
    /// relative velocity and both bodies.
    /// </summary>
    public class Collision2D
    {
        public Collider2D collider;        // the other object's collider
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1;
        public float mass = 1;
        public float drag;                 // linear drag: the velocity loses drag * dt of itself each step
        public bool isKinematic;
        public PhysicsMaterial2D sharedMaterial;
        internal Vector2 force;

        // A force acting during the next fixed step: velocity += force / mass * dt.
        public void AddForce(Vector2 force) { this.force += force; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        public const int IgnoreRaycastLayer = 1 << 2;

        static readonly HashSet<int> ignored = new HashSet<int>();
        static HashSet<(Collider2D, Collider2D)> triggers = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        const float Skin = 0.01f;

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            int key = Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2);
            if (ignore) ignored.Add(key); else ignored.Remove(key);
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2)
        {
            return ignored.Contains(Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2));
        }

        // Live colliders of the scene: active object, enabled collider, not a prefab asset. Unity's default query mask
        // leaves out the "Ignore Raycast" layer.
        internal static List<Collider2D> Live()
        {
            var list = new List<Collider2D>();
            foreach (GameObject go in Engine.HierarchyOrder())
                foreach (Component c in go.components)
                    if (c is Collider2D col && col.enabled) list.Add(col);
            return list;
        }

        static List<Collider2D> Queried()
        {
            return Live().FindAll(c => ((1 << c.gameObject.layer) & IgnoreRaycastLayer) == 0);
        }

        /// <summary>
        /// Unlike Unity's overloads, these queries and Raycast take no layer mask or depth range
        /// and always use the default mask.
        /// </summary>
        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            return Queried().FindAll(c => c.OverlapPoint(point)).ToArray();
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            return Queried().FindAll(c =>
            {
                Vector2 n; float d;
                return Overlap(point, 0, Vector2.zero, radius, c, out n, out d) && d >= 0;
            }).ToArray();
        }

        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle)
        {
            float a = angle * Mathf.Deg2Rad, cs = Math.Abs((float)Math.Cos(a)), sn = Math.Abs((float)Math.Sin(a));
            Vector2 e = new Vector2(cs * size.x / 2 + sn * size.y / 2, sn * size.x / 2 + cs * size.y / 2);
            return Queried().FindAll(c =>
            {
                Vector2 n; float d;
                return Overlap(point, 1, e, 0, c, out n, out d) && d >= 0;
            }).ToArray();
        }

        // The nearest collider along the ray. A ray that starts inside a collider hits it at once (distance 0),
        // as Unity does with queriesStartInColliders.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
        {
            Vector2 dir = direction.normalized;
            RaycastHit2D best = new RaycastHit2D();
            float bestT = float.PositiveInfinity;
            foreach (Collider2D c in Queried())
            {
                float t; Vector2 normal;
                if (!RayHit(origin, dir, c, out t, out normal) || t > distance || t >= bestT) continue;
                bestT = t;
                best = new RaycastHit2D { collider = c, distance = t, point = origin + dir * t, normal = normal };
            }
            return best;
        }

        static bool RayHit(Vector2 o, Vector2 d, Collider2D c, out float t, out Vector2 normal)
        {
            t = 0; normal = -d;
            if (c.OverlapPoint(o)) return true;
            Vector2 ctr = c.WorldCenter;
            if (c.IsCircle)
            {
                float r = c.WorldRadius;
                Vector2 m = o - ctr;
                float b = Vector2.Dot(m, d), cc = m.sqrMagnitude - r * r, disc = b * b - cc;
                if (disc < 0) return false;
                t = -b - (float)Math.Sqrt(disc);
                if (t < 0) return false;
                normal = (o + d * t - ctr).normalized;
                return true;
            }
            Vector2 e = c.WorldExtents;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            Vector2 nmin = Vector2.zero;
            for (int axis = 0; axis < 2; axis++)
            {
                float oa = axis == 0 ? o.x - ctr.x : o.y - ctr.y, da = axis == 0 ? d.x : d.y, ea = axis == 0 ? e.x : e.y;
                if (Math.Abs(da) < 1e-8f) { if (Math.Abs(oa) > ea) return false; continue; }
                float t1 = (-ea - oa) / da, t2 = (ea - oa) / da;
                float sign = -1;
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; sign = 1; }
                if (t1 > tmin) { tmin = t1; nmin = axis == 0 ? new Vector2(sign, 0) : new Vector2(0, sign); }
                if (t2 < tmax) tmax = t2;
            }
            if (tmin > tmax || tmin < 0) return false;
            t = tmin; normal = nmin;
            return true;
        }

        // Overlap of a shape (kind 0 = circle of radius r, 1 = box of half-size e, centred at p) with a collider.
        // depth > 0: overlapping by depth; normal points from the collider towards the shape.
        static bool Overlap(Vector2 p, int kind, Vector2 e, float r, Collider2D c, out Vector2 normal, out float depth)
        {
            Vector2 q = c.WorldCenter;
            if (kind == 0 && c.IsCircle) return CircleCircle(p, r, q, c.WorldRadius, out normal, out depth);
            if (kind == 1 && !c.IsCircle) return BoxBox(p, e, q, c.WorldExtents, out normal, out depth);
            if (kind == 0) return CircleBox(p, r, q, c.WorldExtents, out normal, out depth);
            bool hit = CircleBox(q, c.WorldRadius, p, e, out normal, out depth);
            normal = -normal;
            return hit;
        }

        internal static bool Contact(Collider2D a, Collider2D b, out Vector2 normal, out float depth)
        {
            Vector2 e = a.IsCircle ? Vector2.zero : a.WorldExtents;
            return Overlap(a.WorldCenter, a.IsCircle ? 0 : 1, e, a.IsCircle ? a.WorldRadius : 0, b, out normal, out depth);
        }

        static bool CircleCircle(Vector2 p, float r, Vector2 q, float s, out Vector2 normal, out float depth)
        {
            Vector2 d = p - q;
            float m = d.magnitude;
            normal = m > 1e-6f ? d / m : Vector2.up;
            depth = r + s - m;
            return depth > -Skin;
        }

        static bool CircleBox(Vector2 p, float r, Vector2 q, Vector2 e, out Vector2 normal, out float depth)
        {
            Vector2 d = p - q;
            Vector2 cl = new Vector2(Mathf.Clamp(d.x, -e.x, e.x), Mathf.Clamp(d.y, -e.y, e.y));
            if (cl == d)
            {
                float px = e.x - Math.Abs(d.x), py = e.y - Math.Abs(d.y);
                if (px < py) { normal = new Vector2(Mathf.Sign(d.x), 0); depth = px + r; }
                else { normal = new Vector2(0, Mathf.Sign(d.y)); depth = py + r; }
                return true;
            }
            Vector2 off = d - cl;
            float m = off.magnitude;
            normal = off / m;
            depth = r - m;
            return depth > -Skin;
        }

        static bool BoxBox(Vector2 p, Vector2 e, Vector2 q, Vector2 f, out Vector2 normal, out float depth)
        {
            Vector2 d = p - q;
            float px = e.x + f.x - Math.Abs(d.x), py = e.y + f.y - Math.Abs(d.y);
            if (px < py) { normal = new Vector2(Mathf.Sign(d.x), 0); depth = px; }
            else { normal = new Vector2(0, Mathf.Sign(d.y)); depth = py; }
            return Math.Min(px, py) > -Skin;
        }

        static Rigidbody2D Dynamic(Rigidbody2D rb) { return rb != null && !rb.isKinematic ? rb : null; }

        static (Collider2D, Collider2D) Key(Collider2D a, Collider2D b) { return a.serial < b.serial ? (a, b) : (b, a); }

        // One fixed step (called by the engine's frame loop): moves the dynamic bodies, then sends the trigger and
        // collision messages of the pairs that start or stop touching.
        internal static void Simulate(float dt)
        {
            var bodies = new List<Rigidbody2D>();
            foreach (GameObject go in Engine.HierarchyOrder())
                foreach (Component c in go.components)
                    if (c is Rigidbody2D b) bodies.Add(b);
            foreach (Rigidbody2D rb in bodies)
            {
                // A kinematic body does not move at all here, while a kinematic Rigidbody2D in
                // Unity still moves by its velocity and only ignores gravity and forces.
                if (rb.isKinematic) { rb.force = Vector2.zero; continue; }
                rb.velocity += (gravity * rb.gravityScale + rb.force / rb.mass) * dt;
                rb.velocity *= 1f / (1f + dt * rb.drag);
                rb.force = Vector2.zero;
                rb.transform.position += (Vector3)(rb.velocity * dt);
                if (rb.angularVelocity != 0) rb.transform.Rotate(new Vector3(0, 0, rb.angularVelocity * dt));
            }

            List<Collider2D> live = Live();
            var nowTriggers = new HashSet<(Collider2D, Collider2D)>();
            var nowContacts = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D, Collider2D)>();
            Rigidbody2D[] body = live.ConvertAll(c => c.attachedRigidbody).ToArray();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    Rigidbody2D rbA = body[i], rbB = body[j];
                    if (rbA == null && rbB == null) continue;
                    if (!a.enabled || !b.enabled || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
                    if (rbA != null && rbA == rbB) continue;
                    if (GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
                    Vector2 normal; float depth;
                    if (!Contact(a, b, out normal, out depth)) continue;
                    var key = Key(a, b);
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (depth < 0) continue;
                        nowTriggers.Add(key);
                        if (!triggers.Contains(key)) { Send(a, "OnTriggerEnter2D", b); Send(b, "OnTriggerEnter2D", a); }
                        continue;
                    }
                    Rigidbody2D da = Dynamic(rbA), db = Dynamic(rbB);
                    if (da == null && db == null) continue;
                    if (depth < 0 && !contacts.Contains(key)) continue;
                    nowContacts.Add(key);
                    if (depth > 0) Resolve(a, b, da, db, normal, depth);
                    if (!contacts.Contains(key)) entered.Add((a, b));
                }

            // Only trigger enter and exit and OnCollisionEnter2D are sent. Unity also sends
            // OnTriggerStay2D, OnCollisionStay2D and OnCollisionExit2D.
            foreach (var key in triggers)
                if (!nowTriggers.Contains(key)) { Send(key.Item1, "OnTriggerExit2D", key.Item2); Send(key.Item2, "OnTriggerExit2D", key.Item1); }
            triggers = nowTriggers;
            contacts = nowContacts;
            foreach (var (a, b) in entered)
            {
                Send(a, "OnCollisionEnter2D", new Collision2D { collider = b });
                Send(b, "OnCollisionEnter2D", new Collision2D { collider = a });
            }
        }

        // normal points from b towards a. The dynamic side(s) move apart; the velocity into the contact is
        // removed, or reflected by the larger bounciness of the materials of the two sides.
        static void Resolve(Collider2D a, Collider2D b, Rigidbody2D da, Rigidbody2D db, Vector2 normal, float depth)
        {
            // Two dynamic bodies share the push equally whatever their masses, while in Unity the
            // heavier body moves less.
            float share = da != null && db != null ? 0.5f : 1f;
            float e = Math.Max(Bounciness(a), Bounciness(b));
            if (da != null) Push(da, normal, depth * share, e);
            if (db != null) Push(db, -normal, depth * share, e);
        }

        static void Push(Rigidbody2D rb, Vector2 normal, float depth, float e)
        {
            rb.transform.position += (Vector3)(normal * depth);
            float vn = Vector2.Dot(rb.velocity, normal);
            if (vn < 0) rb.velocity -= normal * (vn * (1 + e));
        }

        static float Bounciness(Collider2D c)
        {
            PhysicsMaterial2D m = c.sharedMaterial;
            if (m == null && c.attachedRigidbody != null) m = c.attachedRigidbody.sharedMaterial;
            return m != null ? m.bounciness : 0;
        }

        static void Send(Collider2D to, string message, object arg)
        {
            if (to != null && to.gameObject != null && to.gameObject.activeInHierarchy) to.gameObject.SendMessage(message, arg);
        }

        // Host.Reset: a new scene has no contacts and no ignored layer pairs.
        internal static void Clear()
        {
            ignored.Clear();
            triggers = new HashSet<(Collider2D, Collider2D)>();
            contacts = new HashSet<(Collider2D, Collider2D)>();
        }
    }
}
