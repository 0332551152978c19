// Stands in for the Unity engine: plain box physics for rays, falling bodies and the character controller.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;

        // The collider's box: its centre, rotation and half size in world units.
        internal virtual void Box(out Vector3 center, out Quaternion rotation, out Vector3 half)
        {
            center = transform.position;
            rotation = transform.rotation;
            Vector3 scale = transform.lossyScale;
            half = new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z)) / 2;
        }
    }

    // The box of its object's transform.
    public class MeshCollider : Collider
    {
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Vector3 normal;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        internal Collider touching;
    }

    public static class Physics
    {
        internal const float Gravity = 9.81f;

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Cast(origin, 0, direction, out hitInfo, maxDistance, null);
        }

        /// <summary>
        /// The sphere is modelled by growing each box by radius along every axis, so near box
        /// corners this hits where Unity's rounded sweep would pass by.
        /// </summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Cast(origin, radius, direction, out hitInfo, maxDistance, null);
        }

        /// <summary>
        /// The nearest enabled collider on an active object along the ray, each box grown by radius;
        /// colliders that hold the origin, and those under ignore, are skipped.
        /// </summary>
        internal static bool Cast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float maxDistance, Transform ignore)
        {
            hit = new RaycastHit { distance = maxDistance };
            Vector3 dir = direction.normalized;
            foreach (Collider collider in Object.FindObjectsOfType<Collider>().Where(c => c.enabled))
            {
                if (ignore != null && collider.transform.IsChildOf(ignore))
                {
                    continue;
                }
                collider.Box(out Vector3 center, out Quaternion rotation, out Vector3 half);
                Vector3 o = rotation.inverse * (origin - center), d = rotation.inverse * dir;
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                int axis = 0;
                bool inside = true;
                for (int i = 0; i < 3; i++)
                {
                    float h = half[i] + radius;
                    inside &= Math.Abs(o[i]) <= h;
                    if (d[i] == 0)
                    {
                        exit = Math.Abs(o[i]) > h ? float.NegativeInfinity : exit;
                        continue;
                    }
                    float near = Math.Min((-h - o[i]) / d[i], (h - o[i]) / d[i]), far = Math.Max((-h - o[i]) / d[i], (h - o[i]) / d[i]);
                    if (near > enter)
                    {
                        enter = near;
                        axis = i;
                    }
                    exit = Math.Min(exit, far);
                }
                if (inside || enter > exit || enter < 0 || enter > hit.distance)
                {
                    continue;
                }
                Vector3 normal = new Vector3(axis == 0 ? 1 : 0, axis == 1 ? 1 : 0, axis == 2 ? 1 : 0) * -Math.Sign(d[axis]);
                hit = new RaycastHit { collider = collider, distance = enter, normal = rotation * normal };
            }
            return hit.collider != null;
        }

        /// <summary>
        /// Each non-kinematic body with no parent falls and moves by its velocity; one that meets a
        /// collider stops there, and both objects' scripts get OnCollisionEnter when the contact is new.
        /// </summary>
        internal static void Step()
        {
            // Only gravity and straight motion are applied here, with no rotation, bounce,
            // friction, drag or mass, any hit stops the body dead, and a body with a parent is
            // skipped, which Unity still simulates.
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>().Where(b => !b.isKinematic && b.transform.parent == null))
            {
                body.velocity += Vector3.down * Gravity * Time.deltaTime;
                Vector3 move = body.velocity * Time.deltaTime, start = body.transform.position, dir = move.normalized;
                if (move.magnitude == 0)
                {
                    continue;
                }
                float extent = 0;
                Collider own = body.GetComponent<Collider>();
                if (own != null)
                {
                    own.Box(out _, out Quaternion rotation, out Vector3 half);
                    Vector3 local = rotation.inverse * dir;
                    extent = Math.Abs(local.x) * half.x + Math.Abs(local.y) * half.y + Math.Abs(local.z) * half.z;
                }
                if (!Cast(start, 0, dir, out RaycastHit hit, move.magnitude + extent, body.transform))
                {
                    body.transform.position = start + move;
                    body.touching = null;
                    continue;
                }
                body.transform.position = start + dir * (hit.distance - extent);
                body.velocity = Vector3.zero;
                // Only OnCollisionEnter is sent here; Unity also sends OnCollisionStay and
                // OnCollisionExit.
                if (hit.collider != body.touching)
                {
                    body.touching = hit.collider;
                    Collide(body.gameObject, hit.collider.gameObject);
                    Collide(hit.collider.gameObject, body.gameObject);
                }
            }
        }

        static void Collide(GameObject target, GameObject other)
        {
            foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>())
            {
                PlayerLoop.Send(script, "OnCollisionEnter", new Collision { gameObject = other });
            }
        }
    }

    [Flags]
    public enum CollisionFlags
    {
        None = 0,
        Sides = 1,
        Above = 2,
        Below = 4
    }

    /// <summary>
    /// An upright box of height and twice Radius. A move is blocked by what stands in its way above
    /// StepOffset, stops under what is above it, and ends standing on the collider under it.
    /// </summary>
    public class CharacterController : Collider
    {
        /// <summary>
        /// Radius and StepOffset are fixed here; in Unity they are settable properties and the
        /// controller is a capsule, not a box.
        /// </summary>
        const float Skin = 0.01f, Radius = 0.5f, StepOffset = 0.3f;
        public float height = 2;
        /// <summary>
        /// Never read here; Unity stops the controller from climbing slopes steeper than this.
        /// </summary>
        public float slopeLimit = 45;
        public CollisionFlags collisionFlags;
        float fallSpeed;

        public bool isGrounded => (collisionFlags & CollisionFlags.Below) != 0;

        internal override void Box(out Vector3 center, out Quaternion rotation, out Vector3 half)
        {
            center = transform.position;
            rotation = Quaternion.identity;
            half = new Vector3(Radius, height / 2, Radius);
        }

        // Speed in units a second; its y is ignored and gravity is added.
        public bool SimpleMove(Vector3 speed)
        {
            fallSpeed = isGrounded ? 0 : fallSpeed;
            fallSpeed -= Physics.Gravity * Time.deltaTime;
            Move(new Vector3(speed.x, fallSpeed, speed.z) * Time.deltaTime);
            return isGrounded;
        }

        public CollisionFlags Move(Vector3 motion)
        {
            collisionFlags = CollisionFlags.None;
            Vector3 position = transform.position, side = new Vector3(motion.x, 0, motion.z);
            if (side.magnitude > 0)
            {
                bool blocked = false;
                foreach (float rise in new[] { StepOffset - height / 2, 0, height / 2 - Skin })
                {
                    blocked |= Physics.Cast(position + Vector3.up * rise, 0, side, out _, side.magnitude + Radius, transform);
                }
                collisionFlags |= blocked ? CollisionFlags.Sides : CollisionFlags.None;
                // A blocked sideways move is dropped whole here; Unity's controller slides along
                // what it meets.
                position += blocked ? Vector3.zero : side;
            }
            float lift = motion.y;
            if (lift > 0 && Physics.Cast(position, 0, Vector3.up, out RaycastHit above, height / 2 + lift, transform))
            {
                lift = Math.Max(0, above.distance - height / 2);
                collisionFlags |= CollisionFlags.Above;
            }
            Vector3 top = position + Vector3.up * Math.Max(0, lift);
            position += Vector3.up * lift;
            if (Physics.Cast(top, 0, Vector3.down, out RaycastHit below, top.y - position.y + height / 2 + Skin, transform))
            {
                position.y = top.y - below.distance + height / 2;
                collisionFlags |= CollisionFlags.Below;
            }
            transform.position = position;
            return collisionFlags;
        }
    }
}
