// Stand-in for the Unity engine (not Unity itself): box colliders as world-axis boxes, raycasts,
// trigger events and an orthographic camera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        /// <summary>
        /// Bounds are centred on the transform's position and ignore its rotation and scale, with
        /// no center offset. Unity's BoxCollider follows the object's rotation, scale and center.
        /// </summary>
        internal Vector3 min { get { return transform.position - size / 2f; } }
        internal Vector3 max { get { return transform.position + size / 2f; } }
        internal bool Contains(Vector3 p)
        {
            Vector3 a = min, b = max;
            return p.x > a.x && p.x < b.x && p.y > a.y && p.y < b.y && p.z > a.z && p.z < b.z;
        }
        internal bool Overlaps(BoxCollider o)
        {
            Vector3 a = min, b = max, c = o.min, d = o.max;
            return a.x < d.x && c.x < b.x && a.y < d.y && c.y < b.y && a.z < d.z && c.z < b.z;
        }
        // Slab test; the distance along the ray to the box, or -1.
        internal float Hit(Vector3 o, Vector3 dir)
        {
            float t0 = 0f, t1 = float.MaxValue;
            float[] os = { o.x, o.y, o.z }, ds = { dir.x, dir.y, dir.z };
            Vector3 a = min, b = max;
            float[] lo = { a.x, a.y, a.z }, hi = { b.x, b.y, b.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f)
                {
                    if (os[i] < lo[i] || os[i] > hi[i]) return -1f;
                    continue;
                }
                float u = (lo[i] - os[i]) / ds[i], v = (hi[i] - os[i]) / ds[i];
                if (u > v) { float s = u; u = v; v = s; }
                t0 = Math.Max(t0, u);
                t1 = Math.Min(t1, v);
                if (t0 > t1) return -1f;
            }
            return t0;
        }
    }

    public static class Physics
    {
        // Skips disabled colliders, inactive objects, layer 2 ("Ignore Raycast") and boxes that
        // hold the ray's origin; nearest first.
        static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            var hits = new List<RaycastHit>();
            Vector3 dir = direction / direction.magnitude;
            foreach (var box in Host.Colliders())
            {
                if (box.gameObject.layer == 2 || box.Contains(origin)) continue;
                float t = box.Hit(origin, dir);
                if (t >= 0f && t <= maxDistance) hits.Add(new RaycastHit { collider = box, distance = t });
            }
            hits.Sort((p, q) => p.distance.CompareTo(q.distance));
            return hits;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            var hits = Cast(origin, direction, maxDistance);
            hitInfo = hits.Count > 0 ? hits[0] : new RaycastHit();
            return hits.Count > 0;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Raycast(origin, direction, out hitInfo, float.MaxValue);
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, float.MaxValue);
        }
        /// <summary>
        /// Hits come back sorted nearest first here, whereas Unity returns RaycastAll's hits in no
        /// set order.
        /// </summary>
        public static RaycastHit[] RaycastAll(Ray ray)
        {
            return Cast(ray.origin, ray.direction, float.MaxValue).ToArray();
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main { get { var o = Host.FindWithTag("MainCamera"); return o.Length == 0 ? null : o[0].GetComponent<Camera>(); } }

        // Orthographic: a screen point (x, y) is x units along the camera's right and y along
        // its up from the camera's position.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return transform.position + transform.right * p.x + transform.up * p.y + transform.forward * p.z;
        }
        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.forward);
        }
    }
}
