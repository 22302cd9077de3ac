// Stand-in for the Unity engine: box colliders, rigidbodies, contacts and ray casts, in 3D with no
// rotation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        /// <summary>
        /// The Rigidbody on this object or on the nearest parent that has one.
        /// </summary>
        internal Rigidbody body {
            get {
                for (Transform t = transform; t != null; t = t.parent) {
                    Rigidbody rigidbody = t.GetComponent<Rigidbody>();
                    if (rigidbody != null) {
                        return rigidbody;
                    }
                }
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>
        /// Neither min nor max takes the transform's scale or rotation into account, unlike Unity,
        /// where both change a BoxCollider's world bounds; here a box is size units wide at any
        /// localScale.
        /// </summary>
        internal Vector3 min => transform.position + center - size * 0.5f;

        internal Vector3 max => transform.position + center + size * 0.5f;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
    }

    public enum RigidbodyConstraints
    {
        /// <summary>
        /// Only this flag is declared here, unlike Unity's enum, which has further freeze flags.
        /// </summary>
        FreezePositionZ = 8
    }

    /// <summary>
    /// The other collider, and the object and transform of the Rigidbody it belongs to, or its
    /// own where it belongs to none.
    /// </summary>
    public class Collision
    {
        public Collider collider { get; internal set; }

        public GameObject gameObject => transform.gameObject;

        public Transform transform => collider.body != null ? collider.body.transform : collider.transform;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;

        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics
    {
        const float Epsilon = 1e-4f;
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static HashSet<(BoxCollider, BoxCollider, bool)> contacts = new HashSet<(BoxCollider, BoxCollider, bool)>();

        /// <summary>
        /// For the host's layer settings: the two layers neither stop each other nor touch.
        /// </summary>
        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            ignored.Add((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            return Cast(origin, 0, direction, out RaycastHit hit, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Cast(origin, 0, direction, out hitInfo, maxDistance, layerMask);
        }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Cast(origin, radius, direction, out hitInfo, maxDistance, layerMask);
        }

        /// <summary>
        /// The nearest collider on a masked layer that the ray reaches, with boxes grown by radius;
        /// boxes that hold the origin are skipped.
        /// </summary>
        static bool Cast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = new RaycastHit();
            Vector3 ray = direction.normalized;
            float nearest = maxDistance;
            if (ray.magnitude == 0) {
                return false;
            }
            // Growing the box by radius on every axis leaves square corners, so a sphere passing
            // near an edge can hit here where Unity's sphere sweep, with its rounded reach, would
            // miss.
            Vector3 grow = new Vector3(radius, radius, radius);
            foreach (BoxCollider box in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0)) {
                Vector3 min = box.min - grow, max = box.max + grow;
                double enter = double.NegativeInfinity, exit = double.PositiveInfinity;
                bool inside = true;
                for (int axis = 0; axis < 3; axis++) {
                    inside &= origin[axis] > min[axis] && origin[axis] < max[axis];
                    if (ray[axis] == 0) {
                        if (origin[axis] < min[axis] || origin[axis] > max[axis]) {
                            exit = double.NegativeInfinity;
                        }
                    } else {
                        double t1 = (min[axis] - origin[axis]) / ray[axis], t2 = (max[axis] - origin[axis]) / ray[axis];
                        enter = Math.Max(enter, Math.Min(t1, t2));
                        exit = Math.Min(exit, Math.Max(t1, t2));
                    }
                }
                if (!inside && enter <= exit && enter >= 0 && enter <= nearest) {
                    nearest = (float)enter;
                    hit.collider = box;
                }
            }
            return hit.collider != null;
        }

        static List<BoxCollider> Colliders()
        {
            return Engine.Live().SelectMany(o => o.components).OfType<BoxCollider>().Where(c => c.enabled).ToList();
        }

        static bool Ignored(Collider a, Collider b)
        {
            int layerA = a.gameObject.layer, layerB = b.gameObject.layer;
            return ignored.Contains((Math.Min(layerA, layerB), Math.Max(layerA, layerB)));
        }

        static float Overlap(BoxCollider a, BoxCollider b, int axis)
        {
            return Math.Min(a.max[axis], b.max[axis]) - Math.Max(a.min[axis], b.min[axis]);
        }

        /// <summary>
        /// Moves every Rigidbody by its velocity, then sends the contact messages.
        /// </summary>
        internal static void Step()
        {
            List<BoxCollider> colliders = Colliders();
            foreach (Rigidbody body in Engine.Live().SelectMany(o => o.components).OfType<Rigidbody>().ToList()) {
                Move(body, colliders);
            }
            Touch(colliders);
        }

        /// <summary>
        /// One axis at a time, stopping flush against the first solid collider of another body; a
        /// step cut short ends the velocity along that axis.
        /// </summary>
        static void Move(Rigidbody body, List<BoxCollider> colliders)
        {
            List<BoxCollider> own = colliders.Where(c => !c.isTrigger && c.body == body).ToList();
            for (int axis = 0; axis < 3; axis++) {
                // Velocity is only integrated here: there is no gravity, drag or mass, unlike
                // Unity, where a Rigidbody falls under gravity by default.
                float wanted = body.velocity[axis] * Time.deltaTime, distance = wanted;
                if (distance == 0 || axis == 2 && body.constraints == RigidbodyConstraints.FreezePositionZ) {
                    continue;
                }
                foreach (BoxCollider a in own) {
                    foreach (BoxCollider b in colliders.Where(c => !c.isTrigger && c.body != body && !Ignored(a, c))) {
                        if (Overlap(a, b, (axis + 1) % 3) <= Epsilon || Overlap(a, b, (axis + 2) % 3) <= Epsilon) {
                            continue;
                        }
                        if (distance > 0 && a.max[axis] <= b.min[axis] + Epsilon) {
                            distance = Math.Min(distance, Math.Max(0, b.min[axis] - a.max[axis]));
                        } else if (distance < 0 && a.min[axis] >= b.max[axis] - Epsilon) {
                            distance = Math.Max(distance, Math.Min(0, b.max[axis] - a.min[axis]));
                        }
                    }
                }
                if (distance != wanted) {
                    body.velocity[axis] = 0;
                }
                Vector3 step = Vector3.zero;
                step[axis] = distance;
                body.transform.position += step;
            }
        }

        /// <summary>
        /// Overlapping boxes make a trigger contact if either is a trigger; solid boxes that overlap
        /// or touch make a collision contact. New contacts enter, lasting ones stay, ended ones
        /// exit, unless a collider was disabled or destroyed.
        /// </summary>
        static void Touch(List<BoxCollider> colliders)
        {
            HashSet<(BoxCollider, BoxCollider, bool)> now = new HashSet<(BoxCollider, BoxCollider, bool)>();
            for (int i = 0; i < colliders.Count; i++) {
                for (int j = i + 1; j < colliders.Count; j++) {
                    BoxCollider a = colliders[i], b = colliders[j];
                    Rigidbody bodyA = a.body, bodyB = b.body;
                    if (bodyA == null && bodyB == null || bodyA == bodyB || Ignored(a, b)) {
                        continue;
                    }
                    float[] overlaps = { Overlap(a, b, 0), Overlap(a, b, 1), Overlap(a, b, 2) };
                    int touching = overlaps.Count(o => o <= Epsilon);
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (overlaps.Min() >= -Epsilon && touching <= (trigger ? 0 : 1)) {
                        now.Add(a.id < b.id ? (a, b, trigger) : (b, a, trigger));
                    }
                }
            }
            foreach ((BoxCollider a, BoxCollider b, bool trigger) in contacts.Where(c => !now.Contains(c)).ToList()) {
                if (colliders.Contains(a) && colliders.Contains(b)) {
                    Send(a, b, trigger, "Exit");
                }
            }
            foreach ((BoxCollider a, BoxCollider b, bool trigger) contact in now) {
                Send(contact.a, contact.b, contact.trigger, contacts.Contains(contact) ? "Stay" : "Enter");
            }
            contacts = now;
        }

        static void Send(BoxCollider a, BoxCollider b, bool trigger, string phase)
        {
            Deliver(a, b, trigger, phase);
            Deliver(b, a, trigger, phase);
        }

        /// <summary>
        /// To the collider's object, and to its Rigidbody's object where that is another one.
        /// </summary>
        static void Deliver(BoxCollider self, BoxCollider other, bool trigger, string phase)
        {
            object argument = trigger ? other : new Collision { collider = other };
            Rigidbody body = self.body;
            List<GameObject> targets = new List<GameObject> { self.gameObject };
            if (body != null && body.gameObject != self.gameObject) {
                targets.Add(body.gameObject);
            }
            foreach (Component component in targets.SelectMany(o => o.components).ToList()) {
                Engine.Send(component, (trigger ? "OnTrigger" : "OnCollision") + phase, argument);
            }
        }

        internal static void Reset()
        {
            ignored.Clear();
            contacts.Clear();
        }
    }
}
