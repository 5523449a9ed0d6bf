// Stand-in for the Unity engine: a plain 2D physics of axis-aligned boxes with gravity, contacts and triggers.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Impulse = 1
    }

    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezeRotation = 4
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool simulated = true;
        public RigidbodyConstraints2D constraints;

        /// <summary>
        /// The mode is ignored and mass is not modeled: the force is added straight to velocity.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += this ? force : throw new System.NullReferenceException();
    }

    public class Collider2D : Component
    {
        public Vector2 size;
        public bool isTrigger;

        // How deep a box of that size at that point reaches into this one, along each axis; both above zero is an overlap.
        internal Vector2 Depth(Vector3 point, Vector2 otherSize) => new Vector2(
            (size.x + otherSize.x) / 2 - System.Math.Abs(transform.position.x - point.x),
            (size.y + otherSize.y) / 2 - System.Math.Abs(transform.position.y - point.y));
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders() => Object.FindObjectsOfType<Collider2D>().Where(c => c.GetComponent<Rigidbody2D>()?.simulated ?? true).ToList();

        // The latest collider under the point.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => new RaycastHit2D
        {
            collider = Colliders().LastOrDefault(c => c.Depth(new Vector3(origin.x, origin.y, 0), Vector2.zero) is var d && d.x > 0 && d.y > 0)
        };

        /// <summary>
        /// Boxes here never turn, and a contact only zeroes velocity along the shallower axis, with
        /// none of Unity's friction; OnCollisionExit2D is never sent.
        /// </summary>
        internal static void Step()
        {
            var all = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var body in all.Where(c => !c.isTrigger && c.GetComponent<Rigidbody2D>() != null))
            {
                var rb = body.GetComponent<Rigidbody2D>();
                var place = body.transform;
                rb.velocity += new Vector2(gravity.x * Engine.step, gravity.y * Engine.step);
                place.position += new Vector3(rb.velocity.x, rb.velocity.y, 0) * Engine.step;
                foreach (var other in all.Where(o => o != body))
                {
                    var depth = other.Depth(place.position, body.size);
                    if (depth.x <= 0 || depth.y <= 0)
                        continue;
                    bool fresh = !Touched(contacts, body, other) && !Touched(now, body, other);
                    now.Add((body, other));
                    if (other.isTrigger)
                    {
                        if (fresh)
                            other.gameObject.Send("OnTriggerEnter2D", body);
                        continue;
                    }
                    if (fresh)
                    {
                        body.gameObject.Send("OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
                        other.gameObject.Send("OnCollisionEnter2D", new Collision2D { gameObject = body.gameObject });
                    }
                    // Stopped against it, along the shallower axis.
                    if (depth.x < depth.y)
                    {
                        place.position.x += place.position.x >= other.transform.position.x ? depth.x : -depth.x;
                        rb.velocity.x = 0;
                    }
                    else
                    {
                        place.position.y += place.position.y >= other.transform.position.y ? depth.y : -depth.y;
                        rb.velocity.y = 0;
                    }
                }
            }
            foreach (var (left, trigger) in contacts.Except(now))
                if (trigger.isTrigger && trigger.gameObject.activeInHierarchy)
                    trigger.gameObject.Send("OnTriggerExit2D", left);
            contacts = now;
        }

        static bool Touched(HashSet<(Collider2D, Collider2D)> pairs, Collider2D a, Collider2D b) => pairs.Contains((a, b)) || pairs.Contains((b, a));
    }
}
