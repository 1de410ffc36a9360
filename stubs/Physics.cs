// Stand-in for the Unity engine's physics, plainly: world-space axis-aligned boxes with no
// rotation, gravity and drag on bodies, push-out from static colliders, contact messages and line casts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public float drag;

        // A force over one fixed step, on a mass of 1.
        public void AddForce(Vector3 force)
        {
            velocity += force * Time.deltaTime;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;

        internal virtual Vector3 extents
        {
            get { return Vector3.zero; }
        }

        internal Vector3 min
        {
            get { return transform.position + center - extents; }
        }

        internal Vector3 max
        {
            get { return transform.position + center + extents; }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>
        /// Extents come from size alone, and min and max ignore the transform's scale; in Unity a
        /// BoxCollider's bounds grow with the object's lossy scale.
        /// </summary>
        internal override Vector3 extents
        {
            get { return size * 0.5f; }
        }
    }

    // Taken as the box around the sphere.
    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override Vector3 extents
        {
            get { return new Vector3(radius, radius, radius); }
        }
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        const float gravity = -9.81f;
        /// <summary>
        /// Friction is one fixed coefficient, used only by PushOut when a body rests on top of a
        /// static collider; Unity takes friction from the physics materials of both colliders and
        /// applies it on every contact.
        /// </summary>
        const float friction = 0.6f;
        // Boxes this close count as touching.
        const float touch = 0.01f;

        internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// True for the nearest collider that the segment crosses, skipping colliders that it
        /// starts inside; triggers are hit too.
        /// </summary>
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (Collider collider in Colliders())
            {
                float enter = 0f;
                float exit = 1f;
                bool inside = true;
                for (int axis = 0; axis < 3; axis++)
                {
                    float from = start[axis];
                    float along = end[axis] - from;
                    float low = collider.min[axis];
                    float high = collider.max[axis];
                    inside &= from >= low && from <= high;
                    if (along == 0)
                    {
                        exit = from >= low && from <= high ? exit : -1f;
                        continue;
                    }
                    float first = (low - from) / along;
                    float second = (high - from) / along;
                    enter = Math.Max(enter, Math.Min(first, second));
                    exit = Math.Min(exit, Math.Max(first, second));
                }
                if (!inside && enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hitInfo.transform = collider.transform;
                }
            }
            return hitInfo.transform != null;
        }

        /// <summary>
        /// One fixed step: gravity, drag and velocity move the bodies, static colliders push them
        /// out, then contacts that begin or end send their Enter and Exit messages.
        /// </summary>
        internal static void Simulate()
        {
            float step = Time.deltaTime;
            List<Collider> colliders = Colliders();
            foreach (Collider own in colliders)
            {
                Rigidbody body = own.GetComponent<Rigidbody>();
                if (body == null)
                {
                    continue;
                }
                if (body.useGravity)
                {
                    body.velocity.y += gravity * step;
                }
                body.velocity = body.velocity * Math.Max(0f, 1f - step * body.drag);
                body.transform.position += body.velocity * step;
                foreach (Collider wall in colliders)
                {
                    // Only colliders without a Rigidbody push a body out, so two bodies overlap
                    // freely and still get their OnCollision messages; in Unity two non-trigger
                    // rigidbodies push each other apart.
                    if (!own.isTrigger && !wall.isTrigger && wall.GetComponent<Rigidbody>() == null)
                    {
                        PushOut(body, own, wall);
                    }
                }
            }

            HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i];
                    Collider b = colliders[j];
                    bool moving = a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null;
                    if (moving && a.gameObject != b.gameObject && Touching(a, b))
                    {
                        touching.Add((a, b));
                    }
                }
            }
            foreach ((Collider a, Collider b) pair in touching)
            {
                if (!contacts.Contains(pair))
                {
                    Tell(pair.a, pair.b, "Enter");
                }
            }
            // A destroyed or deactivated object leaves its contacts with no Exit.
            foreach ((Collider a, Collider b) pair in contacts)
            {
                if (!touching.Contains(pair) && colliders.Contains(pair.a) && colliders.Contains(pair.b))
                {
                    Tell(pair.a, pair.b, "Exit");
                }
            }
            contacts = touching;
        }

        static List<Collider> Colliders()
        {
            List<Collider> colliders = new List<Collider>();
            foreach (GameObject obj in Engine.objects)
            {
                if (obj.activeInHierarchy)
                {
                    foreach (Component component in obj.components)
                    {
                        if (component is Collider collider && collider.enabled)
                        {
                            colliders.Add(collider);
                        }
                    }
                }
            }
            return colliders;
        }

        static bool Touching(Collider a, Collider b)
        {
            for (int axis = 0; axis < 3; axis++)
            {
                if (a.min[axis] > b.max[axis] + touch || b.min[axis] > a.max[axis] + touch)
                {
                    return false;
                }
            }
            return true;
        }

        // Out along the shallowest axis, losing the velocity on it; resting on top slows by friction.
        static void PushOut(Rigidbody body, Collider own, Collider wall)
        {
            int axis = 0;
            float push = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float up = wall.max[i] - own.min[i];
                float down = own.max[i] - wall.min[i];
                if (up <= 0 || down <= 0)
                {
                    return;
                }
                if (Math.Min(up, down) < Math.Abs(push))
                {
                    axis = i;
                    push = up < down ? up : -down;
                }
            }
            Vector3 offset = Vector3.zero;
            offset[axis] = push;
            body.transform.position += offset;
            body.velocity[axis] = 0;
            if (axis == 1 && push > 0)
            {
                Vector3 slide = new Vector3(body.velocity.x, 0, body.velocity.z);
                float speed = slide.magnitude;
                float slowed = Math.Max(0f, speed + friction * gravity * Time.deltaTime);
                body.velocity = speed == 0 ? body.velocity : slide * (slowed / speed);
            }
        }

        static void Tell(Collider a, Collider b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            Tell(a.gameObject, trigger ? "OnTrigger" + phase : "OnCollision" + phase, trigger ? (object)b : new Collision { gameObject = b.gameObject });
            Tell(b.gameObject, trigger ? "OnTrigger" + phase : "OnCollision" + phase, trigger ? (object)a : new Collision { gameObject = a.gameObject });
        }

        static void Tell(GameObject obj, string message, object other)
        {
            foreach (Component component in obj.components.ToArray())
            {
                // Disabled scripts get no contact message here, while Unity sends trigger and
                // collision messages to disabled MonoBehaviours as well.
                if (component is MonoBehaviour script && script.enabled)
                {
                    Engine.Send(script, message, other);
                }
            }
        }
    }
}
