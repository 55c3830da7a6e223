// Stand-in for Unity, written from this project's calls: 2D bodies, circle triggers and casts.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public float drag;

        public void AddForce(Vector2 force) => velocity += force / mass * Time.deltaTime;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal virtual float Radius => 0f;

        internal Rigidbody2D attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var rb = t.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        internal bool Live => enabled && gameObject.activeInHierarchy;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float Radius => radius;
    }

    public struct RaycastHit2D
    {
        public Transform transform;
    }

    public static class Physics2D
    {
        internal static List<(Collider2D a, Collider2D b)> contacts = new List<(Collider2D, Collider2D)>();

        static IEnumerable<T> Live<T>() where T : Component =>
            Engine.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToList();

        static bool Touch(Collider2D a, Vector3 centre, float radius) =>
            Vector3.Distance(a.transform.position, centre) <= a.Radius + radius;

        // With distance 0: the colliders on the mask's layers that overlap the circle.
        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask) =>
            Live<Collider2D>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && Touch(c, origin, radius))
                .Select(c => new RaycastHit2D { transform = (c.attachedRigidbody ?? (Component)c).transform }).ToArray();

        // Bodies move by velocity and slow by drag; then triggers enter and exit.
        internal static void Step()
        {
            float dt = Time.deltaTime;
            foreach (var rb in Live<Rigidbody2D>())
            {
                // No gravity acts in this stub, unlike Unity, where a Rigidbody2D falls by default
                // with a gravity scale of 1.
                rb.transform.position += (Vector3)(rb.velocity * dt);
                rb.velocity *= 1f / (1f + rb.drag * dt);
            }
            var colliders = Live<Collider2D>().Where(c => c.enabled).ToList();
            var now = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    var ra = a.attachedRigidbody;
                    var rb = b.attachedRigidbody;
                    // Only pairs that include a trigger are kept, so two solid colliders neither
                    // block each other nor send collision messages in this stub, unlike Unity.
                    if ((a.isTrigger || b.isTrigger) && (ra != null || rb != null) && ra != rb && Touch(a, b.transform.position, b.Radius))
                        now.Add((a, b));
                }
            var before = contacts;
            contacts = now;
            foreach (var pair in now.Except(before).ToList()) Notify(pair, "OnTriggerEnter2D");
            foreach (var pair in before.Except(now).ToList()) Notify(pair, "OnTriggerExit2D");
        }

        // Each side's object, and its Rigidbody2D's object, hears of the other collider.
        static void Notify((Collider2D a, Collider2D b) pair, string message)
        {
            if (!pair.a.Live || !pair.b.Live) return;
            Tell(pair.a, pair.b, message);
            Tell(pair.b, pair.a, message);
        }

        static void Tell(Collider2D self, Collider2D other, string message)
        {
            var targets = new List<GameObject> { self.gameObject };
            var rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) targets.Add(rb.gameObject);
            foreach (var go in targets)
                foreach (var c in go.components.OfType<MonoBehaviour>().ToList())
                    if (go.activeInHierarchy && other.Live) Engine.Send(c, message, other);
        }
    }
}
