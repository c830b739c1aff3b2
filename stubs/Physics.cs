// Stand-in for Unity's physics (UnityEngine): plain bodies that move by their velocity (gravity down to
// the ground at y 0, drag), and colliders taken as spheres as big as their bounds, for contacts,
// OverlapSphere and Raycast. No real solver: bodies pass through each other.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f, drag;
        public bool isKinematic, useGravity = true;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
            velocity += force / mass * (mode == ForceMode.Force ? Time.fixedDeltaTime : 1f);

        /// <summary>Pushes away from the explosion, falling off to nothing at its radius; the centre is
        /// taken upwardsModifier lower, so the push also lifts.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f)
        {
            Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
            float distance = Vector3.Distance(transform.position, explosionPosition);
            if (distance > explosionRadius) return;
            Vector3 dir = (transform.position - from).normalized;
            AddForce(dir * explosionForce * (1f - distance / explosionRadius));
        }

        public bool IsSleeping() => velocity.sqrMagnitude < 0.005f;
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }
        internal virtual Vector3 center3 => Vector3.zero;
        internal virtual float radius => 0.5f;
        internal Vector3 worldCenter => transform.position + transform.rotation * center3;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one, center;
        internal override Vector3 center3 => center;
        /// <summary>
        /// The sphere uses size as given, without the transform's scale, where Unity's box bounds
        /// grow with the object's scale.
        /// </summary>
        internal override float radius => Math.Max(size.x, Math.Max(size.y, size.z)) / 2f;
    }

    public class Collision
    {
        public Collider collider;
        public Rigidbody rigidbody => collider.attachedRigidbody;
        public GameObject gameObject => rigidbody != null ? rigidbody.gameObject : collider.gameObject;
        public Transform transform => gameObject.transform;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform => collider.attachedRigidbody != null ? collider.attachedRigidbody.transform : collider.transform;
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> All() => Engine.Live().SelectMany(g => g.components.OfType<Collider>()).ToList();

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = ~4, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            All().Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && !(c.isTrigger && queryTriggerInteraction == QueryTriggerInteraction.Ignore)
                && Vector3.Distance(c.worldCenter, position) < radius + c.radius).ToArray();

        /// <summary>The nearest collider the ray enters; one the ray starts inside is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            float best = maxDistance;
            foreach (Collider c in All())
            {
                Vector3 toCenter = c.worldCenter - origin;
                float along = Vector3.Dot(toCenter, dir), r = c.radius;
                float side = toCenter.sqrMagnitude - along * along;
                if (toCenter.sqrMagnitude <= r * r || along < 0f || side > r * r) continue;
                float enter = along - (float)Math.Sqrt(r * r - side);
                if (enter > best) continue;
                best = enter;
                hitInfo = new RaycastHit { collider = c };
            }
            return hitInfo.collider != null;
        }

        /// <summary>One physics step: bodies move, then first contacts send their messages.</summary>
        internal static void Step(float dt)
        {
            foreach (Rigidbody rb in Engine.Live().SelectMany(g => g.components.OfType<Rigidbody>()).Where(r => !r.isKinematic).ToList())
            {
                Vector3 p = rb.transform.position;
                if (rb.useGravity && p.y > 0f) rb.velocity += Vector3.down * 9.81f * dt;
                rb.velocity *= Mathf.Clamp01(1f - rb.drag * dt);
                p += rb.velocity * dt;
                if (rb.useGravity && p.y < 0f)
                {
                    p.y = 0f;
                    if (rb.velocity.y < 0f) rb.velocity.y = 0f;
                }
                rb.transform.position = p;
            }
            List<Collider> all = All();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody ra = a.attachedRigidbody, rbB = b.attachedRigidbody;
                    if ((ra is null && rbB is null) || ra == rbB) continue;
                    if (Vector3.Distance(a.worldCenter, b.worldCenter) < a.radius + b.radius) now.Add((a, b));
                }
            foreach (var (a, b) in now.Where(p => !touching.Contains(p)).ToList())
            {
                if (a.isTrigger || b.isTrigger) { Tell(a, "OnTriggerEnter", b); Tell(b, "OnTriggerEnter", a); }
                else { Tell(a, "OnCollisionEnter", new Collision { collider = b }); Tell(b, "OnCollisionEnter", new Collision { collider = a }); }
            }
            var live = new HashSet<Collider>(all);
            // Only trigger pairs get an exit message here: non-trigger contacts that end send
            // nothing, unlike Unity's OnCollisionExit, and no Stay messages are sent for either
            // kind.
            foreach (var (a, b) in touching.Where(p => !now.Contains(p) && live.Contains(p.Item1) && live.Contains(p.Item2) && (p.Item1.isTrigger || p.Item2.isTrigger)).ToList())
            {
                Tell(a, "OnTriggerExit", b);
                Tell(b, "OnTriggerExit", a);
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        /// <summary>Contact messages go to the collider's object and its body's, enabled or not, as in Unity.</summary>
        static void Tell(Collider c, string message, object arg)
        {
            if (!c.gameObject.activeInHierarchy) return;
            Rigidbody rb = c.attachedRigidbody;
            var targets = new List<GameObject> { c.gameObject };
            if (rb != null && rb.gameObject != c.gameObject) targets.Add(rb.gameObject);
            foreach (GameObject go in targets)
                foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
                    if (b.awoken && !b.destroyed) Engine.Send(b, message, arg);
        }
    }
}
