// Stand-in for the Unity engine's physics (UnityEngine): every collider is an axis-aligned box
// scaled by its object's localScale; rays hit the boxes of active objects and overlapping boxes,
// one of them a trigger, send OnTriggerEnter to the scripts on both objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public bool isTrigger;

        internal Vector3 Min => Middle - Half;
        internal Vector3 Max => Middle + Half;
        Vector3 Middle => transform.position + Vector3.Scale(center, transform.localScale);
        Vector3 Half => Vector3.Scale(size, new Vector3(Math.Abs(transform.localScale.x), Math.Abs(transform.localScale.y), Math.Abs(transform.localScale.z))) / 2;
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// isKinematic changes nothing here, since this stub moves no bodies.
        /// </summary>
        public bool isKinematic;
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() =>
            GameObject.Live().SelectMany(o => o.components.OfType<Collider>()).ToList();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            RaycastHit[] hits = RaycastAll(ray, float.PositiveInfinity);
            hitInfo = hits.FirstOrDefault();
            return hits.Length > 0;
        }

        /// <summary>Every box the ray enters within the distance, nearest first; a box holding the
        /// ray's origin is not hit.</summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Colliders())
            {
                float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
                float[] min = { c.Min.x, c.Min.y, c.Min.z }, max = { c.Max.x, c.Max.y, c.Max.z };
                float near = 0, far = maxDistance;
                bool inside = true;
                for (int a = 0; a < 3 && near <= far; a++)
                {
                    inside &= o[a] > min[a] && o[a] < max[a];
                    if (d[a] == 0)
                    {
                        if (o[a] < min[a] || o[a] > max[a]) far = -1;
                        continue;
                    }
                    float t1 = (min[a] - o[a]) / d[a], t2 = (max[a] - o[a]) / d[a];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (!inside && near <= far)
                    hits.Add(new RaycastHit { collider = c, distance = near, point = ray.origin + ray.direction * near });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        internal static void CheckTriggers()
        {
            List<Collider> all = Colliders();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    // Any overlapping pair with a trigger fires here with no Rigidbody at all,
                    // whereas Unity sends trigger messages only when one of the two has a
                    // Rigidbody.
                    if ((a.isTrigger || b.isTrigger) && Overlap(a, b) && now.Add((a, b)) && !touching.Contains((a, b)))
                        entered.Add((a, b));
                }
            }
            touching.Clear();
            touching.UnionWith(now);
            foreach ((Collider a, Collider b) in entered)
            {
                Send(a, b);
                Send(b, a);
            }
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 aMin = a.Min, aMax = a.Max, bMin = b.Min, bMax = b.Max;
            return aMin.x < bMax.x && bMin.x < aMax.x && aMin.y < bMax.y && bMin.y < aMax.y && aMin.z < bMax.z && bMin.z < aMax.z;
        }

        /// <summary>
        /// Only OnTriggerEnter is sent here; Unity also sends OnTriggerStay and OnTriggerExit.
        /// </summary>
        static void Send(Collider to, Collider other)
        {
            foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (b) Host.Call(b, "OnTriggerEnter", other);
        }
    }
}
