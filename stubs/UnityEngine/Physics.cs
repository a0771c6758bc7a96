// Stand-in for Unity's physics without dynamics: kept velocities, axis-aligned boxes, raycasts and layers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        /// <summary>
        /// The box stays axis-aligned and ignores the transform's rotation and scale, unlike Unity,
        /// whose box collider turns and scales with its transform.
        /// </summary>
        Vector3 min => transform.position + center - size * 0.5f;
        Vector3 max => transform.position + center + size * 0.5f;

        internal bool Overlaps(BoxCollider other)
        {
            for (int i = 0; i < 3; i++)
            {
                if (min[i] >= other.max[i] || other.min[i] >= max[i])
                    return false;
            }
            return true;
        }

        // The distance along a unit direction at which the ray enters the box, or infinity.
        internal float Enter(Vector3 origin, Vector3 direction)
        {
            float near = 0, far = float.PositiveInfinity;
            bool inside = true;
            for (int i = 0; i < 3; i++)
            {
                float t1 = (min[i] - origin[i]) / direction[i], t2 = (max[i] - origin[i]) / direction[i];
                near = MathF.Max(near, MathF.Min(t1, t2));
                far = MathF.Min(far, MathF.Max(t1, t2));
                inside &= origin[i] >= min[i] && origin[i] <= max[i];
            }
            return near <= far && !inside ? near : float.PositiveInfinity;
        }
    }

    public struct RaycastHit
    {
        public float distance;
        public Transform transform;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            foreach (var box in Object.FindObjectsOfType<BoxCollider>())
            {
                float distance = box.Enter(origin, direction.normalized);
                if ((layerMask & 1 << box.gameObject.layer) != 0 && distance <= maxDistance && distance < hitInfo.distance)
                    hitInfo = new RaycastHit { distance = distance, transform = box.transform };
            }
            return hitInfo.transform != null;
        }
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>();

        public static int NameToLayer(string layerName)
        {
            // An unknown name gets a new layer from 8 upward, unlike Unity, which returns -1 for a
            // name with no layer.
            if (!layers.TryGetValue(layerName, out int layer))
                layers[layerName] = layer = 8 + layers.Count;
            return layer;
        }

        public static int GetMask(params string[] layerNames)
        {
            return layerNames.Aggregate(0, (mask, name) => mask | 1 << NameToLayer(name));
        }
    }
}
