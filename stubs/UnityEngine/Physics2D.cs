// Stand-in for the Unity engine's 2D physics (Rigidbody2D, Collider2D, BoxCollider2D, Collision2D,
// RaycastHit2D, Physics2D, Physics): gravity, forces, boxes that stop a falling body and
// OnCollisionEnter2D when a body meets a collider; a raycast at a point.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f, gravityScale = 1f, angularVelocity;
        public bool isKinematic;
        public RigidbodyType2D bodyType;
        internal readonly HashSet<Collider2D> touching = new HashSet<Collider2D>();
        public Rigidbody2D() { Physics2D.bodies.Add(this); }
        /// <summary>A force over one fixed step.</summary>
        public void AddForce(Vector2 force) { velocity += force / mass * Time.fixedDeltaTime; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal virtual Vector2 HalfSize { get { return Vector2.zero; } }
        internal bool Contains(Vector2 p, out float top)
        {
            Vector3 s = transform.lossyScale;
            Vector2 c = (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y);
            Vector2 h = new Vector2(HalfSize.x * Mathf.Abs(s.x), HalfSize.y * Mathf.Abs(s.y));
            top = c.y + h.y;
            return p.x >= c.x - h.x && p.x <= c.x + h.x && p.y >= c.y - h.y && p.y <= c.y + h.y;
        }
        internal bool Live { get { return enabled && gameObject.activeInHierarchy && !gameObject.IsAsset; } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 HalfSize { get { return size / 2f; } }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
        public Collider2D collider { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform { get { return collider.transform; } }
        public Vector2 point { get; internal set; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        internal static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();

        static IEnumerable<Collider2D> Colliders()
        {
            return Engine.objects.SelectMany(g => g.components).OfType<Collider2D>().Where(c => c.Live).ToList();
        }

        /// <summary>Moves each dynamic body; a body whose centre enters another collider stops on its top.</summary>
        internal static void Simulate(float dt)
        {
            bodies.RemoveAll(b => b.destroyed);
            var colliders = Colliders();
            foreach (var b in bodies.ToList())
            {
                if (!b.gameObject.activeInHierarchy || b.gameObject.IsAsset || b.isKinematic || b.bodyType != RigidbodyType2D.Dynamic)
                {
                    b.touching.Clear();
                    if (!b.gameObject.activeInHierarchy) b.velocity = Vector2.zero;
                    continue;
                }
                b.velocity += gravity * b.gravityScale * dt;
                b.transform.position += (Vector3)(b.velocity * dt);
                Collider2D own = b.GetComponent<Collider2D>();
                var now = new HashSet<Collider2D>();
                foreach (var c in colliders)
                {
                    // Triggers are skipped here and get no OnTriggerEnter2D, unlike Unity, which
                    // sends it.
                    if (c.gameObject == b.gameObject || c.isTrigger || (own != null && own.isTrigger)) continue;
                    // Only the body's position, a single point, is tested against each collider's
                    // axis-aligned box, so rotation and the body's own collider size are ignored,
                    // unlike Unity, which collides the full shapes.
                    if (!c.Contains(b.transform.position, out float top)) continue;
                    now.Add(c);
                    if (b.velocity.y < 0)
                    {
                        Vector3 p = b.transform.position;
                        b.transform.position = new Vector3(p.x, top, p.z);
                        b.velocity = new Vector2(b.velocity.x * 0.5f, 0);
                    }
                    if (!b.touching.Contains(c))
                    {
                        // The body is sent the message even when it has no collider of its own,
                        // unlike Unity, where a collision needs colliders on both objects.
                        Message(b.gameObject, c.gameObject, c);
                        if (own != null) Message(c.gameObject, b.gameObject, own);
                    }
                }
                b.touching.Clear();
                b.touching.UnionWith(now);
            }
        }
        static void Message(GameObject to, GameObject other, Collider2D otherCollider)
        {
            var coll = new Collision2D { gameObject = other, collider = otherCollider };
            foreach (var mb in to.components.OfType<MonoBehaviour>().Where(m => m.live).ToList()) Engine.Call(mb, "OnCollisionEnter2D", coll);
        }

        /// <summary>
        /// The direction is ignored, so only colliders that contain the origin are hit, unlike
        /// Unity, which casts a ray along the direction.
        /// </summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
        {
            return Colliders().Where(c => c.Contains(origin, out _))
                .Select(c => new RaycastHit2D { collider = c, point = origin }).ToArray();
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }
}
