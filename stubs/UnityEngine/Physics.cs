// Stand-in for the Unity engine's 2D physics API (not the engine): no simulation; contacts come from the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float mass = 1;
        public RigidbodyConstraints2D constraints;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            // Velocity changes at once here; Unity applies added force during the next physics
            // step.
            velocity += force * (1 / mass) * (mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime);
        }
    }

    // A box centred on its object.
    public class Collider2D : Behaviour
    {
        /// <summary>
        /// Unlike Unity's abstract Collider2D, every collider here is an axis-aligned box whose
        /// size ignores the transform's scale and rotation.
        /// </summary>
        public Vector2 size = Vector2.one;
    }

    // What one side of a contact is told of the other side.
    public class Collision2D
    {
        public Collision2D(Collider2D other)
        {
            collider = other;
        }

        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Rigidbody2D rigidbody => collider.GetComponentInParent<Rigidbody2D>();
    }

    /// <summary>
    /// Only collider and distance are kept, where Unity's hit also gives point, normal and
    /// fraction.
    /// </summary>
    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = ~0)
        {
            Vector2 d = end - start;
            return Hits(start, d, d.magnitude, layerMask).FirstOrDefault();
        }

        // Nearest first.
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = ~0)
        {
            return Hits(origin, direction, distance, layerMask).ToArray();
        }

        // Where the segment from, along dir for length, meets each enabled collider's box on the mask.
        static IEnumerable<RaycastHit2D> Hits(Vector2 from, Vector2 dir, float length, int layerMask)
        {
            float m = dir.magnitude;
            Vector2 u = m == 0 ? Vector2.zero : dir * (1 / m);
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (GameObject g in EngineLoop.ActiveObjects().Where(g => (layerMask & (1 << g.layer)) != 0))
            {
                foreach (Collider2D c in g.GetComponents<Collider2D>().Where(c => c.enabled))
                {
                    Vector2 p = g.transform.position;
                    float near = 0, far = length;
                    if (Slab(from.x, u.x, p.x, c.size.x / 2, ref near, ref far) && Slab(from.y, u.y, p.y, c.size.y / 2, ref near, ref far))
                    {
                        hits.Add(new RaycastHit2D { collider = c, distance = near });
                    }
                }
            }
            return hits.OrderBy(h => h.distance);
        }

        static bool Slab(float from, float u, float centre, float half, ref float near, ref float far)
        {
            if (u == 0)
            {
                return Math.Abs(from - centre) <= half;
            }
            float a = (centre - half - from) / u, b = (centre + half - from) / u;
            near = Math.Max(near, Math.Min(a, b));
            far = Math.Min(far, Math.Max(a, b));
            return near <= far;
        }
    }
}
