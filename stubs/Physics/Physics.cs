// Stand-in for Unity's physics (plain): colliders as world boxes, Rigidbody, CharacterController, raycasts, triggers and collisions.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    [Flags]
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public struct LayerMask
    {
        int mask;
        public int value { get => mask; set => mask = value; }
        public static implicit operator int(LayerMask m) => m.mask;
        public static implicit operator LayerMask(int v) => new LayerMask { mask = v };
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
        public Transform transform => collider ? collider.transform : null;
        public Rigidbody rigidbody => collider ? collider.attachedRigidbody : null;
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Collider thisCollider { get; internal set; }
        public Collider otherCollider { get; internal set; }
    }

    /// <summary>What OnCollisionEnter/Stay/Exit receive: the other side of the contact.</summary>
    public class Collision
    {
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody => collider ? collider.attachedRigidbody : null;
        public GameObject gameObject => rigidbody ? rigidbody.gameObject : collider?.gameObject;
        public Transform transform => gameObject?.transform;
        public Vector3 relativeVelocity { get; internal set; }
        public ContactPoint[] contacts { get; internal set; } = new ContactPoint[0];
    }

    /// <summary>A collider: its world bounds are the box of its own shape, placed by its transform.</summary>
    public class Collider : Component
    {
        bool on = true;
        public bool enabled { get => on; set => on = value; }
        public bool isTrigger;
        public Rigidbody attachedRigidbody => go ? GetComponentInParent<Rigidbody>() : null;
        internal virtual Bounds LocalBox => new Bounds(Vector3.zero, Vector3.one);
        /// <summary>
        /// A rotated SphereCollider's box grows here: a sphere of radius 0.5 turned 45° about Y
        /// comes out about 1.41 wide, since each extent of 0.5 adds 0.707 × 0.5 twice. Unity keeps
        /// a sphere's bounds a cube of its diameter whatever the rotation.
        /// </summary>
        public virtual Bounds bounds
        {
            get
            {
                Transform t = transform;
                Bounds local = LocalBox;
                Quaternion r = t.rotation;
                Vector3 e = Vector3.Scale(t.lossyScale, local.extents), size = Vector3.zero;
                Vector3[] axes = { r * Vector3.right, r * Vector3.up, r * Vector3.forward };
                for (int i = 0; i < 3; i++)
                    for (int a = 0; a < 3; a++) size[i] += 2f * Math.Abs(axes[a][i] * e[a]);
                return new Bounds(t.TransformPoint(local.center), size);
            }
        }
        internal Vector3 Velocity => this is CharacterController cc ? cc.velocity : attachedRigidbody ? attachedRigidbody.velocity : Vector3.zero;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero, size = Vector3.one;
        internal override Bounds LocalBox => new Bounds(center, size);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        internal override Bounds LocalBox => new Bounds(center, Vector3.one * (2f * radius));
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f, height = 2f;
        /// <summary>The axis of the capsule: 0 = X, 1 = Y, 2 = Z.</summary>
        public int direction = 1;
        internal override Bounds LocalBox
        {
            get
            {
                Vector3 size = Vector3.one * (2f * radius);
                size[direction] = Math.Max(height, 2f * radius);
                return new Bounds(center, size);
            }
        }
    }

    /// <summary>Keeps its mesh; its bounds are a unit box.</summary>
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1f, drag, angularDrag = 0.05f, maxAngularVelocity = 7f;
        public bool isKinematic, useGravity = true;
        Vector3 pendingV, pendingW;

        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        public void AddForce(Vector3 force, ForceMode mode) => pendingV += Change(force, mode);
        public void AddTorque(Vector3 torque) => AddTorque(torque, ForceMode.Force);
        public void AddTorque(Vector3 torque, ForceMode mode) => pendingW += Change(torque, mode);
        public void AddRelativeTorque(Vector3 torque) => AddRelativeTorque(torque, ForceMode.Force);
        public void AddRelativeTorque(Vector3 torque, ForceMode mode) => AddTorque(transform.TransformDirection(torque), mode);
        Vector3 Change(Vector3 f, ForceMode mode) =>
            mode == ForceMode.Force ? f * (Time.fixedDeltaTime / mass) :
            mode == ForceMode.Acceleration ? f * Time.fixedDeltaTime :
            mode == ForceMode.Impulse ? f / mass : f;

        /// <summary>One fixed step: forces, gravity and drag change the velocity, which moves the body
        /// (a body held by a joint follows what it is joined to).</summary>
        internal void Integrate(float dt)
        {
            Vector3 dv = pendingV, dw = pendingW;
            pendingV = pendingW = Vector3.zero;
            if (isKinematic) return;
            var joint = GetComponent<Joint>();
            if (joint) { joint.Hold(); velocity = joint.connectedBody ? joint.connectedBody.velocity : Vector3.zero; return; }
            velocity = (velocity + dv + (useGravity ? Physics.gravity * dt : Vector3.zero)) * Mathf.Clamp01(1f - drag * dt);
            angularVelocity = Vector3.ClampMagnitude((angularVelocity + dw) * Mathf.Clamp01(1f - angularDrag * dt), maxAngularVelocity);
            transform.position += velocity * dt;
            float turn = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
            if (turn > 1e-6f) transform.rotation = Quaternion.AngleAxis(turn, angularVelocity) * transform.rotation;
        }
    }

    /// <summary>Holds its body at the pose it had relative to connectedBody (or to the world) when joined.</summary>
    public class Joint : Component
    {
        public Rigidbody connectedBody;
        Rigidbody heldTo;
        bool held;
        Vector3 offset;
        Quaternion turn;
        internal void Hold()
        {
            Transform anchor = connectedBody ? connectedBody.transform : null;
            if (!held || heldTo != connectedBody)
            {
                held = true; heldTo = connectedBody;
                offset = anchor ? anchor.InverseTransformPoint(transform.position) : transform.position;
                turn = anchor ? Quaternion.Inverse(anchor.rotation) * transform.rotation : transform.rotation;
            }
            transform.position = anchor ? anchor.TransformPoint(offset) : offset;
            transform.rotation = anchor ? anchor.rotation * turn : turn;
        }
    }

    public class FixedJoint : Joint { }

    /// <summary>Moves by Move without sliding: it only keeps from sinking below the ground it finds under it.</summary>
    public class CharacterController : Collider
    {
        public Vector3 center = Vector3.zero;
        public float height = 2f, radius = 0.5f, slopeLimit = 45f, stepOffset = 0.3f, skinWidth = 0.08f;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        /// <summary>
        /// Only Below is ever set, because Move blocks nothing sideways or upward; Unity also
        /// reports Sides and Above when the capsule hits walls or ceilings.
        /// </summary>
        public CollisionFlags collisionFlags { get; private set; }

        /// <summary>An upright capsule's box, whatever the rotation.</summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z));
                return new Bounds(transform.TransformPoint(center), new Vector3(2 * r, Math.Max(height * Math.Abs(s.y), 2 * r), 2 * r));
            }
        }

        public CollisionFlags Move(Vector3 motion)
        {
            if (!enabled || !gameObject.activeInHierarchy)
            {
                Debug.LogError("CharacterController.Move called on inactive controller");
                return CollisionFlags.None;
            }
            Bounds b = bounds;
            var flags = CollisionFlags.None;
            float lift = Math.Max(stepOffset, skinWidth);
            Vector3 feet = new Vector3(b.center.x + motion.x, b.min.y, b.center.z + motion.z);
            if (motion.y <= 0 && Ground(feet + Vector3.up * lift, lift - motion.y, out RaycastHit hit) && hit.point.y >= b.min.y + motion.y)
            {
                motion.y = hit.point.y - b.min.y;
                flags |= CollisionFlags.Below;
            }
            transform.position += motion;
            feet.y = b.min.y + motion.y;
            isGrounded = (flags & CollisionFlags.Below) != 0 || Ground(feet + Vector3.up * skinWidth, 2 * skinWidth + 0.1f, out _);
            if (Time.deltaTime > 0) velocity = motion / Time.deltaTime;
            return collisionFlags = flags;
        }

        /// <summary>The nearest solid collider below, not counting this controller's own object and children.</summary>
        bool Ground(Vector3 origin, float length, out RaycastHit nearest)
        {
            nearest = default;
            bool any = false;
            foreach (var h in Physics.Cast(origin, Vector3.down, length, Physics.AllLayers))
                if (!h.collider.isTrigger && !h.collider.transform.IsChildOf(transform) && (!any || h.distance < nearest.distance))
                {
                    nearest = h; any = true;
                }
            return any;
        }
    }

    public static partial class Physics
    {
        internal const int AllLayers = ~0;
        /// <summary>Every layer but 2, "Ignore Raycast".</summary>
        internal const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(origin, direction, out _, maxDistance, layerMask);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            bool any = false;
            foreach (var h in Cast(origin, direction, maxDistance, layerMask))
                if (!any || h.distance < hitInfo.distance) { hitInfo = h; any = true; }
            return any;
        }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Cast(origin, direction, maxDistance, layerMask).ToArray();
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            RaycastAll(ray.origin, ray.direction, maxDistance, layerMask);

        /// <summary>Colliders whose bounds come within radius of the position (triggers too).</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers) =>
            Colliders().Where(c => InMask(c, layerMask) && c.bounds.SqrDistance(position) <= radius * radius).ToArray();

        static IEnumerable<Collider> Colliders() => EngineHost.Live<Collider>().Where(c => c.enabled);
        static bool InMask(Collider c, int mask) => (mask & (1 << c.gameObject.layer)) != 0;

        /// <summary>Every enabled collider (triggers too) whose bounds the ray enters within maxDistance;
        /// a collider the ray starts inside is not hit, as in Unity.</summary>
        internal static IEnumerable<RaycastHit> Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            var ray = new Ray(origin, direction);
            if (ray.direction == Vector3.zero) yield break;
            foreach (var c in Colliders())
            {
                if (!InMask(c, layerMask)) continue;
                Bounds b = c.bounds;
                if (Inside(b, origin) || !b.IntersectRay(ray, out float d) || d > maxDistance) continue;
                Vector3 p = ray.GetPoint(d);
                yield return new RaycastHit { point = p, normal = FaceNormal(b, p), distance = d, collider = c };
            }
        }

        static bool Inside(Bounds b, Vector3 p)
        {
            for (int i = 0; i < 3; i++) if (p[i] <= b.min[i] + 1e-4f || p[i] >= b.max[i] - 1e-4f) return false;
            return true;
        }

        static Vector3 FaceNormal(Bounds b, Vector3 p)
        {
            Vector3 d = p - b.center, n = Vector3.zero;
            int axis = 0;
            for (int i = 1; i < 3; i++)
                if (Math.Abs(d[i]) / Math.Max(b.extents[i], 1e-6f) > Math.Abs(d[axis]) / Math.Max(b.extents[axis], 1e-6f)) axis = i;
            n[axis] = d[axis] >= 0 ? 1 : -1;
            return n;
        }

        /// <summary>The smallest move that takes box a out of box b.</summary>
        static Vector3 Separation(Bounds a, Bounds b)
        {
            Vector3 best = Vector3.zero;
            float len = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float up = b.max[i] - a.min[i], down = a.max[i] - b.min[i];
                float m = up < down ? up : -down;
                if (Math.Abs(m) < len) { len = Math.Abs(m); best = Vector3.zero; best[i] = m; }
            }
            return best;
        }

        const float ContactOffset = 0.01f;
        static Dictionary<(Collider, Collider), bool> touching = new Dictionary<(Collider, Collider), bool>();

        static bool Dynamic(Rigidbody rb) => rb && !rb.isKinematic;

        internal static void Step(float dt)
        {
            foreach (var rb in EngineHost.Live<Rigidbody>().ToArray()) rb.Integrate(dt);
            var cols = Colliders().ToArray();
            Contacts(cols);
            Separate(cols);
        }

        /// <summary>Finds the overlapping pairs and sends Enter (new), Stay (still) and Exit (ended, or a side
        /// gone) to both sides. Triggers need a Rigidbody or CharacterController on one side; collisions a
        /// non-kinematic Rigidbody.</summary>
        static void Contacts(Collider[] cols)
        {
            var now = new Dictionary<(Collider, Collider), bool>();
            var bodies = cols.Select(c => c.attachedRigidbody).ToArray();
            var boxes = cols.Select(c => c.bounds).ToArray();
            for (int i = 0; i < cols.Length; i++)
                for (int j = i + 1; j < cols.Length; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    Rigidbody ra = bodies[i], rb = bodies[j];
                    if (ra && ra == rb) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    bool moving = trigger ? ra || rb || a is CharacterController || b is CharacterController : Dynamic(ra) || Dynamic(rb);
                    if (!moving) continue;
                    Bounds ba = boxes[i];
                    if (!trigger) ba.extents += Vector3.one * ContactOffset;
                    if (ba.Intersects(boxes[j])) now[a.id < b.id ? (a, b) : (b, a)] = trigger;
                }
            foreach (var pair in touching)
                if (!now.TryGetValue(pair.Key, out bool t) || t != pair.Value) Notify(pair.Key, pair.Value, "Exit");
            var before = touching;
            touching = now;
            foreach (var pair in now)
                Notify(pair.Key, pair.Value, before.TryGetValue(pair.Key, out bool t) && t == pair.Value ? "Stay" : "Enter");
        }

        static void Notify((Collider a, Collider b) pair, bool trigger, string phase)
        {
            Tell(pair.a, pair.b, trigger, phase);
            Tell(pair.b, pair.a, trigger, phase);
        }

        /// <summary>Sends the message to the scripts on the collider's object and on its Rigidbody's object
        /// (disabled scripts too, as Unity does).</summary>
        static void Tell(Collider self, Collider other, bool trigger, string phase)
        {
            if (!self || !self.gameObject.activeInHierarchy) return;
            object arg = other;
            if (!trigger)
            {
                Bounds a = self.bounds, b = other ? other.bounds : self.bounds;
                Vector3 normal = Separation(a, b).normalized;
                var contact = new ContactPoint
                {
                    point = (Vector3.Max(a.min, b.min) + Vector3.Min(a.max, b.max)) * 0.5f,
                    normal = normal == Vector3.zero ? (a.center - b.center).normalized : normal,
                    thisCollider = self, otherCollider = other
                };
                arg = new Collision { collider = other, relativeVelocity = (other ? other.Velocity : Vector3.zero) - self.Velocity, contacts = new[] { contact } };
            }
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
            EngineHost.Send(self.gameObject, message, arg);
            var body = self.attachedRigidbody;
            if (body && body.gameObject != self.gameObject && body.gameObject.activeInHierarchy) EngineHost.Send(body.gameObject, message, arg);
        }

        /// <summary>Pushes non-kinematic bodies out of the solid colliders that do not move by physics
        /// (not those of the same object tree), and stops their velocity into them: things come to rest.</summary>
        static void Separate(Collider[] cols)
        {
            // Two non-kinematic bodies that overlap are never pushed apart here; Unity's solver
            // separates them.
            foreach (var a in cols)
            {
                var body = a.attachedRigidbody;
                if (!a || a.isTrigger || !Dynamic(body) || body.GetComponent<Joint>()) continue;
                foreach (var b in cols)
                {
                    if (!b || b.isTrigger || Dynamic(b.attachedRigidbody) || b.transform.root == a.transform.root) continue;
                    Bounds ba = a.bounds, bb = b.bounds;
                    if (!ba.Intersects(bb)) continue;
                    Vector3 push = Separation(ba, bb);
                    body.transform.position += push;
                    Vector3 v = body.velocity;
                    // Only the part of the velocity that points into the surface is zeroed. The
                    // part along the surface is kept, with no friction, unlike Unity's default
                    // physics material, so a body sliding on the ground slows only by drag.
                    for (int i = 0; i < 3; i++) if (push[i] * v[i] < 0) v[i] = 0;
                    body.velocity = v;
                }
            }
        }
    }
}
