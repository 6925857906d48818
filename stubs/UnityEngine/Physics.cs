// Stands in for the Unity engine, which can't be had here: colliders as axis-aligned boxes, a
// top-down camera and ray casts.
using System;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool isTrigger;

        // The world box that holds the collider; false when it has no shape.
        internal abstract bool Box(out Vector3 min, out Vector3 max);

        internal bool Overlaps(Collider other) =>
            Box(out Vector3 min, out Vector3 max) && other.Box(out Vector3 otherMin, out Vector3 otherMax) &&
            Enumerable.Range(0, 3).All(axis => min[axis] <= otherMax[axis] && otherMin[axis] <= max[axis]);
    }

    // The box of its transform's position and scale.
    public class BoxCollider : Collider
    {
        internal override bool Box(out Vector3 min, out Vector3 max)
        {
            min = transform.position - transform.localScale * 0.5f;
            max = transform.position + transform.localScale * 0.5f;
            return true;
        }
    }

    // The box around the MeshFilter's mesh, placed by its transform.
    public class MeshCollider : Collider
    {
        public bool convex;

        internal override bool Box(out Vector3 min, out Vector3 max)
        {
            min = max = transform.position;
            Vector3[] vertices = GetComponent<MeshFilter>()?.mesh?.vertices;
            if (vertices == null || vertices.Length == 0)
            {
                return false;
            }
            Vector3 s = transform.localScale;
            Vector3[] points = vertices.Select(v => transform.position + transform.rotation * new Vector3(v.x * s.x, v.y * s.y, v.z * s.z)).ToArray();
            min = new Vector3(points.Min(p => p.x), points.Min(p => p.y), points.Min(p => p.z));
            max = new Vector3(points.Max(p => p.x), points.Max(p => p.y), points.Max(p => p.z));
            return true;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    // Looks straight down: a screen point x, y is the world point x, z under it.
    public class Camera : Component
    {
        public Ray ScreenPointToRay(Vector3 position) => new Ray(new Vector3(position.x, transform.position.y, position.y), new Vector3(0, -1, 0));
    }

    public static class Physics
    {
        // The nearest collider on the ray that is not a trigger.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.PositiveInfinity;
            foreach (Collider collider in Object.FindObjectsOfType<Collider>().Where(c => !c.isTrigger))
            {
                if (collider.Box(out Vector3 min, out Vector3 max) && Enters(ray, min, max, out float distance) && distance < nearest)
                {
                    nearest = distance;
                    hitInfo.collider = collider;
                }
            }
            return hitInfo.collider != null;
        }

        // Where the ray enters the box, from where it crosses the box's slab on each axis.
        static bool Enters(Ray ray, Vector3 min, Vector3 max, out float near)
        {
            near = 0.0f;
            float far = float.PositiveInfinity;
            for (int axis = 0; axis < 3; ++axis)
            {
                float t1 = (min[axis] - ray.origin[axis]) / ray.direction[axis];
                float t2 = (max[axis] - ray.origin[axis]) / ray.direction[axis];
                if (float.IsNaN(t1) || float.IsNaN(t2))
                {
                    return false;
                }
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far && near < float.PositiveInfinity;
        }
    }
}
