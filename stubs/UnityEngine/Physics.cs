// Stand-in for the engine's colliders and ray casts. Contacts are not simulated: the host's part
// reports them with SendMessage. Physics.Raycast tests the enabled colliders of active objects,
// each as a box around its transform's position.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public Vector3 center;
        internal virtual Vector3 Extents { get { return Vector3.zero; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        internal override Vector3 Extents { get { return size / 2; } }
    }

    public class CapsuleCollider : Collider
    {
        public float height = 2, radius = 0.5f;
        internal override Vector3 Extents { get { return new Vector3(radius, Math.Max(height / 2, radius), radius); } }
    }

    public class Collision
    {
        public Collision(Collider collider) { this.collider = collider; }
        public Collider collider { get; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>The nearest collider the ray enters within maxDistance; colliders the ray starts inside are not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            float nearest = float.MaxValue;
            foreach (GameObject g in Engine.objects)
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                foreach (Component c in g.components)
                {
                    if (!(c is Collider col) || !col.enabled) continue;
                    Vector3 min = g.transform.position + col.center - col.Extents, max = g.transform.position + col.center + col.Extents;
                    float enter = Enter(origin, dir, min, max);
                    if (enter > 0 && enter <= maxDistance && enter < nearest)
                    {
                        nearest = enter;
                        hitInfo = new RaycastHit { collider = col, point = origin + dir * enter, distance = enter };
                    }
                }
            }
            return nearest != float.MaxValue;
        }

        // Slab test: the distance at which the ray enters the box, or -1.
        static float Enter(Vector3 o, Vector3 d, Vector3 min, Vector3 max)
        {
            float near = float.MinValue, far = float.MaxValue;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-8f)
                {
                    if (os[i] < mins[i] || os[i] > maxs[i]) return -1;
                    continue;
                }
                float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far && near > 0 ? near : -1;
        }
    }
}
