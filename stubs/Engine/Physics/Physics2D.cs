// Stand-in for the Unity engine's 2D physics (colliders, Rigidbody2D, queries, trigger messages):
// own code written from the game's callers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// World shapes come from the transform's position and scale; a rotated box or capsule is taken
    /// as the upright box around it.
    /// </summary>
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        /// <summary>
        /// The Rigidbody2D on this object or the nearest parent.
        /// </summary>
        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        internal bool Live
        {
            get { return enabled && gameObject.activeInHierarchy; }
        }

        /// <summary>
        /// The shape as a box (center, half extents) grown by a radius.
        /// </summary>
        internal abstract void Shape(out Vector2 center, out Vector2 half, out float radius);

        internal Vector2 Center { get { return transform.TransformPoint(offset); } }

        internal Vector2 Scale
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Math.Abs(s.x), Math.Abs(s.y));
            }
        }

        internal Vector2 Upright(Vector2 half)
        {
            double a = transform.eulerAngles.z * Math.PI / 180;
            float c = (float)Math.Abs(Math.Cos(a)), s = (float)Math.Abs(Math.Sin(a));
            return new Vector2(c * half.x + s * half.y, s * half.x + c * half.y);
        }

        public bool OverlapPoint(Vector2 point)
        {
            return Live && Physics2D.Overlaps(this, point, Vector2.zero, 0);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override void Shape(out Vector2 center, out Vector2 half, out float radius)
        {
            center = Center;
            Vector2 s = Scale;
            half = Upright(new Vector2(size.x * s.x / 2, size.y * s.y / 2));
            radius = 0;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override void Shape(out Vector2 center, out Vector2 half, out float radius)
        {
            center = Center;
            half = Vector2.zero;
            Vector2 s = Scale;
            radius = this.radius * Math.Max(s.x, s.y);
        }
    }

    public enum CapsuleDirection2D
    {
        Vertical,
        Horizontal,
    }

    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(0.5f, 1);
        public CapsuleDirection2D direction;

        internal override void Shape(out Vector2 center, out Vector2 half, out float radius)
        {
            center = Center;
            Vector2 s = Scale;
            float w = size.x * s.x, h = size.y * s.y;
            radius = (direction == CapsuleDirection2D.Vertical ? w : h) / 2;
            half = Upright(direction == CapsuleDirection2D.Vertical ? new Vector2(0, Math.Max(0, h / 2 - radius)) : new Vector2(Math.Max(0, w / 2 - radius), 0));
        }
    }

    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static,
    }

    /// <summary>
    /// Each physics step a Dynamic body gains gravity times gravityScale (and any added force) and
    /// moves by its velocity; a Kinematic body only moves; a Static one stays.
    /// </summary>
    public sealed class Rigidbody2D : Component
    {
        [SerializeField]
        private RigidbodyType2D bodyKind;
        public float gravityScale = 1;
        public float mass = 1;
        private Vector2 speed;
        private Vector2 force;

        public RigidbodyType2D bodyType
        {
            get { return bodyKind; }
            set
            {
                bodyKind = value;
                if (value == RigidbodyType2D.Static)
                {
                    speed = Vector2.zero;
                }
            }
        }

        public Vector2 velocity
        {
            get { return speed; }
            set { speed = bodyKind == RigidbodyType2D.Static ? Vector2.zero : value; }
        }

        /// <summary>
        /// The z angle in degrees.
        /// </summary>
        public float rotation
        {
            get { return transform.eulerAngles.z; }
            set { transform.rotation = Quaternion.Euler(0, 0, value); }
        }

        /// <summary>
        /// A force for the next physics step (ForceMode2D.Force).
        /// </summary>
        public void AddForce(Vector2 force)
        {
            if (bodyKind == RigidbodyType2D.Dynamic)
            {
                this.force += force;
            }
        }

        internal void Step(float dt)
        {
            if (bodyKind == RigidbodyType2D.Static || !gameObject.activeInHierarchy)
            {
                return;
            }
            if (bodyKind == RigidbodyType2D.Dynamic)
            {
                speed += (Physics2D.gravity * gravityScale + force * (1 / mass)) * dt;
                force = Vector2.zero;
            }
            // Only position is integrated. The body has no angular velocity or drag, both of which
            // Unity's Rigidbody2D has.
            transform.position += (Vector3)(speed * dt);
        }
    }

    /// <summary>
    /// Only the collider and fraction are given here. Unity's hit also reports point, normal,
    /// distance, rigidbody and transform.
    /// </summary>
    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }

        /// <summary>
        /// The hit's distance as a fraction of the cast's distance.
        /// </summary>
        public float fraction { get; internal set; }

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        /// <summary>
        /// Every layer but Ignore Raycast.
        /// </summary>
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static Vector2 gravity = new Vector2(0, -9.81f);

        private static HashSet<long> touching = new HashSet<long>();

        internal static void Reset()
        {
            gravity = new Vector2(0, -9.81f);
            touching.Clear();
        }

        /// <summary>
        /// Moves the bodies, then sends OnTriggerEnter2D to both objects (and to their bodies'
        /// objects) of each pair that begins to overlap: a trigger and a collider of which at least
        /// one has a non-Static Rigidbody2D, on two different bodies.
        /// </summary>
        internal static void Step(float dt)
        {
            foreach (Rigidbody2D body in Host.bodies.ToArray())
            {
                body.Step(dt);
            }
            List<Collider2D> live = Host.colliders.FindAll(c => c.Live);
            int n = live.Count;
            Rigidbody2D[] owners = new Rigidbody2D[n];
            Vector2[] centers = new Vector2[n], halves = new Vector2[n];
            float[] radii = new float[n];
            for (int i = 0; i < n; i++)
            {
                owners[i] = live[i].attachedRigidbody;
                live[i].Shape(out centers[i], out halves[i], out radii[i]);
            }
            HashSet<long> now = new HashSet<long>();
            List<Collider2D[]> begun = new List<Collider2D[]>();
            for (int i = 0; i < n; i++)
            {
                for (int j = i + 1; j < n; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    // A pair in which neither collider is a trigger is skipped. Solid colliders
                    // therefore pass through each other and get no OnCollisionEnter2D, whereas
                    // Unity keeps them apart and sends collision messages.
                    if (!(a.isTrigger || b.isTrigger) || ReferenceEquals(owners[i], owners[j]) || !(Moves(owners[i]) || Moves(owners[j]))
                        || !Overlaps(centers[i], halves[i], radii[i], centers[j], halves[j], radii[j]))
                    {
                        continue;
                    }
                    long key = Math.Min(a.instanceId, b.instanceId) * (long)int.MaxValue + Math.Max(a.instanceId, b.instanceId);
                    now.Add(key);
                    if (!touching.Contains(key))
                    {
                        begun.Add(new[] { a, b });
                    }
                }
            }
            // Pairs that stop overlapping are only dropped from this set. No OnTriggerExit2D is
            // sent for them, and no OnTriggerStay2D is sent for pairs that keep touching, unlike
            // in Unity.
            touching = now;
            foreach (Collider2D[] pair in begun)
            {
                Tell(pair[0], pair[1]);
                Tell(pair[1], pair[0]);
            }
        }

        private static bool Moves(Rigidbody2D body) { return body != null && body.bodyType != RigidbodyType2D.Static; }

        private static void Tell(Collider2D self, Collider2D other)
        {
            if (!self.Live || !other.Live)
            {
                return;
            }
            Host.SendTrigger(self.gameObject, other);
            Rigidbody2D body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject)
            {
                Host.SendTrigger(body.gameObject, other);
            }
        }

        /// <summary>
        /// Whether the collider overlaps a box (center, half extents) grown by a radius.
        /// </summary>
        internal static bool Overlaps(Collider2D a, Vector2 center, Vector2 half, float radius)
        {
            Vector2 c;
            Vector2 h;
            float r;
            a.Shape(out c, out h, out r);
            return Overlaps(c, h, r, center, half, radius);
        }

        private static bool Overlaps(Vector2 c, Vector2 h, float r, Vector2 center, Vector2 half, float radius)
        {
            float gapX = Math.Abs(c.x - center.x) - (h.x + half.x);
            float gapY = Math.Abs(c.y - center.y) - (h.y + half.y);
            if (gapX <= 0 && gapY <= 0)
            {
                return true;
            }
            float dx = Math.Max(gapX, 0), dy = Math.Max(gapY, 0);
            return dx * dx + dy * dy < (r + radius) * (r + radius);
        }

        private static List<Collider2D> Query(int layerMask)
        {
            return Host.colliders.FindAll(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.Live);
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            Vector2 d = direction.normalized;
            RaycastHit2D best = new RaycastHit2D();
            float nearest = distance;
            foreach (Collider2D c in Query(layerMask))
            {
                float t = Cast(c, origin, d, nearest);
                if (t >= 0 && (best.collider == null || t < nearest))
                {
                    nearest = t;
                    best = new RaycastHit2D { collider = c, fraction = float.IsInfinity(distance) ? 0 : t / distance };
                }
            }
            return best;
        }

        /// <summary>
        /// The distance along the ray to the collider, 0 when the origin is inside, -1 when it is
        /// missed within maxDistance.
        /// </summary>
        private static float Cast(Collider2D collider, Vector2 o, Vector2 d, float maxDistance)
        {
            Vector2 c, h;
            float r;
            collider.Shape(out c, out h, out r);
            if (Overlaps(c, h, r, o, Vector2.zero, 0))
            {
                return 0;
            }
            float best = -1;
            Keep(ref best, Slab(o, d, c, new Vector2(h.x + r, h.y), maxDistance));
            Keep(ref best, Slab(o, d, c, new Vector2(h.x, h.y + r), maxDistance));
            if (r > 0)
            {
                for (int corner = 0; corner < 4; corner++)
                {
                    Vector2 p = new Vector2(c.x + (corner % 2 == 0 ? h.x : -h.x), c.y + (corner < 2 ? h.y : -h.y));
                    Vector2 m = o - p;
                    float b = m.x * d.x + m.y * d.y;
                    float disc = b * b - (m.x * m.x + m.y * m.y - r * r);
                    float t = disc < 0 ? -1 : -b - (float)Math.Sqrt(disc);
                    Keep(ref best, t <= maxDistance ? t : -1);
                }
            }
            return best;
        }

        private static void Keep(ref float best, float t)
        {
            if (t >= 0 && (best < 0 || t < best))
            {
                best = t;
            }
        }

        private static float Slab(Vector2 o, Vector2 d, Vector2 c, Vector2 h, float maxDistance)
        {
            float tMin = 0, tMax = maxDistance;
            for (int axis = 0; axis < 2; axis++)
            {
                float oa = axis == 0 ? o.x : o.y, da = axis == 0 ? d.x : d.y, ca = axis == 0 ? c.x : c.y, ha = axis == 0 ? h.x : h.y;
                if (Math.Abs(da) < 1e-9f)
                {
                    if (Math.Abs(oa - ca) > ha)
                    {
                        return -1;
                    }
                    continue;
                }
                float t1 = (ca - ha - oa) / da, t2 = (ca + ha - oa) / da;
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
                if (tMin > tMax)
                {
                    return -1;
                }
            }
            return tMin;
        }

        /// <summary>
        /// The cast is taken at its origin only (distance and direction are not swept): every
        /// collider overlapping the box there is a hit at distance 0. The angle turns the box.
        /// </summary>
        public static int BoxCastNonAlloc(Vector2 origin, Vector2 size, float angle, Vector2 direction, RaycastHit2D[] results, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            double a = angle * Math.PI / 180;
            float c = (float)Math.Abs(Math.Cos(a)), s = (float)Math.Abs(Math.Sin(a));
            Vector2 half = new Vector2((c * size.x + s * size.y) / 2, (s * size.x + c * size.y) / 2);
            return Hits(origin, half, 0, results, layerMask);
        }

        /// <summary>
        /// Taken at its origin only, as BoxCastNonAlloc.
        /// </summary>
        public static int CircleCastNonAlloc(Vector2 origin, float radius, Vector2 direction, RaycastHit2D[] results, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Hits(origin, Vector2.zero, radius, results, layerMask);
        }

        private static int Hits(Vector2 origin, Vector2 half, float radius, RaycastHit2D[] results, int layerMask)
        {
            int count = 0;
            foreach (Collider2D c in Query(layerMask))
            {
                if (count < results.Length && Overlaps(c, origin, half, radius))
                {
                    results[count++] = new RaycastHit2D { collider = c };
                }
            }
            return count;
        }

        /// <summary>
        /// In order of increasing z.
        /// </summary>
        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask = DefaultRaycastLayers)
        {
            return Query(layerMask).Where(c => Overlaps(c, point, Vector2.zero, 0)).OrderBy(c => c.transform.position.z).ToArray();
        }
    }
}
