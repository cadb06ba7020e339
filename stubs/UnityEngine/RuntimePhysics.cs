// Stand-in for the Unity engine: colliders as world-space boxes; OnTriggerEnter/Exit when two enabled colliders'
// bounds start/stop overlapping (checked each frame); Raycast against collider bounds.
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider : Behaviour
    {
        public Vector3 center = Vector3.zero;

        public Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                Vector3 size = LocalSize();
                // Rotation is ignored: the box is the scaled size around the transformed center,
                // while Unity's bounds enclose the rotated collider.
                return new Bounds(transform.TransformPoint(center), new Vector3(Mathf.Abs(scale.x * size.x), Mathf.Abs(scale.y * size.y), Mathf.Abs(scale.z * size.z)));
            }
        }

        protected abstract Vector3 LocalSize();
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        protected override Vector3 LocalSize()
        {
            return size;
        }
    }

    public class Rigidbody : Component
    {
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        private static HashSet<KeyValuePair<Collider, Collider>> s_Touching = new HashSet<KeyValuePair<Collider, Collider>>();

        internal static void Reset()
        {
            s_Touching.Clear();
        }

        private static List<Collider> Live()
        {
            List<Collider> list = new List<Collider>();
            foreach (GameObject go in StandIn.AllLiveObjects())
            {
                if (go.activeInHierarchy)
                {
                    foreach (Collider c in go.GetComponents<Collider>())
                    {
                        if (c.enabled)
                        {
                            list.Add(c);
                        }
                    }
                }
            }
            return list;
        }

        internal static void Step()
        {
            List<Collider> live = Live();
            HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    // Any overlapping pair on different objects gets trigger messages, while Unity
                    // sends them only when one collider is a trigger and a Rigidbody is involved.
                    if (live[i].gameObject != live[j].gameObject && live[i].bounds.Intersects(live[j].bounds))
                    {
                        now.Add(new KeyValuePair<Collider, Collider>(live[i], live[j]));
                    }
                }
            }
            foreach (KeyValuePair<Collider, Collider> pair in now)
            {
                if (!s_Touching.Contains(pair) && !s_Touching.Contains(new KeyValuePair<Collider, Collider>(pair.Value, pair.Key)))
                {
                    Notify(pair, "OnTriggerEnter");
                }
            }
            foreach (KeyValuePair<Collider, Collider> pair in s_Touching)
            {
                if (!now.Contains(pair) && pair.Key && pair.Value && pair.Key.enabled && pair.Value.enabled)
                {
                    Notify(pair, "OnTriggerExit");
                }
            }
            s_Touching.Clear();
            s_Touching.UnionWith(now);
        }

        private static void Notify(KeyValuePair<Collider, Collider> pair, string message)
        {
            StandIn.Send(pair.Key.gameObject, message, pair.Value);
            if (pair.Value)
            {
                StandIn.Send(pair.Value.gameObject, message, pair.Key);
            }
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        /// <summary>
        /// The nearest enabled collider whose bounds the ray meets within maxDistance, on a layer in the mask.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Ray ray = new Ray(origin, direction);
            float best = maxDistance;
            foreach (Collider c in Live())
            {
                // The ray is tested against the world-space bounds box, not against the collider's
                // own shape as in Unity.
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.bounds.IntersectRay(ray, out float d) && d <= best)
                {
                    best = d;
                    hitInfo = new RaycastHit { collider = c, point = ray.GetPoint(d) };
                }
            }
            return hitInfo.collider != null;
        }
    }
}
