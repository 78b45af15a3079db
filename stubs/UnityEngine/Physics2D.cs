// Stand-in for Unity's engine: Physics2D. There is no physics engine: the queries are answered
// against the active, enabled BoxCollider2D boxes of the scene (a box is its size about the object's
// position plus its offset; rotation and scale are not applied), in the order the objects were made.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers)
        {
            Collider2D[] hits = OverlapPointAll(point, layerMask);
            return hits.Length > 0 ? hits[0] : null;
        }

        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask = DefaultRaycastLayers)
        {
            List<Collider2D> hits = new List<Collider2D>();
            foreach (BoxCollider2D box in Boxes(layerMask))
            {
                Vector2 min, max;
                Bounds(box, out min, out max);
                if (point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y) hits.Add(box);
            }
            return hits.ToArray();
        }

        /// <summary>The nearest box along the ray; a box that holds the origin is hit at distance 0.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit2D nearest = new RaycastHit2D { distance = float.PositiveInfinity };
            float length = Mathf.Sqrt(direction.x * direction.x + direction.y * direction.y);
            if (length == 0f) return new RaycastHit2D();
            Vector2 dir = new Vector2(direction.x / length, direction.y / length);
            foreach (BoxCollider2D box in Boxes(layerMask))
            {
                Vector2 min, max;
                Bounds(box, out min, out max);
                float enter = 0f, exit = distance;
                if (!Slab(origin.x, dir.x, min.x, max.x, ref enter, ref exit) || !Slab(origin.y, dir.y, min.y, max.y, ref enter, ref exit)) continue;
                if (enter < nearest.distance)
                    nearest = new RaycastHit2D { collider = box, distance = enter };
            }
            return nearest.collider != null ? nearest : new RaycastHit2D();
        }

        static bool Slab(float origin, float dir, float min, float max, ref float enter, ref float exit)
        {
            if (dir == 0f) return origin >= min && origin <= max;
            float t1 = (min - origin) / dir, t2 = (max - origin) / dir;
            if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
            if (t1 > enter) enter = t1;
            if (t2 < exit) exit = t2;
            return enter <= exit;
        }

        /// <summary>The active, enabled boxes on the layers of the mask.</summary>
        internal static IEnumerable<BoxCollider2D> Boxes(int layerMask)
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (Component c in go.components)
                {
                    BoxCollider2D box = c as BoxCollider2D;
                    if (box != null && box.enabled && !box.destroyed) yield return box;
                }
            }
        }

        internal static void Bounds(BoxCollider2D box, out Vector2 min, out Vector2 max)
        {
            Vector3 p = box.transform.position;
            float cx = p.x + box.offset.x, cy = p.y + box.offset.y;
            min = new Vector2(cx - box.size.x / 2f, cy - box.size.y / 2f);
            max = new Vector2(cx + box.size.x / 2f, cy + box.size.y / 2f);
        }
    }
}
