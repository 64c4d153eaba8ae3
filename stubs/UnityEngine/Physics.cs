// Stands in for the engine's physics: colliders, Rigidbody, RaycastHit and Physics queries against the colliders' world boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; set; }

        public Vector3 normal { get; set; }

        public float distance { get; set; }

        public Collider collider { get; set; }

        public Transform transform { get { return collider != null ? collider.transform : null; } }

    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public bool isTrigger { get; set; }

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        // The world box around the shape; the kinds work it out from their own shape.
        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float distance;
            // The ray is tested against the axis-aligned world box from bounds, so spheres,
            // capsules, meshes and rotated boxes are hit on that box, unlike Unity, which tests
            // each collider's true shape. The normal is the box face too.
            Bounds box = bounds;
            if (!box.IntersectRay(ray, out distance) || distance > maxDistance)
                return false;
            Vector3 point = ray.GetPoint(distance);
            // The normal is the face of the box the point lies on.
            Vector3 offset = point - box.center, extents = box.extents, normal = Vector3.zero;
            float nearest = float.MaxValue;
            for (int axis = 0; axis < 3; axis++)
            {
                float gap = Math.Abs(extents[axis] - Math.Abs(offset[axis]));
                if (gap < nearest)
                {
                    nearest = gap;
                    normal = Vector3.zero;
                    normal[axis] = offset[axis] >= 0f ? 1f : -1f;
                }
            }
            hitInfo = new RaycastHit { point = point, normal = normal, distance = distance, collider = this };
            return true;
        }

        // The box of a local box, carried through the transform.
        internal Bounds WorldBox(Vector3 center, Vector3 size)
        {
            Vector3 half = size * 0.5f;
            Bounds world = new Bounds(transform.TransformPoint(center - half), Vector3.zero);
            for (int corner = 1; corner < 8; corner++)
                world.Encapsulate(transform.TransformPoint(center + new Vector3((corner & 1) != 0 ? half.x : -half.x, (corner & 2) != 0 ? half.y : -half.y, (corner & 4) != 0 ? half.z : -half.z)));
            return world;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds { get { return WorldBox(center, size); } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }

        public float radius { get; set; } = 0.5f;

        public override Bounds bounds { get { return WorldBox(center, Vector3.one * (radius * 2f)); } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }

        public float radius { get; set; } = 0.5f;

        public float height { get; set; } = 2f;

        // The axis the capsule runs along: 0 x, 1 y, 2 z.
        public int direction { get; set; } = 1;

        public override Bounds bounds
        {
            get
            {
                Vector3 size = Vector3.one * (radius * 2f);
                size[direction] = Math.Max(height, radius * 2f);
                return WorldBox(center, size);
            }
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }

        public override Bounds bounds
        {
            get { return sharedMesh != null ? WorldBox(sharedMesh.bounds.center, sharedMesh.bounds.size) : base.bounds; }
        }
    }

    // Keeps what the code sets; nothing falls or is pushed.
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }

        public bool useGravity { get; set; } = true;

        public void AddForce(Vector3 force) { }

        public void AddForce(Vector3 force, ForceMode mode) { }
    }

    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    // Queries against the world boxes of the enabled colliders on active objects.
    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        public static bool queriesHitTriggers { get; set; } = true;

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider collider in Object.FindObjectsOfType<Collider>())
            {
                if (!collider.enabled || (collider.isTrigger && !queriesHitTriggers) || (layerMask & (1 << collider.gameObject.layer)) == 0)
                    continue;
                RaycastHit hit;
                if (collider.Raycast(ray, out hit, maxDistance))
                    hits.Add(hit);
            }
            return hits.ToArray();
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return RaycastAll(new Ray(origin, direction), maxDistance, layerMask);
        }

        // The nearest hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (RaycastHit hit in RaycastAll(ray, maxDistance, layerMask))
                if (!found || hit.distance < hitInfo.distance)
                {
                    hitInfo = hit;
                    found = true;
                }
            return found;
        }

        public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return RaycastAll(ray, maxDistance, layerMask).Length > 0;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(new Ray(origin, direction), maxDistance, layerMask);
        }

    }
}
