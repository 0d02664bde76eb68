// Stand-in for Unity's 2D physics, boxes only: BoxCollider2D, Physics2D.Raycast against the active
// boxes, and the contact callbacks (OnCollisionEnter2D/Exit2D) for boxes that start or stop touching.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        internal virtual Rect Box { get { Vector3 p = transform.position; return new Rect(p.x, p.y, 0, 0); } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        /// <summary>
        /// Unlike Unity's BoxCollider2D, this box ignores offset and rotation: it is size times
        /// localScale, centred on the position.
        /// </summary>
        internal override Rect Box
        {
            get
            {
                Vector3 p = transform.position, s = transform.localScale;
                float w = size.x * s.x, h = size.y * s.y;
                return new Rect(p.x - w / 2, p.y - h / 2, w, h);
            }
        }
    }

    /// <summary>
    /// Empty here, so contact methods get no collider, contacts or velocity, unlike Unity's
    /// Collision2D.
    /// </summary>
    public class Collision2D { }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Active()
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (Collider2D c in Engine.Find<Collider2D>()) if (c.enabled) list.Add(c);
            return list;
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Collider2D best = null;
            float bestT = float.MaxValue;
            foreach (Collider2D c in Active())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Rect r = c.Box;
                float t0 = 0, t1 = distance;
                if (!Slab(origin.x, direction.x, r.xMin, r.xMax, ref t0, ref t1) || !Slab(origin.y, direction.y, r.yMin, r.yMax, ref t0, ref t1)) continue;
                if (t0 < bestT) { bestT = t0; best = c; }
            }
            return new RaycastHit2D { collider = best };
        }

        static bool Slab(float o, float d, float min, float max, ref float t0, ref float t1)
        {
            if (d == 0) return o >= min && o <= max;
            float a = (min - o) / d, b = (max - o) / d;
            if (a > b) { float x = a; a = b; b = x; }
            if (a > t0) t0 = a;
            if (b < t1) t1 = b;
            return t0 <= t1;
        }

        static bool Overlap(Rect a, Rect b)
        {
            return a.xMin <= b.xMax && b.xMin <= a.xMax && a.yMin <= b.yMax && b.yMin <= a.yMax;
        }

        /// <summary>Each frame: boxes that start or stop touching call their scripts' contact methods.</summary>
        internal static void Step()
        {
            // Unlike Unity, contacts need no Rigidbody2D and no OnCollisionStay2D is ever sent;
            // any two enabled boxes on different objects whose edges touch count.
            List<Collider2D> all = Active();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if (all[i].gameObject != all[j].gameObject && Overlap(all[i].Box, all[j].Box)) now.Add((all[i], all[j]));
            foreach (var pair in now)
                if (!touching.Contains(pair)) Contact(pair, "OnCollisionEnter2D");
            foreach (var pair in touching)
                if (!now.Contains(pair) && pair.Item1 != null && pair.Item2 != null) Contact(pair, "OnCollisionExit2D");
            touching = now;
        }

        static void Contact((Collider2D, Collider2D) pair, string method)
        {
            foreach (Component c in pair.Item1.gameObject.components.ToArray())
                if (c is MonoBehaviour mb) Engine.CallMagic(mb, method, new Collision2D());
            foreach (Component c in pair.Item2.gameObject.components.ToArray())
                if (c is MonoBehaviour mb) Engine.CallMagic(mb, method, new Collision2D());
        }
    }
}
