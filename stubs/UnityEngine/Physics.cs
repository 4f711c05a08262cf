// Stand-in for the game engine's physics: sphere colliders, rigidbodies, ray casts and triggers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        /// <summary>
        /// Every collider is a sphere here, and a plain Collider has radius 0.5; in Unity each
        /// collider type has its own shape.
        /// </summary>
        internal virtual float Radius { get { return 0.5f; } }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override float Radius { get { return radius; } }
    }

    public class Rigidbody : Component
    {
        public void MovePosition(Vector3 position) { transform.position = position; }
        public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
    }

    public static class LayerMask
    {
        static List<string> layers = new List<string> { "Default" };

        /// <summary>A user layer gets the next free index the first time it is named.</summary>
        public static int NameToLayer(string layerName)
        {
            if (!layers.Contains(layerName)) layers.Add(layerName);
            return layers.IndexOf(layerName);
        }

        public static int GetMask(params string[] layerNames)
        {
            return layerNames.Aggregate(0, (mask, n) => mask | 1 << NameToLayer(n));
        }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static IEnumerable<Collider> Colliders()
        {
            return EngineHost.objects.Where(g => g.activeInHierarchy && !g.destroyed).SelectMany(g => g.components.OfType<Collider>()).ToArray();
        }

        /// <summary>The nearest active collider on the mask's layers whose sphere the ray enters within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            Vector3 d = ray.direction.normalized;
            float best = float.MaxValue;
            foreach (Collider c in Colliders())
            {
                if ((layerMask & 1 << c.gameObject.layer) == 0) continue;
                Vector3 toCentre = c.transform.position - ray.origin;
                float along = Vector3.Dot(toCentre, d);
                float miss = toCentre.magnitude * toCentre.magnitude - along * along;
                float r2 = c.Radius * c.Radius;
                if (miss > r2) continue;
                float enter = along - (float)Math.Sqrt(r2 - miss);
                // A ray that starts inside a sphere hits it at the ray's origin in this stub;
                // Unity's Raycast skips colliders that contain the origin.
                if (enter < 0) enter = 0;
                if (along < 0 && toCentre.magnitude > c.Radius) continue;
                if (enter > maxDistance || enter >= best) continue;
                best = enter;
                hitInfo = new RaycastHit { collider = c, point = ray.origin + d * enter };
            }
            return best != float.MaxValue;
        }

        /// <summary>Each fixed step, a trigger that starts or stops overlapping another collider tells both objects.</summary>
        internal static void Triggers()
        {
            // Trigger messages need no Rigidbody here; Unity sends them only when one of the pair
            // has one.
            Collider[] all = Colliders().ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (Vector3.Distance(a.transform.position, b.transform.position) > a.Radius + b.Radius) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    EngineHost.Send(a.gameObject, "OnTriggerEnter", b);
                    EngineHost.Send(b.gameObject, "OnTriggerEnter", a);
                }
            foreach ((Collider a, Collider b) in touching)
            {
                if (now.Contains((a, b)) || !all.Contains(a) || !all.Contains(b)) continue;
                EngineHost.Send(a.gameObject, "OnTriggerExit", b);
                EngineHost.Send(b.gameObject, "OnTriggerExit", a);
            }
            touching = now;
        }
    }
}
