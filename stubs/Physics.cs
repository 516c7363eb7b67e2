// Stand-in for UnityEngine's physics and camera: box colliders around their transforms, contact messages,
// raycasts, a Rigidbody's velocity (no gravity) and one orthographic camera mapping.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        /// <summary>
        /// Every collider here is an axis-aligned box of this size, centred on its transform's
        /// position, with rotation and scale ignored. In Unity, Collider is an abstract base and
        /// only BoxCollider has a size.
        /// </summary>
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider;
        public Transform transform => collider.transform;
        public ContactPoint[] contacts;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public static class LayerMask
    {
        static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        public static int NameToLayer(string layerName)
        {
            // An unknown name is appended as a new layer, so its index depends on the order of
            // first use. Unity instead returns -1 for a layer name that is not defined.
            if (!layers.Contains(layerName)) layers.Add(layerName);
            return layers.IndexOf(layerName);
        }

        public static int GetMask(params string[] layerNames) => layerNames.Sum(n => 1 << NameToLayer(n));
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() => Engine.live.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();

        static float[] Axes(Vector3 v) => new[] { v.x, v.y, v.z };

        // The overlap of two boxes along each axis, as (low, high); empty where low >= high.
        static (float, float)[] Overlap(Collider a, Collider b)
        {
            float[] pa = Axes(a.transform.position), pb = Axes(b.transform.position), sa = Axes(a.size), sb = Axes(b.size);
            return Enumerable.Range(0, 3).Select(i => (Math.Max(pa[i] - sa[i] / 2, pb[i] - sb[i] / 2), Math.Min(pa[i] + sa[i] / 2, pb[i] + sb[i] / 2))).ToArray();
        }

        internal static void Step()
        {
            foreach (Rigidbody r in Engine.live.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(r => r))
            {
                r.transform.position += r.velocity * Time.deltaTime;
            }
            List<Collider> cs = Colliders();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cs.Count; i++)
            {
                for (int j = i + 1; j < cs.Count; j++)
                {
                    bool moving = cs[i].GetComponent<Rigidbody>() || cs[j].GetComponent<Rigidbody>();
                    if (moving && cs[i].gameObject != cs[j].gameObject && Overlap(cs[i], cs[j]).All(o => o.Item1 < o.Item2)) now.Add((cs[i], cs[j]));
                }
            }
            List<(Collider, Collider)> enter = now.Except(touching).ToList(), exit = touching.Except(now).ToList();
            touching = now;
            // Only entering and leaving are reported here. Unity also sends OnCollisionStay on
            // each physics step while the contact lasts.
            foreach ((Collider a, Collider b) in enter) Contact(a, b, "OnCollisionEnter");
            foreach ((Collider a, Collider b) in exit) Contact(a, b, "OnCollisionExit");
        }

        internal static void Clear() => touching.Clear();

        static void Contact(Collider a, Collider b, string message)
        {
            float[] p = Overlap(a, b).Select(o => (o.Item1 + o.Item2) / 2).ToArray();
            ContactPoint[] contacts = { new ContactPoint { point = new Vector3(p[0], p[1], p[2]) } };
            Engine.Send(a.gameObject, message, new Collision { collider = b, contacts = contacts });
            Engine.Send(b.gameObject, message, new Collision { collider = a, contacts = contacts });
        }

        // The nearest enabled box on the mask's layers that the ray enters within maxDistance.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float best = maxDistance;
            foreach (Collider c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                float[] o = Axes(ray.origin), d = Axes(ray.direction), p = Axes(c.transform.position), s = Axes(c.size);
                // Starting near at 0 makes a box around the origin a hit at distance 0. Unity's
                // raycasts never detect a collider the ray starts inside.
                float near = 0, far = best;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    float lo = (p[i] - s[i] / 2 - o[i]) / d[i], hi = (p[i] + s[i] / 2 - o[i]) / d[i];
                    if (d[i] == 0) (lo, hi) = Math.Abs(o[i] - p[i]) < s[i] / 2 ? (float.NegativeInfinity, float.PositiveInfinity) : (1, 0);
                    near = Math.Max(near, Math.Min(lo, hi));
                    far = Math.Min(far, Math.Max(lo, hi));
                }
                if (near <= far)
                {
                    best = near;
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * near, distance = near, collider = c };
                }
            }
            return hitInfo.collider;
        }
    }

    // Looks along its forward; a screen pixel is 1/50 unit across the view plane, the view centred at (400, 300).
    public class Camera : Behaviour
    {
        public static Camera main => Engine.live.Where(g => g.activeInHierarchy && g.CompareTag("MainCamera")).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c);

        public Ray ScreenPointToRay(Vector3 pos) => new Ray(transform.position + transform.rotation * new Vector3((pos.x - 400) / 50, (pos.y - 300) / 50, 0), transform.forward);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(v.x * 50 + 400, v.y * 50 + 300, v.z);
        }
    }

    // A screen-space overlay canvas: a UI element's world point is its screen point.
    public static class RectTransformUtility
    {
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = screenPoint;
            return true;
        }

        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => cam.WorldToScreenPoint(worldPoint);
    }
}
