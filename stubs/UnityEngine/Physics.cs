// Stand-in for the engine: colliders, bodies and joints keep plain state; nothing is simulated.
// Physics.Raycast hits spheres and boxes; the host delivers contacts with SendMessage.
using System;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled = true;

        internal abstract bool Hit(Ray ray, out float distance);
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override bool Hit(Ray ray, out float distance)
        {
            Vector3 offset = ray.origin - transform.position;
            float b = Vector3.Dot(offset, ray.direction);
            float discriminant = b * b - offset.sqrMagnitude + radius * radius;
            float root = (float)Math.Sqrt(Math.Max(discriminant, 0));
            // An origin inside the sphere takes the far root, so the ray hits from within. Unity's
            // raycast does not detect a collider that contains its origin.
            distance = -b - root >= 0 ? -b - root : -b + root;
            return discriminant >= 0 && distance >= 0;
        }
    }

    /// <summary>
    /// A box of that size centred on the object, turned with it.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override bool Hit(Ray ray, out float distance)
        {
            Quaternion inverse = Quaternion.Inverse(transform.rotation);
            Vector3 origin = inverse * (ray.origin - transform.position);
            Vector3 direction = inverse * ray.direction;
            float[] o = { origin.x, origin.y, origin.z };
            float[] d = { direction.x, direction.y, direction.z };
            float[] half = { size.x / 2, size.y / 2, size.z / 2 };
            float near = 0, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (Math.Abs(o[i]) > half[i])
                    {
                        far = -1;
                    }
                    continue;
                }
                float t1 = (-half[i] - o[i]) / d[i], t2 = (half[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            // An origin inside the box likewise gives a hit at distance 0.
            return near <= far;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest enabled collider of an active object on a layer in the mask.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (Collider collider in Object.FindObjectsOfType<Collider>())
            {
                if (collider.enabled && (layerMask & 1 << collider.gameObject.layer) != 0 && collider.Hit(ray, out float distance) && distance <= maxDistance && (!found || distance < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { collider = collider, point = ray.GetPoint(distance), distance = distance };
                    found = true;
                }
            }
            return found;
        }
    }

    public enum ForceMode
    {
        Impulse
    }

    public enum CollisionDetectionMode
    {
        Discrete,
        ContinuousDynamic
    }

    public enum RigidbodyInterpolation
    {
        None,
        Extrapolate
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1;
        public bool isKinematic;
        public bool useGravity = true;
        public float angularDrag = 0.05f;
        public bool freezeRotation;
        public float sleepThreshold = 0.005f;
        public CollisionDetectionMode collisionDetectionMode;
        public RigidbodyInterpolation interpolation;

        /// <summary>
        /// An impulse changes the velocity by force / mass.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            // The mode is ignored, and a kinematic body's velocity changes too; in Unity a force
            // has no effect on a kinematic body.
            velocity += force / mass;
        }
    }

    public enum ConfigurableJointMotion
    {
        Locked,
        Limited,
        Free
    }

    public struct JointDrive
    {
        public float positionSpring;
        public float positionDamper;
    }

    public struct SoftJointLimit
    {
        public float limit;
    }

    public class ConfigurableJoint : Component
    {
        public Rigidbody connectedBody;
        public Vector3 anchor;
        public Vector3 connectedAnchor;
        public bool autoConfigureConnectedAnchor = true;
        public Vector3 axis;
        public Vector3 secondaryAxis;
        public ConfigurableJointMotion xMotion = ConfigurableJointMotion.Free;
        public ConfigurableJointMotion yMotion = ConfigurableJointMotion.Free;
        public ConfigurableJointMotion zMotion = ConfigurableJointMotion.Free;
        public ConfigurableJointMotion angularXMotion = ConfigurableJointMotion.Free;
        public ConfigurableJointMotion angularYMotion = ConfigurableJointMotion.Free;
        public ConfigurableJointMotion angularZMotion = ConfigurableJointMotion.Free;
        public JointDrive yDrive;
        public SoftJointLimit lowAngularXLimit;
        public SoftJointLimit highAngularXLimit;
        public SoftJointLimit angularZLimit;
        public bool enablePreprocessing = true;
    }

    public struct ContactPoint
    {
    }

    /// <summary>
    /// Made by the host and delivered as OnCollisionEnter.
    /// </summary>
    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts = new ContactPoint[0];
        public Vector3 relativeVelocity;
    }
}
