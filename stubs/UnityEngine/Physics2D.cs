// Stand-in for the Unity engine: a plain 2D physics of boxes, without rotation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float mass = 1;
        internal Vector2 force;

        /// <summary>
        /// Adds force / mass x deltaTime to the velocity at the next step.
        /// </summary>
        public void AddForce(Vector2 force)
        {
            this.force += force;
        }
    }

    public abstract class Collider2D : Component
    {
        public bool isTrigger;

        /// <summary>
        /// In world space.
        /// </summary>
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        public override Bounds bounds => new Bounds(transform.position + (Vector3)offset, size);
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    /// <summary>
    /// The other side of a contact, sent with OnCollisionEnter2D and OnCollisionExit2D.
    /// </summary>
    public class Collision2D
    {
        public readonly Collider2D collider;
        public readonly ContactPoint2D[] contacts;

        internal Collision2D(Collider2D other, Vector2 point)
        {
            collider = other;
            contacts = new[] { new ContactPoint2D { point = point } };
        }

        public GameObject gameObject => collider.gameObject;

        public Transform transform => collider.transform;
    }

    public static class Physics2D
    {
        private const float Gravity = -9.81f;

        /// <summary>
        /// How far apart two boxes may be and still touch, since a resolved contact leaves them edge to edge.
        /// </summary>
        private const float ContactSlop = 0.01f;

        private static HashSet<(Collider2D, Collider2D, bool)> contacts = new HashSet<(Collider2D, Collider2D, bool)>();

        /// <summary>
        /// The first active collider on a layer in the mask that the circle touches, else null.
        /// </summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (Collider2D collider in Colliders())
            {
                Bounds box = collider.bounds;
                float dx = point.x - Math.Clamp(point.x, box.min.x, box.max.x);
                float dy = point.y - Math.Clamp(point.y, box.min.y, box.max.y);
                if ((layerMask & (1 << collider.gameObject.layer)) != 0 && dx * dx + dy * dy <= radius * radius)
                    return collider;
            }
            return null;
        }

        private static List<Collider2D> Colliders()
        {
            return Engine.ActiveObjects().SelectMany(go => go.GetComponents<Collider2D>()).ToList();
        }

        /// <summary>
        /// Moves each body by gravity, forces and velocity, pushes it out of the solid colliders it
        /// overlaps, then sends the messages of the contacts that began or ended.
        /// </summary>
        internal static void Step()
        {
            List<Collider2D> colliders = Colliders();
            foreach (Rigidbody2D body in Engine.ActiveObjects().SelectMany(go => go.GetComponents<Rigidbody2D>()).ToList())
            {
                body.velocity += new Vector2(0, Gravity * body.gravityScale) * Time.deltaTime + body.force * (Time.deltaTime / body.mass);
                body.force = new Vector2(0, 0);
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
                foreach (Collider2D own in colliders.Where(c => c.gameObject == body.gameObject && !c.isTrigger))
                {
                    foreach (Collider2D other in colliders.Where(c => c.gameObject != body.gameObject && !c.isTrigger))
                        PushOut(body, own.bounds, other.bounds);
                }
            }

            HashSet<(Collider2D, Collider2D, bool)> touching = new HashSet<(Collider2D, Collider2D, bool)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    bool hasBody = a.GetComponent<Rigidbody2D>() is not null || b.GetComponent<Rigidbody2D>() is not null;
                    if (a.gameObject != b.gameObject && hasBody && Touching(a.bounds, b.bounds, out _, out _))
                        touching.Add((a, b, a.isTrigger || b.isTrigger));
                }
            }
            foreach ((Collider2D, Collider2D, bool) began in touching.Except(contacts).ToList())
                Notify(began, "Enter2D");
            foreach ((Collider2D, Collider2D, bool) ended in contacts.Except(touching).ToList())
                Notify(ended, "Exit2D");
            contacts = touching;
        }

        /// <summary>
        /// How far the boxes overlap on each axis (negative when apart); true when they touch.
        /// </summary>
        private static bool Touching(Bounds a, Bounds b, out float dx, out float dy)
        {
            dx = Math.Min(a.max.x, b.max.x) - Math.Max(a.min.x, b.min.x);
            dy = Math.Min(a.max.y, b.max.y) - Math.Max(a.min.y, b.min.y);
            return dx >= -ContactSlop && dy >= -ContactSlop;
        }

        /// <summary>
        /// Pushes the body out along the axis of least overlap and zeroes its velocity on that axis.
        /// </summary>
        private static void PushOut(Rigidbody2D body, Bounds own, Bounds other)
        {
            Touching(own, other, out float dx, out float dy);
            if (dx <= 0 || dy <= 0)
                return;
            if (dx < dy)
            {
                body.transform.position += new Vector3(own.center.x < other.center.x ? -dx : dx, 0);
                body.velocity.x = 0;
            }
            else
            {
                body.transform.position += new Vector3(0, own.center.y < other.center.y ? -dy : dy);
                body.velocity.y = 0;
            }
        }

        private static void Notify((Collider2D a, Collider2D b, bool trigger) contact, string phase)
        {
            Bounds a = contact.a.bounds, b = contact.b.bounds;
            Vector2 point = new Vector2(
                (Math.Max(a.min.x, b.min.x) + Math.Min(a.max.x, b.max.x)) / 2,
                (Math.Max(a.min.y, b.min.y) + Math.Min(a.max.y, b.max.y)) / 2);
            string message = (contact.trigger ? "OnTrigger" : "OnCollision") + phase;
            Engine.SendToObject(contact.a.gameObject, message, contact.trigger ? contact.b : new Collision2D(contact.b, point));
            Engine.SendToObject(contact.b.gameObject, message, contact.trigger ? contact.a : new Collision2D(contact.a, point));
        }
    }
}
