// Stand-in for Unity's 2D physics, as far as the scripts use it: box and circle colliders tested
// for overlap each frame (world position + offset, axis-aligned, scale 1; touching is not
// overlapping), the trigger and collision Enter/Stay/Exit messages, and RaycastNonAlloc. Bodies are
// not moved: scripts move their objects themselves.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal Vector2 Center => (Vector2)transform.position + offset;

        // The Rigidbody2D on this object or a parent, as Unity attaches it.
        internal Rigidbody2D Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parentField)
                {
                    Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        // Distance along a unit direction to where the ray enters; 0 when the origin is inside.
        internal abstract bool Raycast(Vector2 origin, Vector2 direction, out float distance, out Vector2 normal);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override bool Raycast(Vector2 origin, Vector2 direction, out float distance, out Vector2 normal)
        {
            Vector2 min = Center - size / 2, max = Center + size / 2;
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            normal = -direction;
            distance = 0;
            float[] o = { origin.x, origin.y }, d = { direction.x, direction.y }, lo = { min.x, min.y }, hi = { max.x, max.y };
            for (int axis = 0; axis < 2; axis++)
            {
                if (MathF.Abs(d[axis]) < 1e-9f)
                {
                    if (o[axis] < lo[axis] || o[axis] > hi[axis])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (lo[axis] - o[axis]) / d[axis], t2 = (hi[axis] - o[axis]) / d[axis];
                if (Math.Min(t1, t2) > enter)
                {
                    enter = Math.Min(t1, t2);
                    normal = axis == 0 ? new Vector2(-Math.Sign(d[axis]), 0) : new Vector2(0, -Math.Sign(d[axis]));
                }
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            if (exit < enter || exit < 0)
            {
                return false;
            }
            if (enter <= 0)
            {
                normal = -direction;
            }
            distance = Math.Max(enter, 0);
            return true;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override bool Raycast(Vector2 origin, Vector2 direction, out float distance, out Vector2 normal)
        {
            Vector2 m = origin - Center;
            float b = m.x * direction.x + m.y * direction.y;
            float c = m.x * m.x + m.y * m.y - radius * radius;
            distance = 0;
            normal = -direction;
            if (c < 0)
            {
                return true;
            }
            float discriminant = b * b - c;
            if (b > 0 || discriminant < 0)
            {
                return false;
            }
            distance = -b - MathF.Sqrt(discriminant);
            normal = (origin + direction * distance - Center).normalized;
            return true;
        }
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public float gravityScale = 1;
        public Vector2 velocity;
    }

    // What OnCollisionEnter2D receives: the other collider and its object.
    public class Collision2D
    {
        internal Collision2D(Collider2D other) => collider = other;

        public Collider2D collider { get; }

        public GameObject gameObject => collider.gameObject;

        public Transform transform => collider.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public Vector2 normal;
        public float distance;

        public Transform transform => collider != null ? collider.transform : null;
    }

    public static class Physics2D
    {
        private sealed class Contact
        {
            public Collider2D a;
            public Collider2D b;
            public bool trigger;
        }

        private static Dictionary<(int, int), Contact> _contacts = new Dictionary<(int, int), Contact>();

        // Hits nearest first, including triggers and colliders that contain the origin (distance 0).
        public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance = float.PositiveInfinity)
        {
            Vector2 dir = direction.normalized;
            if (dir == Vector2.zero)
            {
                return 0;
            }
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Host.Live<Collider2D>())
            {
                if (c.Raycast(origin, dir, out float d, out Vector2 normal) && d <= distance)
                {
                    hits.Add(new RaycastHit2D { collider = c, distance = d, point = origin + dir * d, normal = normal });
                }
            }
            int count = Math.Min(hits.Count, results.Length);
            List<RaycastHit2D> sorted = hits.OrderBy(h => h.distance).ToList();
            for (int i = 0; i < count; i++)
            {
                results[i] = sorted[i];
            }
            return count;
        }

        internal static void Simulate()
        {
            List<Collider2D> colliders = Host.Live<Collider2D>();
            Rigidbody2D[] bodies = colliders.Select(c => c.Body).ToArray();
            Dictionary<(int, int), Contact> now = new Dictionary<(int, int), Contact>();
            for (int i = 0; i < colliders.Count; i++)
            {
                if (bodies[i] == null)
                {
                    continue;
                }
                for (int j = 0; j < colliders.Count; j++)
                {
                    bool pairSeen = bodies[j] != null && j <= i;
                    if (!pairSeen && !ReferenceEquals(bodies[i], bodies[j]) && Overlap(colliders[i], colliders[j]))
                    {
                        Collider2D a = colliders[Math.Min(i, j)], b = colliders[Math.Max(i, j)];
                        now[Key(a, b)] = new Contact { a = a, b = b, trigger = a.isTrigger || b.isTrigger };
                    }
                }
            }
            Dictionary<(int, int), Contact> before = _contacts;
            _contacts = now;
            foreach (KeyValuePair<(int, int), Contact> pair in now)
            {
                if (!before.TryGetValue(pair.Key, out Contact old))
                {
                    Dispatch(pair.Value, "Enter");
                }
                else if (old.trigger == pair.Value.trigger)
                {
                    Dispatch(pair.Value, "Stay");
                }
                else
                {
                    Dispatch(old, "Exit");
                    Dispatch(pair.Value, "Enter");
                }
            }
            foreach (KeyValuePair<(int, int), Contact> pair in before)
            {
                if (!now.ContainsKey(pair.Key))
                {
                    Dispatch(pair.Value, "Exit");
                }
            }
        }

        internal static void ResetContacts() => _contacts = new Dictionary<(int, int), Contact>();

        private static (int, int) Key(Collider2D a, Collider2D b) => a.id < b.id ? (a.id, b.id) : (b.id, a.id);

        private static bool Overlap(Collider2D p, Collider2D q)
        {
            if (p is CircleCollider2D && q is BoxCollider2D)
            {
                (p, q) = (q, p);
            }
            Vector2 d = q.Center - p.Center;
            switch (p, q)
            {
                case (CircleCollider2D c1, CircleCollider2D c2):
                    return d.x * d.x + d.y * d.y < (c1.radius + c2.radius) * (c1.radius + c2.radius);
                case (BoxCollider2D b1, BoxCollider2D b2):
                    return MathF.Abs(d.x) < (b1.size.x + b2.size.x) / 2 && MathF.Abs(d.y) < (b1.size.y + b2.size.y) / 2;
                case (BoxCollider2D box, CircleCollider2D circle):
                    float ex = Math.Max(MathF.Abs(d.x) - box.size.x / 2, 0), ey = Math.Max(MathF.Abs(d.y) - box.size.y / 2, 0);
                    return ex * ex + ey * ey < circle.radius * circle.radius;
                default:
                    return false;
            }
        }

        // The message goes to each collider's object and, when different, its rigidbody's object.
        private static void Dispatch(Contact contact, string phase)
        {
            Deliver(contact.a, contact.b, contact.trigger, phase);
            Deliver(contact.b, contact.a, contact.trigger, phase);
        }

        private static void Deliver(Collider2D self, Collider2D other, bool trigger, string phase)
        {
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
            object argument = trigger ? other : new Collision2D(other);
            GameObject first = self.gameObject;
            GameObject second = self.Body?.gameObject;
            foreach (GameObject go in new[] { first, ReferenceEquals(second, first) ? null : second })
            {
                if (go != null)
                {
                    foreach (Component c in go.components.ToArray())
                    {
                        if (c is MonoBehaviour && !c.destroyed)
                        {
                            Host.Send(c, message, argument);
                        }
                    }
                }
            }
        }
    }
}
