// Replacement for Apex Path's UnityServices: the services Apex reaches Unity through; physics answers OverlapSphere from the live objects' colliders (their centres and sizes).
using System.Collections.Generic;
using UnityEngine;

namespace Apex.Services
{
    /// <summary>The services Apex uses.</summary>
    public static class UnityServices
    {
        private static IPhysics s_physics = new PhysicsService();

        /// <summary>The physics service.</summary>
        public static IPhysics physics
        {
            get { return s_physics; }
            internal set { s_physics = value ?? new PhysicsService(); }
        }

        /// <summary>
        /// OverlapSphere over the live objects: a collider reaches into the sphere when the distance from the
        /// sphere's centre to it is at most the radius - to a sphere collider's surface, to a box collider's
        /// (axis-aligned, scaled) box, or to the position of any other collider.
        /// </summary>
        private sealed class PhysicsService : IPhysics
        {
            public Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
            {
                List<Collider> found = new List<Collider>();
                foreach (GameObject go in FrameLoop.LiveObjects())
                {
                    if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
                        continue;
                    foreach (Component part in go.m_components.ToArray())
                    {
                        Collider c = part as Collider;
                        if (c != null && !c.m_destroyed && c.enabled && Distance(c, position) <= radius)
                            found.Add(c);
                    }
                }
                return found.ToArray();
            }

            private static float Distance(Collider c, Vector3 p)
            {
                Transform t = c.transform;
                Vector3 scale = t.lossyScale;
                SphereCollider sphere = c as SphereCollider;
                if (sphere != null)
                {
                    float r = sphere.radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Max(Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
                    return Mathf.Max(0f, Vector3.Distance(t.TransformPoint(sphere.center), p) - r);
                }
                BoxCollider box = c as BoxCollider;
                if (box != null)
                {
                    Vector3 center = t.TransformPoint(box.center);
                    Vector3 half = new Vector3(Mathf.Abs(box.size.x * scale.x), Mathf.Abs(box.size.y * scale.y), Mathf.Abs(box.size.z * scale.z)) / 2f;
                    Vector3 d = p - center;
                    Vector3 outside = new Vector3(Mathf.Max(0f, Mathf.Abs(d.x) - half.x), Mathf.Max(0f, Mathf.Abs(d.y) - half.y), Mathf.Max(0f, Mathf.Abs(d.z) - half.z));
                    return outside.magnitude;
                }
                return Vector3.Distance(t.position, p);
            }
        }
    }
}
