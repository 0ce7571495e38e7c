// Stand-in for the engine's physics (the engine is not available here): sphere colliders only,
// rigidbodies that move by their velocity without gravity, ray and sphere casts, and the trigger
// and collision messages of overlapping pairs. Layer names are the project's settings.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Impulse
    }

    public enum RigidbodyInterpolation
    {
        None
    }

    public class PhysicMaterial
    {
        public float bounciness;
    }

    public class Collider : Component
    {
        public bool isTrigger;

        public bool enabled = true;

        public PhysicMaterial material = new PhysicMaterial();

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body)
                    {
                        return body;
                    }
                }
                return null;
            }
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal float worldRadius
        {
            // Only the x scale counts here; Unity scales a sphere collider's radius by the largest
            // absolute axis of the lossy scale, so a radius of 0.5 on a transform scaled (1, 3, 1)
            // gives 0.5 here but 1.5 in Unity.
            get { return radius * Mathf.Abs(transform.lossyScale.x); }
        }
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;

        public Vector3 velocity;

        public Vector3 angularVelocity;

        public bool isKinematic;

        public RigidbodyInterpolation interpolation;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += force / mass;
        }

        public void MovePosition(Vector3 position)
        {
            // The position changes at once here; Unity moves the body during the next physics step
            // instead.
            transform.position = position;
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
        public Vector3 relativeVelocity;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public Vector3 normal;
        public float distance;

        public Transform transform
        {
            get { return collider.transform; }
        }
    }

    public struct LayerMask
    {
        private static readonly string[] names = new string[32];

        static LayerMask()
        {
            // Only Default is named until the host calls SetLayerName; Unity also names its
            // built-in layers such as TransparentFX, Ignore Raycast and Water, which give -1 here
            // until they are set.
            names[0] = "Default";
        }

        /// <summary>
        /// -1 for a name the project does not have.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            return System.Array.IndexOf(names, layerName);
        }

        /// <summary>
        /// The project's layer names, as its settings give them.
        /// </summary>
        public static void SetLayerName(int layer, string layerName)
        {
            names[layer] = layerName;
        }
    }

    public static class Physics
    {
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset()
        {
            touching.Clear();
        }

        private static List<SphereCollider> Colliders(int layerMask)
        {
            var found = new List<SphereCollider>();
            foreach (Component component in Engine.Components(typeof(SphereCollider), false))
            {
                var collider = (SphereCollider)component;
                if (collider.enabled && (layerMask & (1 << collider.gameObject.layer)) != 0)
                {
                    found.Add(collider);
                }
            }
            return found;
        }

        /// <summary>
        /// Every collider the ray enters within the distance; those around its origin are not hit.
        /// </summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            Vector3 d = direction.normalized;
            foreach (SphereCollider collider in Colliders(layerMask))
            {
                float r = collider.worldRadius;
                Vector3 offset = origin - collider.transform.position;
                float b = Vector3.Dot(offset, d);
                float c = offset.sqrMagnitude - r * r;
                float discriminant = b * b - c;
                if (c <= 0f || discriminant < 0f)
                {
                    continue;
                }
                float t = -b - Mathf.Sqrt(discriminant);
                if (t >= 0f && t <= distance)
                {
                    Vector3 point = origin + d * t;
                    hits.Add(new RaycastHit { collider = collider, point = point, normal = (point - collider.transform.position) / r, distance = t });
                }
            }
            return hits.ToArray();
        }

        /// <summary>
        /// Every collider that a sphere swept along the ray touches within the distance.
        /// </summary>
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float distance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            Vector3 d = direction.normalized;
            foreach (SphereCollider collider in Colliders(layerMask))
            {
                Vector3 center = collider.transform.position;
                float t = Mathf.Clamp(Vector3.Dot(center - origin, d), 0f, distance);
                Vector3 closest = origin + d * t;
                if ((center - closest).magnitude <= radius + collider.worldRadius)
                {
                    Vector3 normal = (closest - center).normalized;
                    hits.Add(new RaycastHit { collider = collider, point = center + normal * collider.worldRadius, normal = normal, distance = t });
                }
            }
            return hits.ToArray();
        }

        /// <summary>
        /// Moves the free rigidbodies, then tells both sides of each pair that starts, goes on or
        /// stops overlapping. Colliders of one rigidbody, or of none, never meet; solid pairs need
        /// a rigidbody that is not kinematic.
        /// </summary>
        internal static void Simulate(float deltaTime)
        {
            foreach (Component component in Engine.Components(typeof(Rigidbody), false))
            {
                var body = (Rigidbody)component;
                if (!body.isKinematic)
                {
                    body.transform.position += body.velocity * deltaTime;
                }
            }
            List<SphereCollider> colliders = Colliders(~0);
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    SphereCollider a = colliders[i], b = colliders[j];
                    Rigidbody bodyA = a.attachedRigidbody, bodyB = b.attachedRigidbody;
                    bool trigger = a.isTrigger || b.isTrigger;
                    bool free = (bodyA && !bodyA.isKinematic) || (bodyB && !bodyB.isKinematic);
                    if (bodyA == bodyB || (!trigger && !free)
                        || Vector3.Distance(a.transform.position, b.transform.position) >= a.worldRadius + b.worldRadius)
                    {
                        continue;
                    }
                    // Overlapping pairs only get messages here: solid colliders are never pushed
                    // apart, and neither velocity nor the material's bounciness changes, unlike
                    // Unity, which resolves the contact.
                    now.Add((a, b));
                    Notify(a, b, touching.Contains((a, b)) ? "Stay" : "Enter");
                }
            }
            foreach ((Collider a, Collider b) in touching)
            {
                if (!now.Contains((a, b)) && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                {
                    Notify(a, b, "Exit");
                }
            }
            touching = now;
        }

        private static void Notify(Collider a, Collider b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                a.gameObject.SendMessage("OnTrigger" + phase, b, SendMessageOptions.DontRequireReceiver);
                b.gameObject.SendMessage("OnTrigger" + phase, a, SendMessageOptions.DontRequireReceiver);
                return;
            }
            a.gameObject.SendMessage("OnCollision" + phase, Meet(a, b), SendMessageOptions.DontRequireReceiver);
            b.gameObject.SendMessage("OnCollision" + phase, Meet(b, a), SendMessageOptions.DontRequireReceiver);
        }

        private static Collision Meet(Collider self, Collider other)
        {
            Vector3 normal = (self.transform.position - other.transform.position).normalized;
            Rigidbody body = self.attachedRigidbody, otherBody = other.attachedRigidbody;
            Vector3 velocity = body ? body.velocity : Vector3.zero;
            Vector3 otherVelocity = otherBody ? otherBody.velocity : Vector3.zero;
            return new Collision
            {
                collider = other,
                contacts = new[] { new ContactPoint { point = self.transform.position - normal * ((SphereCollider)self).worldRadius, normal = normal } },
                relativeVelocity = velocity - otherVelocity
            };
        }
    }
}
