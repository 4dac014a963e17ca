// Stand-in for Unity's physics, plain and axis-aligned: collider boxes from the transform (no rotation), trigger and
// collision messages, raycasts with layer masks, CharacterController.Move stopping on solid colliders, simple rigidbodies.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly Dictionary<string, int> s_Layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
        };
        public int value;
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
        /// <summary>
        /// A name missing from the table is given the first free layer from 8 upward, and that
        /// layer is kept. Unity instead returns -1 for a layer name that is not defined.
        /// </summary>
        public static int NameToLayer(string name)
        {
            int l;
            if (!s_Layers.TryGetValue(name, out l))
            {
                l = 8;
                while (s_Layers.ContainsValue(l)) l++;
                s_Layers[name] = l;
            }
            return l;
        }
        /// <summary>
        /// Because of that, an unknown name adds a bit to the mask here. Unity's GetMask leaves
        /// undefined names out.
        /// </summary>
        public static int GetMask(params string[] names)
        {
            int m = 0;
            foreach (string n in names) m |= 1 << NameToLayer(n);
            return m;
        }
    }

    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
        FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }
    [Flags]
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public class Collision
    {
        public Collider collider;
        public Rigidbody rigidbody;
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public class PhysicMaterial : Object { }

    public class Collider : Component
    {
        bool m_Enabled = true;
        public bool isTrigger;
        public PhysicMaterial material;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        internal bool Live { get { return m_Enabled && !m_Destroyed && gameObject.activeInHierarchy; } }
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
        internal static Vector3 Abs(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }
        public Vector3 ClosestPoint(Vector3 p)
        {
            Bounds b = bounds;
            // The point is clamped into the axis-aligned bounds, so for spheres, capsules and
            // rotated boxes it can lie outside the real shape. Unity uses the collider's actual
            // shape.
            return Vector3.Max(b.min, Vector3.Min(b.max, p));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public override Bounds bounds
        {
            // Rotation only moves the center. The box keeps its scaled size on the world axes,
            // whereas Unity's bounds enclose the rotated box.
            get { return new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(size, transform.lossyScale))); }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = Abs(transform.lossyScale);
                float r = radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z));
                return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * r));
            }
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = Abs(transform.lossyScale);
                return new Bounds(transform.TransformPoint(center), new Vector3(2f * radius * s.x, Mathf.Max(height, 2f * radius) * s.y, 2f * radius * s.z));
            }
        }
    }

    /// <summary>
    /// This acts as a unit BoxCollider and has no mesh at all, unlike Unity's MeshCollider, which
    /// takes its shape from the assigned mesh.
    /// </summary>
    public class MeshCollider : BoxCollider { }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        public CollisionFlags collisionFlags { get; private set; }

        public override Bounds bounds
        {
            get
            {
                Vector3 s = Abs(transform.lossyScale);
                return new Bounds(transform.TransformPoint(center), new Vector3(2f * radius * s.x, Mathf.Max(height, 2f * radius) * s.y, 2f * radius * s.z));
            }
        }

        // a disabled controller stays where it is (its object is moved by something else then)
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 start = transform.position;
            CollisionFlags flags = CollisionFlags.None;
            if (enabled)
            {
                // Each axis is moved on its own, X then Y then Z, against axis-aligned boxes.
                // There is no slope limit, step offset or skin width, unlike Unity's capsule
                // sweep.
                for (int axis = 0; axis < 3; axis++)
                {
                    float d = motion[axis];
                    if (d == 0f) continue;
                    float allowed = Physics.Sweep(this, axis, d);
                    Vector3 p = transform.position;
                    p[axis] += allowed;
                    transform.position = p;
                    if (Mathf.Abs(allowed) < Mathf.Abs(d) - 1E-6f)
                    {
                        if (axis == 1) flags |= d < 0f ? CollisionFlags.Below : CollisionFlags.Above;
                        else flags |= CollisionFlags.Sides;
                    }
                }
            }
            collisionFlags = flags;
            isGrounded = (flags & CollisionFlags.Below) != 0;
            float dt = Time.deltaTime;
            velocity = dt > 0f ? (transform.position - start) / dt : Vector3.zero;
            return flags;
        }

    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public bool useGravity = true;
        public bool isKinematic;
        public bool freezeRotation;
        public RigidbodyConstraints constraints;
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
        /// <summary>
        /// Velocity changes at once here. Unity applies added forces during the next physics step.
        /// </summary>
        public void AddForce(Vector3 f, ForceMode mode)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: velocity += f / mass * Time.fixedDeltaTime; break;
                case ForceMode.Acceleration: velocity += f * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += f / mass; break;
                case ForceMode.VelocityChange: velocity += f; break;
            }
        }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
        public void AddRelativeForce(Vector3 f) { AddForce(transform.rotation * f, ForceMode.Force); }
        public void AddRelativeForce(Vector3 f, ForceMode mode) { AddForce(transform.rotation * f, mode); }
        public void AddTorque(Vector3 t) { AddTorque(t, ForceMode.Force); }
        public void AddTorque(Vector3 t, ForceMode mode)
        {
            if (isKinematic) return;
            angularVelocity += mode == ForceMode.Impulse || mode == ForceMode.VelocityChange ? t / (mode == ForceMode.Impulse ? mass : 1f) : t / mass * Time.fixedDeltaTime;
        }
    }

    public class ConstantForce : Behaviour
    {
        public Vector3 force;
        public Vector3 relativeForce;
        public Vector3 torque;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        public static bool queriesHitTriggers = true;
        public const int DefaultRaycastLayers = -5;
        static readonly HashSet<long> s_Touching = new HashSet<long>();
        // the project's layer collision matrix: the pairs of layers that do not touch (set by the host)
        internal static readonly HashSet<int> s_IgnoredLayers = new HashSet<int>();
        static readonly Dictionary<long, KeyValuePair<Collider, Collider>> s_Pairs = new Dictionary<long, KeyValuePair<Collider, Collider>>();

        internal static void Reset()
        {
            s_Touching.Clear();
            s_Pairs.Clear();
            s_IgnoredLayers.Clear();
            gravity = new Vector3(0f, -9.81f, 0f);
        }

        internal static bool Ignored(Collider a, Collider b)
        {
            return s_IgnoredLayers.Contains(a.gameObject.layer * 32 + b.gameObject.layer);
        }

        static List<Collider> Colliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (GameObject go in Engine.AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components)
                {
                    Collider col = c as Collider;
                    if (col != null && col.Live) list.Add(col);
                }
            }
            return list;
        }

        // how far the controller may move along one axis before touching a solid collider
        internal static float Sweep(CharacterController cc, int axis, float d)
        {
            Bounds b = cc.bounds;
            float allowed = d;
            foreach (Collider other in Colliders())
            {
                if (other == cc || other.isTrigger || other.transform.IsChildOf(cc.transform) || cc.transform.IsChildOf(other.transform) || Ignored(cc, other)) continue;
                Bounds o = other.bounds;
                bool overlapOthers = true;
                for (int k = 0; k < 3; k++)
                {
                    if (k == axis) continue;
                    if (b.max[k] <= o.min[k] + 1E-5f || b.min[k] >= o.max[k] - 1E-5f) { overlapOthers = false; break; }
                }
                if (!overlapOthers) continue;
                if (d > 0f && b.max[axis] <= o.min[axis] + 1E-4f)
                {
                    allowed = Mathf.Min(allowed, o.min[axis] - b.max[axis]);
                }
                else if (d < 0f && b.min[axis] >= o.max[axis] - 1E-4f)
                {
                    allowed = Mathf.Max(allowed, o.max[axis] - b.min[axis]);
                }
            }
            if (d > 0f && allowed < 0f) allowed = 0f;
            if (d < 0f && allowed > 0f) allowed = 0f;
            return allowed;
        }

        static bool HasBody(Collider c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
            {
                if (t.GetComponent<Rigidbody>() != null || t.GetComponent<CharacterController>() != null) return true;
            }
            return false;
        }

        static long Key(Collider a, Collider b)
        {
            int x = a.GetInstanceID(), y = b.GetInstanceID();
            return x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x;
        }

        static void Send(Collider self, string message, object arg)
        {
            Engine.SendPhysicsMessage(self.gameObject, message, arg);
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) Engine.SendPhysicsMessage(rb.gameObject, message, arg);
        }

        internal static void Simulate(float dt)
        {
            foreach (GameObject go in Engine.AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                Rigidbody rb = go.GetComponent<Rigidbody>();
                if (rb != null && !rb.isKinematic) Integrate(rb, dt);
            }
            List<Collider> cols = Colliders();
            HashSet<long> now = new HashSet<long>();
            Dictionary<long, KeyValuePair<Collider, Collider>> pairs = new Dictionary<long, KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < cols.Count; i++)
            {
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    if (a.attachedRigidbody != null && a.attachedRigidbody == b.attachedRigidbody) continue;
                    if (!a.bounds.Intersects(b.bounds) || Ignored(a, b)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (trigger && !(HasBody(a) || HasBody(b))) continue;
                    if (!trigger)
                    {
                        Rigidbody ra = a.attachedRigidbody, rbb = b.attachedRigidbody;
                        bool dynA = ra != null && !ra.isKinematic, dynB = rbb != null && !rbb.isKinematic;
                        if (!dynA && !dynB) continue;
                    }
                    long k = Key(a, b);
                    now.Add(k);
                    pairs[k] = new KeyValuePair<Collider, Collider>(a, b);
                    bool first = !s_Touching.Contains(k);
                    if (trigger)
                    {
                        string msg = first ? "OnTriggerEnter" : "OnTriggerStay";
                        Send(a, msg, b);
                        Send(b, msg, a);
                    }
                    else if (first)
                    {
                        Collision ca = MakeCollision(a, b), cb = MakeCollision(b, a);
                        Resolve(a, b);
                        Send(a, "OnCollisionEnter", ca);
                        Send(b, "OnCollisionEnter", cb);
                    }
                    else
                    {
                        Resolve(a, b);
                    }
                }
            }
            foreach (long k in s_Touching)
            {
                if (now.Contains(k)) continue;
                KeyValuePair<Collider, Collider> p = s_Pairs[k];
                if (!p.Key.Live || !p.Value.Live) continue;
                bool trigger = p.Key.isTrigger || p.Value.isTrigger;
                Send(p.Key, trigger ? "OnTriggerExit" : "OnCollisionExit", trigger ? (object)p.Value : MakeCollision(p.Key, p.Value));
                Send(p.Value, trigger ? "OnTriggerExit" : "OnCollisionExit", trigger ? (object)p.Key : MakeCollision(p.Value, p.Key));
            }
            s_Touching.Clear();
            s_Touching.UnionWith(now);
            s_Pairs.Clear();
            foreach (KeyValuePair<long, KeyValuePair<Collider, Collider>> p in pairs) s_Pairs[p.Key] = p.Value;
        }

        static Collision MakeCollision(Collider self, Collider other)
        {
            Rigidbody rs = self.attachedRigidbody, ro = other.attachedRigidbody;
            Vector3 vs = rs != null ? rs.velocity : Vector3.zero, vo = ro != null ? ro.velocity : Vector3.zero;
            Vector3 point = other.ClosestPoint(self.bounds.center);
            return new Collision
            {
                collider = other,
                rigidbody = ro,
                relativeVelocity = vo - vs,
                contacts = new[] { new ContactPoint { point = point, normal = (self.bounds.center - point).normalized } }
            };
        }

        // push the dynamic body out of the other along the axis of least overlap and stop it on that axis
        static void Resolve(Collider a, Collider b)
        {
            Rigidbody ra = a.attachedRigidbody;
            Collider mover = a, fixedOne = b;
            if (ra == null || ra.isKinematic) { mover = b; fixedOne = a; }
            Rigidbody rb = mover.attachedRigidbody;
            if (rb == null || rb.isKinematic) return;
            Bounds m = mover.bounds, f = fixedOne.bounds;
            int axis = -1;
            float best = float.MaxValue, push = 0f;
            for (int k = 0; k < 3; k++)
            {
                float up = f.max[k] - m.min[k], down = m.max[k] - f.min[k];
                float o = Mathf.Min(up, down);
                if (o < best) { best = o; axis = k; push = up < down ? up : -down; }
            }
            if (axis < 0) return;
            Vector3 p = rb.transform.position;
            p[axis] += push;
            rb.transform.position = p;
            Vector3 v = rb.velocity;
            if (v[axis] * push < 0f) { v[axis] = 0f; rb.velocity = v; }
        }

        static void Integrate(Rigidbody rb, float dt)
        {
            Vector3 v = rb.velocity;
            if (rb.useGravity) v += gravity * dt;
            ConstantForce cf = rb.GetComponent<ConstantForce>();
            // Only force and relativeForce are applied; the torque field is never read. Unity's
            // ConstantForce also applies torque.
            if (cf != null && cf.enabled) v += (cf.force + rb.transform.rotation * cf.relativeForce) / rb.mass * dt;
            v *= Mathf.Clamp01(1f - rb.drag * dt);
            RigidbodyConstraints c = rb.constraints;
            if ((c & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
            if ((c & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
            if ((c & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
            rb.velocity = v;
            rb.transform.position += v * dt;
            Vector3 w = rb.angularVelocity;
            if (rb.freezeRotation) w = Vector3.zero;
            if ((c & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0f;
            if ((c & RigidbodyConstraints.FreezeRotationY) != 0) w.y = 0f;
            if ((c & RigidbodyConstraints.FreezeRotationZ) != 0) w.z = 0f;
            rb.angularVelocity = w * Mathf.Clamp01(1f - rb.angularDrag * dt);
            if (w.sqrMagnitude > 0f) rb.transform.rotation = Quaternion.AngleAxis(w.magnitude * Mathf.Rad2Deg * dt, w) * rb.transform.rotation;
        }

        // ---------------------------------------------------------------- queries
        public static bool Raycast(Vector3 origin, Vector3 direction)
        {
            RaycastHit h; return Raycast(origin, direction, out h, float.PositiveInfinity, DefaultRaycastLayers);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            RaycastHit h; return Raycast(origin, direction, out h, maxDistance, DefaultRaycastLayers);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            RaycastHit h; return Raycast(origin, direction, out h, maxDistance, layerMask);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
        {
            return Raycast(origin, direction, out hit, float.PositiveInfinity, DefaultRaycastLayers);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            return Raycast(origin, direction, out hit, maxDistance, DefaultRaycastLayers);
        }
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            return Raycast(ray.origin, ray.direction, out hit, maxDistance, layerMask);
        }
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            return Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity, DefaultRaycastLayers);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            RaycastHit[] all = RaycastAll(origin, direction, maxDistance, layerMask);
            hit = default(RaycastHit);
            if (all.Length == 0) return false;
            hit = all[0];
            return true;
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            Vector3 dir = direction.normalized;
            foreach (Collider c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.isTrigger && !queriesHitTriggers) continue;
                float t; Vector3 n;
                if (RayBox(origin, dir, c.bounds, out t, out n) && t <= maxDistance)
                {
                    hits.Add(new RaycastHit { collider = c, distance = t, point = origin + dir * t, normal = n });
                }
            }
            // Hits are sorted nearest first here, while Unity returns RaycastAll hits in no set
            // order.
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            return RaycastAll(ray.origin, ray.direction, maxDistance, layerMask);
        }

        static bool RayBox(Vector3 o, Vector3 d, Bounds b, out float t, out Vector3 normal)
        {
            // Because tmin starts at 0, an origin inside a box gives a hit at distance 0 with a
            // zero normal. Unity's raycasts do not detect colliders that contain the origin.
            float tmin = 0f, tmax = float.PositiveInfinity;
            normal = Vector3.zero;
            t = 0f;
            for (int k = 0; k < 3; k++)
            {
                if (Mathf.Abs(d[k]) < 1E-9f)
                {
                    if (o[k] < b.min[k] || o[k] > b.max[k]) return false;
                    continue;
                }
                float t1 = (b.min[k] - o[k]) / d[k], t2 = (b.max[k] - o[k]) / d[k];
                float sign = -1f;
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; sign = 1f; }
                if (t1 > tmin) { tmin = t1; normal = Vector3.zero; normal[k] = sign; }
                tmax = Mathf.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            t = tmin;
            return true;
        }

    }
}
