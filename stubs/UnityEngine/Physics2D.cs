// Stand-in for the engine's 2D physics: plain axis-aligned boxes, gravity on bodies, push-out of
// solid overlaps, and the collision and trigger messages that the scripts handle.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    // A box of size x localScale, centred on the object's position.
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;

        /// <summary>
        /// Ignores eulerAngles: here a rotated object keeps an axis-aligned box, whereas Unity's
        /// colliders turn with the transform.
        /// </summary>
        internal Vector2 Half
        {
            get { var s = transform.localScale; return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2); }
        }
    }

    /// <summary>
    /// Here this is an axis-aligned box with a size, like every collider; Unity's PolygonCollider2D
    /// has an outline of points and no size.
    /// </summary>
    public class PolygonCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collider2D collider;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>
        /// Gravity is fixed and points down; Unity's Physics2D.gravity is a settable vector with
        /// this default.
        /// </summary>
        const float Gravity = -9.81f, Touching = 0.001f;
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> triggers = new HashSet<(Collider2D, Collider2D)>();

        internal static void Step(float dt)
        {
            foreach (var body in Engine.Live<Rigidbody2D>())
            {
                body.velocity.y += Gravity * body.gravityScale * dt;
                body.transform.position += new Vector3(body.velocity.x * dt, body.velocity.y * dt, 0);
            }
            var colliders = Engine.Live<Collider2D>().Where(c => c.enabled).ToList();
            var nowContacts = new HashSet<(Collider2D, Collider2D)>();
            var nowTriggers = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (ReferenceEquals(a.gameObject, b.gameObject)) continue;
                    Vector2 overlap = Overlap(a, b);
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (overlap.x <= 0 || overlap.y <= 0) continue;
                        nowTriggers.Add((a, b));
                        if (triggers.Contains((a, b))) continue;
                        // Only the enter message is sent; unlike Unity, no OnTriggerStay2D or
                        // OnTriggerExit2D follows.
                        Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
                        Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
                        continue;
                    }
                    var mover = a.GetComponent<Rigidbody2D>() != null ? a : b.GetComponent<Rigidbody2D>() != null ? b : null;
                    if (mover == null || overlap.x < -Touching || overlap.y < -Touching) continue;
                    if (overlap.x > 0 && overlap.y > 0) PushOut(mover, mover == a ? b : a, overlap);
                    nowContacts.Add((a, b));
                    string message = contacts.Contains((a, b)) ? "OnCollisionStay2D" : "OnCollisionEnter2D";
                    Engine.Send(a.gameObject, message, new Collision2D { collider = b });
                    Engine.Send(b.gameObject, message, new Collision2D { collider = a });
                }
            foreach (var (a, b) in contacts.Except(nowContacts))
            {
                Engine.Send(a.gameObject, "OnCollisionExit2D", new Collision2D { collider = b });
                Engine.Send(b.gameObject, "OnCollisionExit2D", new Collision2D { collider = a });
            }
            contacts = nowContacts;
            triggers = nowTriggers;
        }

        // How far the two boxes overlap on each axis; negative is the gap between them.
        static Vector2 Overlap(Collider2D a, Collider2D b)
        {
            Vector3 p = a.transform.position, q = b.transform.position;
            Vector2 ha = a.Half, hb = b.Half;
            return new Vector2(ha.x + hb.x - Math.Abs(p.x - q.x), ha.y + hb.y - Math.Abs(p.y - q.y));
        }

        // Out along the shallower axis, that axis of the velocity zeroed.
        static void PushOut(Collider2D mover, Collider2D other, Vector2 overlap)
        {
            var body = mover.GetComponent<Rigidbody2D>();
            Vector3 p = mover.transform.position, q = other.transform.position;
            if (overlap.x < overlap.y)
            {
                p.x += p.x < q.x ? -overlap.x : overlap.x;
                body.velocity.x = 0;
            }
            else
            {
                p.y += p.y < q.y ? -overlap.y : overlap.y;
                body.velocity.y = 0;
            }
            mover.transform.position = p;
        }

        // The nearest enabled collider along the ray, one that holds the origin first.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            var hit = new RaycastHit2D();
            float nearest = distance;
            foreach (var c in Engine.Live<Collider2D>())
            {
                if (!c.enabled) continue;
                Vector3 p = c.transform.position;
                Vector2 h = c.Half;
                float enter = 0, exit = distance;
                if (Slab(origin.x, direction.x, p.x - h.x, p.x + h.x, ref enter, ref exit)
                    && Slab(origin.y, direction.y, p.y - h.y, p.y + h.y, ref enter, ref exit)
                    && (hit.collider == null || enter < nearest))
                {
                    hit.collider = c;
                    nearest = enter;
                }
            }
            return hit;
        }

        static bool Slab(float origin, float direction, float min, float max, ref float enter, ref float exit)
        {
            if (direction == 0) return origin >= min && origin <= max;
            float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }
    }
}
