// Stand-in for Unity's physics queries and camera projection: axis-aligned box colliders that
// casts can hit, an orthographic camera, no simulation (positions change only by code).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour { }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class Collider2D : Behaviour { }

    // Centred on the object's position.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 centroid, point, normal;
        public float distance;
    }

    public static class Physics
    {
        // The nearest enabled box along the ray.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float best = float.PositiveInfinity;
            foreach (BoxCollider box in Engine.components.OfType<BoxCollider>().Where(b => b.enabled && b.gameObject.activeInHierarchy))
            {
                // The box uses size alone, centred on the position. The transform's rotation and
                // localScale, which Unity applies to a BoxCollider, change nothing here.
                Vector3 o = ray.origin, d = ray.direction, c = box.transform.position, h = box.size * 0.5f;
                // near starts at 0, so a box that holds the ray's origin is hit. Unity's
                // Physics.Raycast does not report colliders the ray starts inside.
                float near = 0, far = best;
                if (Slab(o.x, d.x, c.x, h.x, ref near, ref far) && Slab(o.y, d.y, c.y, h.y, ref near, ref far) && Slab(o.z, d.z, c.z, h.z, ref near, ref far))
                {
                    best = near;
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider != null;
        }

        static bool Slab(float o, float d, float c, float h, ref float near, ref float far)
        {
            if (Math.Abs(d) < 1e-6f) return Math.Abs(o - c) <= h;
            float t1 = (c - h - o) / d, t2 = (c + h - o) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }

    public static class Physics2D
    {
        // The nearest box that a circle swept along direction meets, skipping those it starts inside.
        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D best = default;
            foreach (BoxCollider2D box in Boxes(layerMask))
                if (!Overlaps(box, origin, radius) && Sweep(box, origin, radius, direction.normalized, out RaycastHit2D hit)
                    && hit.distance <= distance && (best.collider == null || hit.distance < best.distance))
                    best = hit;
            return best;
        }

        // With a zero direction: every box that the circle overlaps.
        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = ~0)
        {
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (BoxCollider2D box in Boxes(layerMask))
                if (Overlaps(box, origin, radius)) hits.Add(new RaycastHit2D { collider = box, centroid = origin, point = Closest(box, origin) });
                else if (Sweep(box, origin, radius, direction.normalized, out RaycastHit2D hit) && hit.distance <= distance) hits.Add(hit);
            return hits.OrderBy(hit => hit.distance).ToArray();
        }

        static IEnumerable<BoxCollider2D> Boxes(int layerMask) =>
            Engine.components.OfType<BoxCollider2D>().Where(b => b.enabled && b.gameObject.activeInHierarchy && (layerMask & 1 << b.gameObject.layer) != 0);

        static Vector2 Closest(BoxCollider2D box, Vector2 p)
        {
            // Here and in Sweep, size is neither scaled nor rotated by the transform, and the box
            // has no offset from the position, unlike Unity's BoxCollider2D.
            Vector2 c = box.transform.position, h = box.size * 0.5f;
            return new Vector2(Math.Clamp(p.x, c.x - h.x, c.x + h.x), Math.Clamp(p.y, c.y - h.y, c.y + h.y));
        }

        static bool Overlaps(BoxCollider2D box, Vector2 p, float radius) => (p - Closest(box, p)).magnitude < radius - 1e-4f;

        // The circle meets the box where its centre meets the box grown by the radius: a face of
        // the grown box, or a circle of that radius round a corner. d is a unit vector.
        static bool Sweep(BoxCollider2D box, Vector2 o, float r, Vector2 d, out RaycastHit2D hit)
        {
            Vector2 c = box.transform.position, h = box.size * 0.5f;
            float[] O = { o.x, o.y }, D = { d.x, d.y }, C = { c.x, c.y }, H = { h.x, h.y };
            float best = float.PositiveInfinity;
            Vector2 normal = default;
            for (int axis = 0; axis < 2; axis++)
                for (int side = -1; side <= 1; side += 2)
                {
                    if (D[axis] * side >= 0) continue;
                    float t = (C[axis] + side * (H[axis] + r) - O[axis]) / D[axis];
                    int other = 1 - axis;
                    if (t < -1e-3f || t >= best || Math.Abs(O[other] + D[other] * t - C[other]) > H[other]) continue;
                    best = Math.Max(t, 0);
                    normal = axis == 0 ? new Vector2(side, 0) : new Vector2(0, side);
                }
            for (int sx = -1; sx <= 1; sx += 2)
                for (int sy = -1; sy <= 1; sy += 2)
                {
                    Vector2 corner = c + new Vector2(sx * h.x, sy * h.y), m = o - corner;
                    float b = Vector2.Dot(m, d), disc = b * b - Vector2.Dot(m, m) + r * r;
                    if (disc < 0) continue;
                    float t = -b - MathF.Sqrt(disc);
                    if (t < -1e-3f || t >= best) continue;
                    best = Math.Max(t, 0);
                    normal = (o + d * best - corner).normalized;
                }
            Vector2 centroid = o + d * best;
            hit = new RaycastHit2D { collider = box, centroid = centroid, point = centroid - normal * r, normal = normal, distance = best };
            return best < float.PositiveInfinity;
        }
    }

    // Orthographic, looking along +z; its rotation is not used.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect => (float)Screen.width / Screen.height;

        public static Camera main => Engine.components.OfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera" && c.gameObject.activeInHierarchy);

        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + new Vector3(
            (position.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect, (position.y / Screen.height - 0.5f) * 2 * orthographicSize, position.z);

        public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);

        public Ray ScreenPointToRay(Vector3 position) => new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), Vector3.forward);
    }
}
