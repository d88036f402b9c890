// Stand-in for the Unity engine: top-down 2D physics with boxes that ignore rotation and no gravity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates 2D physics with axis-aligned boxes and no gravity. Bodies move by velocity,
    /// overlaps are pushed apart, and contact messages are sent through the Host.
    /// </summary>
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.deltaTime;
        }

        public void AddRelativeForce(Vector2 relativeForce, ForceMode2D mode = ForceMode2D.Force)
        {
            AddForce(transform.rotation * relativeForce, mode);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal virtual Vector2 Size { get { return Vector2.zero; } }

        internal Vector2 Center
        {
            get { return transform.position + Vector3.Scale(transform.lossyScale, offset); }
        }

        internal Vector2 Half
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Vector2(Math.Abs(Size.x * scale.x), Math.Abs(Size.y * scale.y)) / 2f;
            }
        }

        // Its own body, or a parent's.
        internal Rigidbody2D Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    if (t.GetComponent<Rigidbody2D>() is Rigidbody2D body)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Vector2 Size { get { return size; } }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public float distance { get; internal set; }

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { value = intVal }; }

        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(Host.layerNames, layerName);
        }
    }

    public static class Physics2D
    {
        const float Touch = 1e-3f;
        internal static readonly HashSet<Tuple<Collider2D, Collider2D, bool>> contacts = new HashSet<Tuple<Collider2D, Collider2D, bool>>();

        static List<Collider2D> LiveColliders()
        {
            List<Collider2D> found = new List<Collider2D>();
            foreach (GameObject go in Host.objects)
            {
                if (go.activeInHierarchy)
                {
                    found.AddRange(go.components.FindAll(c => c is Collider2D col && col.enabled).ConvertAll(c => (Collider2D)c));
                }
            }
            return found;
        }

        // Moves bodies, pushes them out of solid colliders, then sends the contact messages.
        internal static void Step()
        {
            foreach (GameObject go in Host.objects.ToArray())
            {
                if (go.activeInHierarchy && go.GetComponent<Rigidbody2D>() is Rigidbody2D body)
                {
                    go.transform.position += (Vector3)(body.velocity * Time.deltaTime);
                }
            }

            List<Collider2D> colliders = LiveColliders();
            List<Rigidbody2D> bodies = colliders.ConvertAll(c => c.Body);
            for (int i = 0; i < colliders.Count; i++)
            {
                if (bodies[i] == null || colliders[i].isTrigger)
                {
                    continue;
                }
                for (int j = 0; j < colliders.Count; j++)
                {
                    if (!colliders[j].isTrigger && bodies[j] != bodies[i])
                    {
                        // Only the position moves, and the body keeps its velocity, where Unity's
                        // solver would also stop or bounce it.
                        bodies[i].transform.position += (Vector3)PushOut(colliders[i], colliders[j]);
                    }
                }
            }

            HashSet<Tuple<Collider2D, Collider2D, bool>> now = new HashSet<Tuple<Collider2D, Collider2D, bool>>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D bodyA = bodies[i], bodyB = bodies[j];
                    if ((bodyA == null && bodyB == null) || bodyA == bodyB || !a.Live || !b.Live || !Touching(a, b))
                    {
                        continue;
                    }
                    Tuple<Collider2D, Collider2D, bool> contact = Tuple.Create(a, b, a.isTrigger || b.isTrigger);
                    now.Add(contact);
                    bool started = !contacts.Contains(contact);
                    // No stay or exit message is sent for triggers, nor an exit message for
                    // collisions, where Unity sends OnTriggerStay2D, OnTriggerExit2D and
                    // OnCollisionExit2D.
                    if (contact.Item3)
                    {
                        if (started)
                        {
                            Host.SendMessage(a.gameObject, "OnTriggerEnter2D", b);
                            Host.SendMessage(b.gameObject, "OnTriggerEnter2D", a);
                        }
                    }
                    else
                    {
                        string message = started ? "OnCollisionEnter2D" : "OnCollisionStay2D";
                        Host.SendMessage(a.gameObject, message, new Collision2D { collider = b });
                        Host.SendMessage(b.gameObject, message, new Collision2D { collider = a });
                    }
                }
            }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static bool Touching(Collider2D a, Collider2D b)
        {
            Vector2 d = a.Center - b.Center, reach = a.Half + b.Half;
            return Math.Abs(d.x) <= reach.x + Touch && Math.Abs(d.y) <= reach.y + Touch;
        }

        // The shortest move that takes a out of b, or zero when they do not overlap.
        static Vector2 PushOut(Collider2D a, Collider2D b)
        {
            Vector2 d = a.Center - b.Center, reach = a.Half + b.Half;
            float px = reach.x - Math.Abs(d.x), py = reach.y - Math.Abs(d.y);
            if (px <= 0f || py <= 0f)
            {
                return Vector2.zero;
            }
            return px < py ? new Vector2(d.x < 0f ? -px : px, 0f) : new Vector2(0f, d.y < 0f ? -py : py);
        }

        // The first collider on the mask's layers that a circle moving from origin touches.
        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            Vector2 dir = direction.normalized;
            RaycastHit2D best = new RaycastHit2D { distance = float.MaxValue };
            foreach (Collider2D c in LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                // The circle is treated as a square with sides twice the radius, so near a box's
                // corners the cast hits sooner than Unity's true circle would.
                Vector2 o = origin - c.Center, h = c.Half + new Vector2(radius, radius);
                float enter = 0f, exit = distance;
                if (Slab(o.x, dir.x, h.x, ref enter, ref exit) && Slab(o.y, dir.y, h.y, ref enter, ref exit) && enter < best.distance)
                {
                    best = new RaycastHit2D { collider = c, distance = enter };
                }
            }
            return best.collider == null ? new RaycastHit2D() : best;
        }

        static bool Slab(float o, float d, float h, ref float enter, ref float exit)
        {
            if (Math.Abs(d) < 1e-6f)
            {
                return Math.Abs(o) <= h;
            }
            float t1 = (-h - o) / d, t2 = (h - o) / d;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }
    }
}
