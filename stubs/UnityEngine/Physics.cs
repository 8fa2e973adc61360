// Stand-in for UnityEngine's physics queries: box colliders, rays, layer masks, Physics.Raycast and Physics2D.Raycast(All).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The body is empty, so this stub has none of the members of Unity's Collider, such as bounds,
    /// isTrigger or Raycast.
    /// </summary>
    public class Collider : Behaviour { }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class Collider2D : Behaviour
    {
        /// <summary>
        /// Colliders other than BoxCollider2D get a zero-size box at the transform position here.
        /// In Unity, bounds covers the world extent of the collider's actual shape.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset { get; set; } = Vector2.zero;
        public Vector2 size { get; set; } = Vector2.one;

        // World rectangle: offset and size scaled by lossyScale, placed at the transform position (rotation ignored).
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 c = transform.position + new Vector3(offset.x * s.x, offset.y * s.y, 0f);
                return new Bounds(c, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0f));
            }
        }
    }

    public struct Ray
    {
        Vector3 mDirection;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; mDirection = direction.normalized; }
        public Vector3 origin { get; set; }
        public Vector3 direction { get { return mDirection; } set { mDirection = value.normalized; } }
        public Vector3 GetPoint(float distance) { return origin + mDirection * distance; }
        public override string ToString() { return "Origin: " + origin + ", Dir: " + mDirection; }
    }

    public struct RaycastHit
    {
        /// <summary>
        /// Only collider, point, distance and transform are kept. Unity's RaycastHit also carries
        /// normal, rigidbody and triangleIndex, which are absent here.
        /// </summary>
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> sLayers = new Dictionary<string, int> { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 } };
        static int sNextLayer = 8;
        int mMask;

        public int value { get { return mMask; } set { mMask = value; } }
        public static implicit operator int(LayerMask mask) { return mask.mMask; }
        public static implicit operator LayerMask(int value) { return new LayerMask { mMask = value }; }

        // Names beyond Unity's builtin ones get the next free user layer (8, 9, ...) the first time they are asked for.
        public static int NameToLayer(string layerName)
        {
            // An unknown name is registered and given a new layer number instead of the -1 that
            // Unity returns. A misspelt layer name therefore still yields a usable layer here.
            if (!sLayers.TryGetValue(layerName, out int layer)) sLayers[layerName] = layer = sNextLayer++;
            return layer;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        // Nearest hit of the ray against the enabled BoxColliders of active objects, as world axis-aligned boxes.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (GameObject go in StandIn.Engine.SceneObjects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                // Only BoxCollider components are tested. Unlike Unity, other kinds of collider on
                // the object are never hit by this Raycast.
                foreach (BoxCollider box in go.GetComponents<BoxCollider>())
                {
                    if (!box.enabled) continue;
                    Vector3 s = go.transform.lossyScale;
                    Vector3 c = go.transform.position + Vector3.Scale(box.center, s);
                    Vector3 e = Abs(Vector3.Scale(box.size, s)) * 0.5f;
                    if (Slab(ray.origin, ray.direction, c - e, c + e, 3, out float t) && t > 0f && t <= maxDistance && (!found || t < hitInfo.distance))
                    {
                        found = true;
                        hitInfo = new RaycastHit { collider = box, distance = t, point = ray.GetPoint(t) };
                    }
                }
            }
            return found;
        }

        static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }

        // Slab test over the first `axes` axes; t is the entry distance (0 when the origin is inside).
        internal static bool Slab(Vector3 o, Vector3 d, Vector3 min, Vector3 max, int axes, out float t)
        {
            float near = 0f, far = float.PositiveInfinity;
            for (int i = 0; i < axes; i++)
            {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
                if (di == 0f)
                {
                    if (oi < lo || oi > hi) { t = 0f; return false; }
                    continue;
                }
                float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            t = near;
            return near <= far;
        }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit2D[] all = RaycastAll(origin, direction, distance, layerMask);
            return all.Length > 0 ? all[0] : new RaycastHit2D();
        }

        // A zero direction gives every box under the point, nearest the viewer (smallest z) first, ties the latest
        // object first; otherwise the boxes the segment crosses, by distance.
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit2D>();
            var keys = new List<float>();
            bool point = direction == Vector2.zero;
            Vector2 dir = direction.normalized;
            foreach (GameObject go in StandIn.Engine.SceneObjects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                // Only BoxCollider2D components are tested. Unlike Unity, circle, polygon or other
                // 2D colliders are never hit.
                foreach (BoxCollider2D box in go.GetComponents<BoxCollider2D>())
                {
                    if (!box.enabled) continue;
                    Bounds b = box.bounds;
                    if (!Physics.Slab(origin, point ? Vector3.zero : (Vector3)dir, b.min, b.max, 2, out float t) || t > distance) continue;
                    hits.Add(new RaycastHit2D { collider = box, point = origin + dir * t, distance = t });
                    keys.Add(point ? b.center.z : t);
                }
            }
            var order = new List<int>();
            for (int i = 0; i < hits.Count; i++) order.Add(i);
            order.Sort((a, b) => keys[a] != keys[b] ? keys[a].CompareTo(keys[b]) : b.CompareTo(a));
            return order.ConvertAll(i => hits[i]).ToArray();
        }
    }
}
