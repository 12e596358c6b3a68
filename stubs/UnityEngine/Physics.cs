// Stand-in for the Unity engine's physics: sphere and box colliders, raycasts, overlap queries,
// trigger and collision messages, rigidbody constraints and layer masks. Colliders do not scale
// with their transforms, and two boxes never touch (only the ground is a box here).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        // The distance along a unit direction to where the ray enters; a ray that starts inside misses, as in Unity.
        internal virtual bool Raycast(Vector3 origin, Vector3 direction, out float distance) { distance = 0f; return false; }
        internal virtual Vector3 ClosestPoint(Vector3 point) => transform.position;
        internal virtual bool Overlaps(Collider other) => other is SphereCollider && other.Overlaps(this);
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override bool Raycast(Vector3 origin, Vector3 direction, out float distance)
        {
            Vector3 offset = origin - transform.position;
            float b = Vector3.Dot(offset, direction);
            float c = Vector3.Dot(offset, offset) - radius * radius;
            float discriminant = b * b - c;
            distance = -b - (float)Math.Sqrt(Math.Max(discriminant, 0f));
            return c > 0f && discriminant >= 0f && distance >= 0f;
        }

        internal override Vector3 ClosestPoint(Vector3 point)
        {
            Vector3 offset = point - transform.position;
            return offset.magnitude <= radius ? point : transform.position + offset.normalized * radius;
        }

        internal override bool Overlaps(Collider other) => Vector3.Distance(transform.position, other.ClosestPoint(transform.position)) <= radius;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override bool Raycast(Vector3 origin, Vector3 direction, out float distance)
        {
            Quaternion inverse = Quaternion.Inverse(transform.rotation);
            Vector3 o = inverse * (origin - transform.position), d = inverse * direction;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                float half = size[axis] / 2f;
                if (d[axis] == 0f)
                {
                    if (Math.Abs(o[axis]) > half) near = float.PositiveInfinity;
                    continue;
                }
                float t1 = (-half - o[axis]) / d[axis], t2 = (half - o[axis]) / d[axis];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near <= far && near >= 0f;
        }

        internal override Vector3 ClosestPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (point - transform.position);
            for (int axis = 0; axis < 3; axis++) local[axis] = Math.Clamp(local[axis], -size[axis] / 2f, size[axis] / 2f);
            return transform.position + transform.rotation * local;
        }
    }

    /// <summary>
    /// Carries only the other collider, where Unity's Collision also gives contact points, impulse
    /// and relative velocity.
    /// </summary>
    public class Collision
    {
        public Collider collider;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public enum RigidbodyConstraints { FreezePosition = 14 }

    /// <summary>
    /// Only stores constraints and is never simulated, where Unity's Rigidbody falls under gravity
    /// and moves with its velocity.
    /// </summary>
    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
    }

    public struct LayerMask
    {
        // Unity's built-in layers; the host names the project's own, 8 to 31, here (not a Unity API).
        public static readonly string[] layerNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };

        public static int NameToLayer(string layerName) => string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(layerNames, layerName);
        public static int GetMask(params string[] names) => names.Select(NameToLayer).Where(l => l >= 0).Sum(l => 1 << l);
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
            => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

        // The nearest enabled collider on an active object, triggers included.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            direction = direction.normalized;
            foreach (Collider c in Colliders(layerMask))
            {
                if (c.Raycast(origin, direction, out float distance) && distance <= maxDistance && distance < hitInfo.distance)
                    hitInfo = new RaycastHit { point = origin + direction * distance, distance = distance, collider = c };
            }
            return hitInfo.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
            => Colliders(layerMask).Where(c => Vector3.Distance(position, c.ClosestPoint(position)) <= radius).ToArray();

        static List<Collider> Colliders(int layerMask) => Engine.objects.Where(o => o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0)
            .SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();

        // Once per new overlap, every MonoBehaviour on both objects hears of the other.
        internal static void Contacts()
        {
            // Only entry messages are sent and no Rigidbody is needed, where Unity also sends Stay
            // and Exit messages and none at all unless one of the pair has a Rigidbody.
            List<Collider> colliders = Colliders(~0);
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (colliders[i].gameObject != colliders[j].gameObject && colliders[i].Overlaps(colliders[j])) now.Add((colliders[i], colliders[j]));
            List<(Collider, Collider)> entered = now.Where(pair => !touching.Contains(pair)).ToList();
            touching = now;
            foreach ((Collider a, Collider b) in entered)
            {
                Tell(a, b, a.isTrigger || b.isTrigger);
                Tell(b, a, a.isTrigger || b.isTrigger);
            }
        }

        static void Tell(Collider self, Collider other, bool trigger)
        {
            foreach (MonoBehaviour m in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                Engine.Send(m, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? other : (object)new Collision { collider = other });
        }
    }
}
