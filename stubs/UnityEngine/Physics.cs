/*
 * Stand-in for Unity's physics, kept plain: box colliders as world-aligned boxes, rigidbodies
 * integrated on the fixed step (gravity, drag, forces in each ForceMode, torque, MovePosition),
 * moving bodies pushed out of solid colliders with a little ground friction, contact begin and
 * end messages sent as Unity sends them, Raycast and OverlapSphere.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public abstract Bounds bounds { get; }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
                    if (body != null) return body;
                }
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
                for (int i = 0; i < 8; i++)
                {
                    var corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
                    // Bodies collide and rays hit by this enclosing world box, so a rotated
                    // BoxCollider acts as a larger box than in Unity, which tests the rotated box
                    // itself.
                    Vector3 world = transform.TransformPoint(center + Vector3.Scale(corner, size));
                    min = Vector3.Min(min, world);
                    max = Vector3.Max(max, world);
                }
                return new Bounds((min + max) / 2, max - min);
            }
        }
    }

    public class Rigidbody : Component
    {
        public float mass = 1f, drag;
        public bool useGravity = true, isKinematic;
        public Vector3 velocity, angularVelocity, centerOfMass;
        public float maxAngularVelocity = 7f;

        Vector3 acceleration, velocityChange, angularAcceleration, angularVelocityChange;
        Vector3? movePosition;
        Quaternion? moveRotation;

        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

        public void MovePosition(Vector3 target) => movePosition = target;
        public void MoveRotation(Quaternion target) => moveRotation = target;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Force) acceleration += force / mass;
            else if (mode == ForceMode.Acceleration) acceleration += force;
            else if (mode == ForceMode.Impulse) velocityChange += force / mass;
            else velocityChange += force;
        }

        // The body's inertia is taken as its mass.
        void AddTorque(Vector3 torque, ForceMode mode)
        {
            if (mode == ForceMode.Force) angularAcceleration += torque / mass;
            else if (mode == ForceMode.Acceleration) angularAcceleration += torque;
            else if (mode == ForceMode.Impulse) angularVelocityChange += torque / mass;
            else angularVelocityChange += torque;
        }

        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => AddTorque(rotation * torque, mode);

        public void AddForceAtPosition(Vector3 force, Vector3 worldPosition, ForceMode mode = ForceMode.Force)
        {
            AddForce(force, mode);
            AddTorque(Vector3.Cross(worldPosition - transform.TransformPoint(centerOfMass), force), mode);
        }

        internal void Integrate(float dt)
        {
            if (!isKinematic)
            {
                velocity += (useGravity ? Physics.gravity : Vector3.zero) * dt + acceleration * dt + velocityChange;
                velocity *= Mathf.Clamp01(1 - drag * dt);
                angularVelocity += angularAcceleration * dt + angularVelocityChange;
                if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
            }
            Vector3 newPosition = movePosition ?? position;
            Quaternion newRotation = moveRotation ?? rotation;
            if (!isKinematic)
            {
                newPosition += velocity * dt;
                float speed = angularVelocity.magnitude;
                if (speed > 0) newRotation = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, angularVelocity) * newRotation;
            }
            if (movePosition.HasValue || !isKinematic) position = newPosition;
            if (moveRotation.HasValue || !isKinematic) rotation = newRotation;
            acceleration = velocityChange = angularAcceleration = angularVelocityChange = Vector3.zero;
            movePosition = null;
            moveRotation = null;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;

        public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
        public Transform transform => rigidbody != null ? rigidbody.transform : collider != null ? collider.transform : null;
    }

    /// <summary>
    /// Unlike Unity's Collision, this carries no contact points, impulse or relative velocity, only
    /// the other collider and its rigidbody.
    /// </summary>
    public class Collision
    {
        public Collider collider;
        public Rigidbody rigidbody;

        public Transform transform => rigidbody != null ? rigidbody.transform : collider.transform;
        public GameObject gameObject => transform.gameObject;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        /// <summary>
        /// IgnoreRaycastLayer is the layer number 2 here, while Unity's Physics.IgnoreRaycastLayer
        /// is the mask 1 &lt;&lt; 2, that is 4; DefaultRaycastLayers has Unity's value.
        /// </summary>
        public const int IgnoreRaycastLayer = 2, DefaultRaycastLayers = ~(1 << IgnoreRaycastLayer);
        const float Skin = 0.01f, Friction = 0.6f;

        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static Collider[] Live() => Scene.All<Collider>().Where(c => c.enabled).ToArray();

        static bool Overlap(Bounds a, Bounds b, float skin)
        {
            for (int i = 0; i < 3; i++)
                if (a.max[i] + skin < b.min[i] || b.max[i] + skin < a.min[i]) return false;
            return true;
        }

        internal static void Step(float dt)
        {
            Rigidbody[] bodies = Scene.All<Rigidbody>().ToArray();
            foreach (Rigidbody body in bodies) body.Integrate(dt);
            Collider[] colliders = Live();
            var attached = colliders.ToDictionary(c => c, c => c.attachedRigidbody);
            Collider[] solids = colliders.Where(c => !c.isTrigger).ToArray();
            for (int pass = 0; pass < 2; pass++)
                foreach (Rigidbody body in bodies.Where(b => !b.isKinematic))
                    foreach (Collider own in solids.Where(c => attached[c] == body))
                        foreach (Collider other in solids.Where(c => attached[c] != body))
                            PushOut(body, own, other, attached[other], dt);
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // A kinematic body touching a static collider or another kinematic body still
                    // gets OnCollision messages here, whereas Unity sends no collision messages
                    // for those pairs.
                    if ((attached[a] == null && attached[b] == null) || attached[a] == attached[b]) continue;
                    if (Overlap(a.bounds, b.bounds, Skin)) now.Add((a, b));
                }
            var begun = now.Where(p => !contacts.Contains(p)).ToArray();
            var ended = contacts.Where(p => !now.Contains(p) && Alive(p.Item1) && Alive(p.Item2)).ToArray();
            contacts.Clear();
            contacts.UnionWith(now);
            // Only Enter and Exit are sent; Unity also sends OnCollisionStay and OnTriggerStay on
            // each physics step while a pair keeps touching.
            foreach (var pair in begun) Send(pair, "Enter");
            foreach (var pair in ended) Send(pair, "Exit");
        }

        static bool Alive(Collider c) => c && c.enabled && c.gameObject.activeInHierarchy;

        static void PushOut(Rigidbody body, Collider own, Collider other, Rigidbody otherBody, float dt)
        {
            Bounds a = own.bounds, b = other.bounds;
            int axis = -1;
            float depth = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float d = Math.Min(a.max[i] - b.min[i], b.max[i] - a.min[i]);
                if (d <= 0) return;
                if (d < depth)
                {
                    depth = d;
                    axis = i;
                }
            }
            var normal = Vector3.zero;
            normal[axis] = a.center[axis] >= b.center[axis] ? 1 : -1;
            bool shared = otherBody != null && !otherBody.isKinematic;
            Push(body, normal, shared ? depth / 2 : depth, dt);
            if (shared) Push(otherBody, -normal, depth / 2, dt);
        }

        static void Push(Rigidbody body, Vector3 normal, float depth, float dt)
        {
            body.position += normal * depth;
            float into = Vector3.Dot(body.velocity, normal);
            if (into < 0) body.velocity -= normal * into;
            if (normal.y > 0.5f)
            {
                // Resting on top of something: friction takes off some sideways speed.
                var sideways = new Vector3(body.velocity.x, 0, body.velocity.z);
                float speed = sideways.magnitude, loss = Friction * -gravity.y * dt;
                body.velocity -= speed <= loss ? sideways : sideways * (loss / speed);
            }
        }

        // Messages go to the scripts on each collider's object and on its rigidbody's object.
        static void Send((Collider, Collider) pair, string phase)
        {
            (Collider a, Collider b) = pair;
            bool trigger = a.isTrigger || b.isTrigger;
            SendTo(a, b, trigger, phase);
            SendTo(b, a, trigger, phase);
        }

        static void SendTo(Collider self, Collider other, bool trigger, string phase)
        {
            object argument = trigger ? other : new Collision { collider = other, rigidbody = other.attachedRigidbody };
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
            var targets = new List<GameObject> { self.gameObject };
            Rigidbody body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
            // Only handlers with one parameter are called, so an OnCollisionEnter or
            // OnCollisionExit written without its Collision parameter never runs here, though
            // Unity calls it.
            foreach (GameObject go in targets)
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                    if (!mb.destroyed && Scene.Has(mb, message, 1)) Scene.Call(mb, message, argument);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Raycast(origin, direction, out _, maxDistance);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            float best = float.MaxValue;
            foreach (Collider c in Live())
            {
                if ((DefaultRaycastLayers & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.bounds;
                float enter = 0, exit = float.MaxValue;
                int enterAxis = -1;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    if (Math.Abs(dir[i]) < 1e-8f)
                    {
                        miss = origin[i] < b.min[i] || origin[i] > b.max[i];
                        continue;
                    }
                    float t1 = (b.min[i] - origin[i]) / dir[i], t2 = (b.max[i] - origin[i]) / dir[i];
                    if (t1 > t2) (t1, t2) = (t2, t1);
                    if (t1 > enter)
                    {
                        enter = t1;
                        enterAxis = i;
                    }
                    exit = Math.Min(exit, t2);
                    miss = enter > exit;
                }
                // A ray that starts inside a box does not hit it.
                if (miss || enterAxis < 0 || enter > maxDistance || enter >= best) continue;
                best = enter;
                var normal = Vector3.zero;
                normal[enterAxis] = dir[enterAxis] > 0 ? -1 : 1;
                hitInfo = new RaycastHit { point = origin + dir * enter, normal = normal, distance = enter, collider = c };
            }
            return hitInfo.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return Live().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0).Where(c =>
            {
                Bounds b = c.bounds;
                var closest = new Vector3(Mathf.Clamp(position.x, b.min.x, b.max.x), Mathf.Clamp(position.y, b.min.y, b.max.y), Mathf.Clamp(position.z, b.min.z, b.max.z));
                return (closest - position).sqrMagnitude <= radius * radius;
            }).ToArray();
        }
    }
}
