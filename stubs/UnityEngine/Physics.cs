// Plain stand-in for the Unity engine, not Unity: 2D physics with axis-aligned boxes around the transform position.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        /// <summary>
        /// Simulate never reads this, so bodies do not spin, while Unity rotates a body by its
        /// angular velocity each step.
        /// </summary>
        public float angularVelocity;
        public float gravityScale = 1;
        public float mass = 1;

        public Vector2 position { get { return transform.position; } }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            // Velocity changes at once, with Force scaled by Time.deltaTime; Unity instead holds
            // the force until the next physics step applies it.
            velocity += force / mass * (mode == ForceMode2D.Impulse ? 1 : Time.deltaTime);
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        // The box's half extents and its centre's offset from the transform position.
        internal abstract (Vector2 half, Vector2 offset) Shape();

        internal (Vector2 min, Vector2 max) Box(Vector2 at)
        {
            (Vector2 half, Vector2 offset) = Shape();
            return (at + offset - half, at + offset + half);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        /// <summary>
        /// Collides as a square box with half side radius, where Unity uses a true circle.
        /// </summary>
        internal override (Vector2, Vector2) Shape() { return (new Vector2(radius, radius), Vector2.zero); }
    }

    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(0.5f, 1);
        /// <summary>
        /// An axis-aligned box of size, where Unity gives the capsule rounded ends.
        /// </summary>
        internal override (Vector2, Vector2) Shape() { return (size / 2, Vector2.zero); }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };

        public int GetTotalPointCount() { return points.Length; }

        /// <summary>
        /// Only the bounding box of the points counts, unlike Unity, which collides with the
        /// polygon's own outline.
        /// </summary>
        internal override (Vector2, Vector2) Shape()
        {
            Vector2 min = new Vector2(points.Min(p => p.x), points.Min(p => p.y));
            Vector2 max = new Vector2(points.Max(p => p.x), points.Max(p => p.y));
            return ((max - min) / 2, (max + min) / 2);
        }
    }

    /// <summary>
    /// Carries only the other collider, without the contact points and relative velocity that
    /// Unity's Collision2D holds.
    /// </summary>
    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform { get { return collider ? collider.transform : null; } }
        public float distance { get; internal set; }
        public Vector2 point { get; internal set; }

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider; }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

        public static int NameToLayer(string layerName)
        {
            return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(Settings.layers.Value, layerName);
        }

        public static int GetMask(params string[] layerNames)
        {
            return layerNames.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (mask, l) => mask | 1 << l);
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        public const int DefaultRaycastLayers = ~(1 << 2);
        internal static readonly Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();

        static List<Collider2D> Colliders()
        {
            return Host.Live().SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
        }

        static bool Overlap((Vector2 min, Vector2 max) a, (Vector2 min, Vector2 max) b)
        {
            return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;
        }

        // How deep two boxes overlap along one axis (0: x, 1: y).
        static float Depth((Vector2 min, Vector2 max) a, (Vector2 min, Vector2 max) b, int axis)
        {
            return axis == 0 ? Math.Min(a.max.x, b.max.x) - Math.Max(a.min.x, b.min.x) : Math.Min(a.max.y, b.max.y) - Math.Max(a.min.y, b.min.y);
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            Vector2 dir = direction.magnitude > 0 ? direction / direction.magnitude : direction;
            RaycastHit2D nearest = new RaycastHit2D { distance = float.PositiveInfinity };
            foreach (Collider2D c in Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                var box = c.Box(c.transform.position);
                float enter = 0, exit = float.PositiveInfinity;
                for (int axis = 0; axis < 2; axis++)
                {
                    float o = axis == 0 ? origin.x : origin.y, d = axis == 0 ? dir.x : dir.y;
                    float min = axis == 0 ? box.min.x : box.min.y, max = axis == 0 ? box.max.x : box.max.y;
                    if (d == 0)
                    {
                        if (o < min || o > max) exit = -1;
                        continue;
                    }
                    float t1 = (min - o) / d, t2 = (max - o) / d;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter <= exit && enter <= distance && enter < nearest.distance)
                    nearest = new RaycastHit2D { collider = c, distance = enter, point = origin + dir * enter };
            }
            return nearest;
        }

        // One physics step: bodies fall and move, blocked by solid colliders; then overlap events.
        internal static void Simulate()
        {
            float dt = Time.deltaTime;
            List<Collider2D> colliders = Colliders();
            foreach (Rigidbody2D body in Host.Live().Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b is object && dt > 0))
            {
                body.velocity += gravity * body.gravityScale * dt;
                Collider2D own = body.GetComponent<Collider2D>();
                for (int axis = 0; axis < 2; axis++)
                {
                    Vector3 from = body.transform.position, to = from;
                    if (axis == 0) to.x += body.velocity.x * dt; else to.y += body.velocity.y * dt;
                    if (own && own.enabled && !own.isTrigger && colliders.Any(other => Blocks(other, own, from, to, axis)))
                    {
                        // A blocked axis just stops the body without pushing it out of an overlap;
                        // Unity's solver separates overlapping bodies with impulses.
                        if (axis == 0) body.velocity.x = 0; else body.velocity.y = 0;
                    }
                    else body.transform.position = to;
                }
            }

            var now = new Dictionary<(Collider2D, Collider2D), bool>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null)) continue;
                    if (!Overlap(a.Box(a.transform.position), b.Box(b.transform.position))) continue;
                    var pair = a.id < b.id ? (a, b) : (b, a);
                    now[pair] = contacts.TryGetValue(pair, out bool trigger) ? trigger : a.isTrigger || b.isTrigger;
                }
            var entered = now.Keys.Where(p => !contacts.ContainsKey(p)).ToList();
            var exited = contacts.Where(p => !now.ContainsKey(p.Key) && p.Value).Select(p => p.Key).ToList();
            contacts.Clear();
            foreach (var pair in now) contacts[pair.Key] = pair.Value;
            // Only enter messages and trigger exits are sent: no stay messages and no
            // OnCollisionExit2D, which Unity sends as well.
            foreach (var pair in entered) Notify(pair, now[pair] ? "OnTriggerEnter2D" : "OnCollisionEnter2D");
            foreach (var pair in exited) Notify(pair, "OnTriggerExit2D");
        }

        // A solid collider stops a move that makes it overlap the body's box anew, or deeper along the axis moved.
        static bool Blocks(Collider2D other, Collider2D own, Vector2 from, Vector2 to, int axis)
        {
            if (other.isTrigger || other.gameObject == own.gameObject) return false;
            var box = other.Box(other.transform.position);
            var before = own.Box(from);
            var after = own.Box(to);
            if (!Overlap(after, box)) return false;
            return !Overlap(before, box) || Depth(after, box, axis) > Depth(before, box, axis);
        }

        static void Notify((Collider2D a, Collider2D b) pair, string message)
        {
            Send(pair.a, pair.b, message);
            Send(pair.b, pair.a, message);
        }

        static void Send(Collider2D to, Collider2D other, string message)
        {
            object argument = message == "OnCollisionEnter2D" ? new Collision2D { collider = other } : (object)other;
            foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (b && other) Host.Send(b, message, argument);
        }
    }
}
