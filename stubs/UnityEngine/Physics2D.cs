// Stand-in for the Unity engine's 2D physics. No contacts are solved and no engine raises
// OnTriggerEnter2D and the like (the code sends them with SendMessage): at each fixed step a dynamic body
// falls with gravity times its gravityScale and moves its transform, honouring its constraints; Linecast
// and OverlapCircleAll answer from the active colliders' world bounds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        [SerializeField] bool m_IsTrigger;
        [SerializeField] Vector2 m_Offset;

        public bool isTrigger
        {
            get { return m_IsTrigger; }
            set { m_IsTrigger = value; }
        }

        public Vector2 offset
        {
            get { return m_Offset; }
            set { m_Offset = value; }
        }

        /// <summary>The world box around the collider: the offset and the size follow the transform's position and lossy scale.</summary>
        public Bounds bounds
        {
            get
            {
                var center = transform.TransformPoint(m_Offset);
                return new Bounds(center, new Vector3(extents.x * 2f, extents.y * 2f, 0f));
            }
        }

        /// <summary>Half the world size.</summary>
        internal virtual Vector2 extents
        {
            get { return Vector2.zero; }
        }

        /// <summary>Where a segment first meets the collider, as a fraction of it; null if it misses.</summary>
        internal virtual float? Cast(Vector2 start, Vector2 end)
        {
            var box = bounds;
            Vector2 lo = box.min;
            Vector2 hi = box.max;
            var delta = end - start;
            float enter = 0f, exit = 1f;
            if (!Slab(start.x, delta.x, lo.x, hi.x, ref enter, ref exit) || !Slab(start.y, delta.y, lo.y, hi.y, ref enter, ref exit))
                return null;
            return enter;
        }

        static bool Slab(float start, float delta, float lo, float hi, ref float enter, ref float exit)
        {
            if (delta == 0f)
                return start >= lo && start <= hi;
            var t0 = (lo - start) / delta;
            var t1 = (hi - start) / delta;
            if (t0 > t1)
                (t0, t1) = (t1, t0);
            enter = Math.Max(enter, t0);
            exit = Math.Min(exit, t1);
            return enter <= exit;
        }

        /// <summary>True if the circle overlaps or touches the collider.</summary>
        internal virtual bool Overlaps(Vector2 point, float radius)
        {
            var box = bounds;
            var closest = new Vector2(Mathf.Clamp(point.x, box.min.x, box.max.x), Mathf.Clamp(point.y, box.min.y, box.max.y));
            return (closest - point).sqrMagnitude <= radius * radius;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        [SerializeField] Vector2 m_Size = Vector2.one;

        public Vector2 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        internal override Vector2 extents
        {
            get
            {
                var scale = transform.lossyScale;
                return new Vector2(Math.Abs(m_Size.x * scale.x), Math.Abs(m_Size.y * scale.y)) * 0.5f;
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        [SerializeField] float m_Radius = 0.5f;

        public float radius
        {
            get { return m_Radius; }
            set { m_Radius = value; }
        }

        /// <summary>The world radius: the radius times the larger of the scale's x and y.</summary>
        float worldRadius
        {
            get
            {
                var scale = transform.lossyScale;
                return m_Radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
            }
        }

        internal override Vector2 extents
        {
            get { return new Vector2(worldRadius, worldRadius); }
        }

        internal override float? Cast(Vector2 start, Vector2 end)
        {
            Vector2 center = bounds.center;
            var r = worldRadius;
            var delta = end - start;
            var from = start - center;
            var c = from.sqrMagnitude - r * r;
            if (c <= 0f)
                return 0f;
            var a = delta.sqrMagnitude;
            var b = Vector2.Dot(from, delta);
            var discriminant = b * b - a * c;
            if (a == 0f || discriminant < 0f)
                return null;
            var t = (-b - Mathf.Sqrt(discriminant)) / a;
            return t >= 0f && t <= 1f ? t : (float?)null;
        }

        internal override bool Overlaps(Vector2 point, float radius)
        {
            var reach = worldRadius + radius;
            return ((Vector2)bounds.center - point).sqrMagnitude <= reach * reach;
        }
    }

    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezePosition = 3,
        FreezeRotation = 4,
        FreezeAll = 7
    }

    public enum RigidbodyType2D
    {
        Dynamic = 0,
        Kinematic = 1,
        Static = 2
    }

    public class Rigidbody2D : Component
    {
        [SerializeField] RigidbodyType2D m_BodyType;
        [SerializeField] float m_GravityScale = 1f;
        [SerializeField] RigidbodyConstraints2D m_Constraints;
        Vector2? movePosition;

        static Rigidbody2D()
        {
            Engine.fixedStep += Physics2D.Simulate;
        }

        public Vector2 velocity { get; set; }

        public RigidbodyType2D bodyType
        {
            get { return m_BodyType; }
            set { m_BodyType = value; }
        }

        public float gravityScale
        {
            get { return m_GravityScale; }
            set { m_GravityScale = value; }
        }

        public RigidbodyConstraints2D constraints
        {
            get { return m_Constraints; }
            set { m_Constraints = value; }
        }

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        /// <summary>Moves the body to the position at the next fixed step.</summary>
        public void MovePosition(Vector2 position)
        {
            movePosition = position;
        }

        /// <summary>One fixed step: a dynamic body gains gravity; a body that is not static moves by its velocity, or to
        /// the position given to MovePosition; a frozen axis keeps its position and has no velocity.</summary>
        internal void Simulate(float step)
        {
            if (m_BodyType == RigidbodyType2D.Static)
                return;
            var v = velocity;
            if (m_BodyType == RigidbodyType2D.Dynamic)
                v += Physics2D.gravity * m_GravityScale * step;
            var from = position;
            var to = movePosition ?? from + v * step;
            movePosition = null;
            if ((m_Constraints & RigidbodyConstraints2D.FreezePositionX) != 0)
            {
                to.x = from.x;
                v.x = 0f;
            }
            if ((m_Constraints & RigidbodyConstraints2D.FreezePositionY) != 0)
            {
                to.y = from.y;
                v.y = 0f;
            }
            velocity = v;
            position = to;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }

        public Vector2 point { get; internal set; }

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity { get; } = new Vector2(0f, -9.81f);

        /// <summary>The first collider on the layers of the mask that the segment meets, from its start.</summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            var hit = new RaycastHit2D();
            var nearest = float.MaxValue;
            foreach (var collider in Colliders(layerMask))
            {
                var t = collider.Cast(start, end);
                if (t.HasValue && t.Value < nearest)
                {
                    nearest = t.Value;
                    hit.collider = collider;
                    hit.point = Vector2.Lerp(start, end, t.Value);
                }
            }
            return hit;
        }

        /// <summary>Every collider on the layers of the mask that the circle overlaps.</summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            return Colliders(layerMask).Where(c => c.Overlaps(point, radius)).ToArray();
        }

        static IEnumerable<Collider2D> Colliders(int layerMask)
        {
            return Engine.objects.ToArray()
                .Where(go => go.activeInHierarchy && (layerMask & 1 << go.layer) != 0)
                .SelectMany(go => go.components.OfType<Collider2D>())
                .Where(c => c.enabled && !c.destroyed);
        }

        internal static void Simulate(float step)
        {
            foreach (var body in Engine.objects.ToArray().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<Rigidbody2D>().ToArray()))
                if (!body.destroyed)
                    body.Simulate(step);
        }
    }
}
