// Stand-in for the engine's 2D physics (Rigidbody2D, CircleCollider2D, BoxCollider2D,
// Collision2D): bodies move by their velocity without gravity; a moving circle that touches a box
// or another circle bounces off it, and both objects get OnCollisionEnter2D once per new touch.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        /// <summary>
        /// Only a velocity: no gravity, mass or drag, while a Unity body falls under gravity by
        /// default.
        /// </summary>
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    /// <summary>A box of its size around the object; a rotation of 90° swaps width and height.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        private readonly ContactPoint2D contact;

        public Collision2D(GameObject other, Vector2 point)
        {
            gameObject = other;
            contact = new ContactPoint2D { point = point };
        }

        /// <summary>The other object of the touch.</summary>
        public GameObject gameObject { get; private set; }

        /// <summary>
        /// The index is ignored and the one contact returned each time.
        /// </summary>
        public ContactPoint2D GetContact(int index) { return contact; }
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Clear()
        {
            touching = new HashSet<(Collider2D, Collider2D)>();
        }

        internal static void Simulate(float dt)
        {
            var active = Engine.ActiveObjects();
            foreach (var body in active.Select(go => go.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                body.transform.position += (Vector3)(body.velocity * dt);
            }
            var colliders = active.SelectMany(go => go.components.OfType<Collider2D>()).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var touches = new List<(Collider2D, Collider2D, Vector2)>();
            foreach (var circle in colliders.OfType<CircleCollider2D>())
            {
                var body = circle.GetComponent<Rigidbody2D>();
                if (body == null || body.velocity == Vector2.zero)
                {
                    continue;
                }
                foreach (var other in colliders)
                {
                    if (other.gameObject == circle.gameObject || now.Contains((other, circle))
                        || !Touches(circle, other, out var normal, out var depth, out var point))
                    {
                        continue;
                    }
                    now.Add((circle, other));
                    // Every touch reflects the velocity in full here; in Unity a bounce depends on
                    // the physics material, and the default one does not bounce.
                    Bounce(body, normal);
                    circle.transform.position += (Vector3)(normal * (depth + 0.0001f));
                    var otherBody = other.GetComponent<Rigidbody2D>();
                    if (other is CircleCollider2D && otherBody != null)
                    {
                        Bounce(otherBody, -normal);
                    }
                    if (!touching.Contains((circle, other)) && !touching.Contains((other, circle)))
                    {
                        touches.Add((circle, other, point));
                    }
                }
            }
            touching = now;
            foreach (var (a, b, point) in touches)
            {
                foreach (var c in a.gameObject.components.ToList())
                {
                    Engine.Send(c, "OnCollisionEnter2D", new Collision2D(b.gameObject, point));
                }
                foreach (var c in b.gameObject.components.ToList())
                {
                    Engine.Send(c, "OnCollisionEnter2D", new Collision2D(a.gameObject, point));
                }
            }
        }

        /// <summary>Reflects a velocity that heads into the surface about its normal.</summary>
        static void Bounce(Rigidbody2D body, Vector2 normal)
        {
            float into = Vector2.Dot(body.velocity, normal);
            if (into < 0)
            {
                body.velocity -= normal * (2 * into);
            }
        }

        /// <summary>The normal points from the other collider towards the circle's centre.</summary>
        static bool Touches(CircleCollider2D circle, Collider2D other, out Vector2 normal, out float depth, out Vector2 point)
        {
            Vector2 c = circle.transform.position;
            Vector2 o = other.transform.position;
            normal = Vector2.zero;
            depth = 0;
            point = c;
            if (other is CircleCollider2D otherCircle)
            {
                var d = c - o;
                float dist = d.magnitude;
                depth = circle.radius + otherCircle.radius - dist;
                normal = dist > 0 ? d / dist : Vector2.up;
                point = c - normal * circle.radius;
                return depth > 0;
            }
            var box = (BoxCollider2D)other;
            var half = box.size / 2;
            // Only quarter turns are told apart: 30° counts as 0° and 60° as 90°, while Unity
            // turns the box by its exact angle.
            float angle = ((box.transform.rotation.eulerAngles.z % 180) + 180) % 180;
            if (Mathf.Abs(angle - 90) < 45)
            {
                half = new Vector2(half.y, half.x);
            }
            var closest = new Vector2(Mathf.Clamp(c.x, o.x - half.x, o.x + half.x), Mathf.Clamp(c.y, o.y - half.y, o.y + half.y));
            var away = c - closest;
            float distance = away.magnitude;
            if (distance > 0)
            {
                depth = circle.radius - distance;
                normal = away / distance;
                point = closest;
                return depth > 0;
            }
            // The centre is inside the box: out through the nearest side.
            var rel = c - o;
            float px = half.x - Mathf.Abs(rel.x);
            float py = half.y - Mathf.Abs(rel.y);
            normal = px < py ? new Vector2(rel.x < 0 ? -1 : 1, 0) : new Vector2(0, rel.y < 0 ? -1 : 1);
            depth = (px < py ? px : py) + circle.radius;
            point = c;
            return true;
        }
    }
}
