// Stand-in for the Unity engine (UnityEngine.Physics and the colliders): colliders are boxes, spheres and
// capsules in world space; ray, sphere and line casts test them with layer masks; trigger colliders send
// OnTriggerEnter/OnTriggerExit each physics step; a CharacterController moves until it meets a collider;
// a Rigidbody integrates its velocity and gravity. There is no collision response beyond that.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum CollisionFlags
    {
        None = 0,
        Sides = 1,
        Above = 2,
        Below = 4
    }

    public enum ForceMode
    {
        Force = 0,
        Acceleration = 5,
        Impulse = 1,
        VelocityChange = 2
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;

        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get { return m_Collider; } }
        /// <summary>
        /// Unity gives the attached Rigidbody's transform when the hit collider has one. This stub
        /// always gives the collider's own transform.
        /// </summary>
        public Transform transform { get { return m_Collider == null ? null : m_Collider.transform; } }
    }

    public struct LayerMask
    {
        static readonly string[] s_BuiltinNames = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

        int m_Mask;

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { LayerMask m = new LayerMask(); m.m_Mask = intVal; return m; }

        /// <summary>
        /// Only the built-in layer names are listed, so a layer named in a project's settings gives
        /// -1 here. Unity returns that layer's index.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(s_BuiltinNames, layerName);
        }
    }

    public abstract class Collider : Component
    {
        internal bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger { get; set; }

        internal bool Live { get { return !m_Destroyed && m_Enabled && (object)m_GameObject != null && m_GameObject.activeInHierarchy; } }

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        /// <summary>
        /// This is the axis-aligned box around the eight world corners of the shape's local box.
        /// For a rotated sphere or capsule that is larger than Unity's bounds, which fit the shape
        /// itself.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                Bounds b = new Bounds(Corner(0), Vector3.zero);
                for (int i = 1; i < 8; i++) b.Encapsulate(Corner(i));
                return b;
            }
        }

        // World-space corners of the local box that holds the shape.
        Vector3 Corner(int i)
        {
            Vector3 c = LocalCenter, e = LocalExtents;
            return transform.TransformPoint(c + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z));
        }

        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual Vector3 LocalExtents { get { return Vector3.zero; } }

        // Ray against the shape grown by `inflate` (a sphere sweep); the ray direction is normalized.
        internal virtual bool Cast(Ray ray, float inflate, float maxDistance, out RaycastHit hit)
        {
            return CastBox(ray, LocalCenter, LocalExtents, inflate, maxDistance, out hit);
        }

        /// <summary>
        /// For a sphere cast, the box is grown by the radius on each axis and keeps square corners.
        /// Near an edge or corner this can report a hit that Unity's exact rounded sweep would
        /// miss.
        /// </summary>
        internal bool CastBox(Ray ray, Vector3 center, Vector3 extents, float inflate, float maxDistance, out RaycastHit hit)
        {
            hit = new RaycastHit();
            Transform t = transform;
            Vector3 scale = t.lossyScale;
            Vector3 worldExtents = new Vector3(Math.Abs(extents.x * scale.x), Math.Abs(extents.y * scale.y), Math.Abs(extents.z * scale.z));
            worldExtents += new Vector3(inflate, inflate, inflate);
            Quaternion inv = Quaternion.Inverse(t.rotation);
            Vector3 origin = inv * (ray.origin - t.TransformPoint(center));
            Vector3 dir = inv * ray.direction;
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            int axis = -1;
            float sign = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dir[i]) < 1E-9f)
                {
                    if (origin[i] < -worldExtents[i] || origin[i] > worldExtents[i]) return false;
                    continue;
                }
                float t1 = (-worldExtents[i] - origin[i]) / dir[i];
                float t2 = (worldExtents[i] - origin[i]) / dir[i];
                float s = -1f;
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; s = 1f; }
                if (t1 > tMin) { tMin = t1; axis = i; sign = s; }
                tMax = Math.Min(tMax, t2);
                if (tMin > tMax) return false;
            }
            if (axis < 0 || tMin < 0f || tMin > maxDistance) return false;
            Vector3 localNormal = Vector3.zero;
            localNormal[axis] = sign;
            hit.m_Collider = this;
            hit.distance = tMin;
            hit.normal = t.rotation * localNormal;
            hit.point = ray.GetPoint(tMin) - hit.normal * inflate;
            return true;
        }

        internal static bool CastSphere(Collider owner, Ray ray, Vector3 center, float radius, float maxDistance, out RaycastHit hit)
        {
            hit = new RaycastHit();
            Vector3 m = ray.origin - center;
            float b = Vector3.Dot(m, ray.direction);
            float c = Vector3.Dot(m, m) - radius * radius;
            if (c > 0f && b > 0f) return false;
            float disc = b * b - c;
            if (disc < 0f || c <= 0f) return false;
            float dist = -b - (float)Math.Sqrt(disc);
            if (dist < 0f || dist > maxDistance) return false;
            hit.m_Collider = owner;
            hit.distance = dist;
            Vector3 p = ray.GetPoint(dist);
            hit.normal = (p - center).normalized;
            hit.point = p;
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalExtents { get { return size * 0.5f; } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalExtents { get { return new Vector3(radius, radius, radius); } }

        internal float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        }

        internal override bool Cast(Ray ray, float inflate, float maxDistance, out RaycastHit hit)
        {
            bool found = CastSphere(this, ray, transform.TransformPoint(center), WorldRadius + inflate, maxDistance, out hit);
            if (found) hit.point -= hit.normal * inflate;
            return found;
        }
    }

    /// <summary>
    /// Casts against this collider hit the box around sharedMesh's bounds, not the mesh's triangles
    /// as in Unity.
    /// </summary>
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }

        internal override Vector3 LocalCenter { get { return sharedMesh == null ? Vector3.zero : sharedMesh.bounds.center; } }
        internal override Vector3 LocalExtents { get { return sharedMesh == null ? Vector3.zero : sharedMesh.bounds.extents; } }
    }

    /// <summary>
    /// Only terrainData.size is read, so the terrain acts as a flat rectangle at the object's
    /// height. Unity collides with the heightmap surface.
    /// </summary>
    public class TerrainCollider : Collider
    {
        public TerrainData terrainData { get; set; }

        internal override Vector3 LocalCenter { get { return terrainData == null ? Vector3.zero : new Vector3(terrainData.size.x, 0f, terrainData.size.z) * 0.5f; } }
        internal override Vector3 LocalExtents { get { return terrainData == null ? Vector3.zero : new Vector3(terrainData.size.x * 0.5f, 0f, terrainData.size.z * 0.5f); } }
    }

    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float height { get; set; } = 2f;
        public float radius { get; set; } = 0.5f;
        public float slopeLimit { get; set; } = 45f;
        public float stepOffset { get; set; } = 0.3f;
        public float skinWidth { get; set; } = 0.08f;
        public Vector3 velocity { get; private set; }
        public bool isGrounded { get; private set; }

        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalExtents { get { return new Vector3(radius, Math.Max(height * 0.5f, radius), radius); } }

        // World centres of the capsule's end spheres.
        internal void Ends(out Vector3 bottom, out Vector3 top, out float worldRadius)
        {
            Vector3 s = transform.lossyScale;
            worldRadius = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z));
            float half = Math.Max(height * Math.Abs(s.y) * 0.5f - worldRadius, 0f);
            Vector3 c = transform.TransformPoint(center);
            bottom = c - Vector3.up * half;
            top = c + Vector3.up * half;
        }

        internal override bool Cast(Ray ray, float inflate, float maxDistance, out RaycastHit hit)
        {
            Ends(out Vector3 bottom, out Vector3 top, out float r);
            hit = new RaycastHit();
            bool found = false;
            float best = maxDistance;
            // The capsule is the union of two spheres and the cylinder between them.
            foreach (Vector3 end in new[] { bottom, top })
            {
                if (CastSphere(this, ray, end, r + inflate, best, out RaycastHit h)) { hit = h; best = h.distance; found = true; }
            }
            Vector3 axis = top - bottom;
            float len = axis.magnitude;
            if (len > 1E-5f)
            {
                Vector3 a = axis / len;
                Vector3 d = ray.direction - a * Vector3.Dot(ray.direction, a);
                Vector3 m = (ray.origin - bottom) - a * Vector3.Dot(ray.origin - bottom, a);
                float qa = Vector3.Dot(d, d), qb = Vector3.Dot(m, d), qc = Vector3.Dot(m, m) - (r + inflate) * (r + inflate);
                float disc = qb * qb - qa * qc;
                if (qa > 1E-9f && disc >= 0f && qc > 0f)
                {
                    float dist = (-qb - (float)Math.Sqrt(disc)) / qa;
                    Vector3 p = ray.GetPoint(dist);
                    float along = Vector3.Dot(p - bottom, a);
                    if (dist >= 0f && dist <= best && along >= 0f && along <= len)
                    {
                        Vector3 onAxis = bottom + a * along;
                        hit.m_Collider = this;
                        hit.distance = dist;
                        hit.normal = (p - onAxis).normalized;
                        hit.point = p;
                        found = true;
                    }
                }
            }
            if (found) hit.point -= hit.normal * inflate;
            return found;
        }

        /// <summary>
        /// slopeLimit and stepOffset are not read. The controller never climbs steps or refuses
        /// steep slopes, as Unity's does. It sweeps its end spheres and slides along what it meets,
        /// for at most three passes.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 start = transform.position;
            CollisionFlags flags = CollisionFlags.None;
            Vector3 remaining = motion;
            for (int iteration = 0; iteration < 3 && remaining.sqrMagnitude > 1E-12f; iteration++)
            {
                float dist = remaining.magnitude;
                Vector3 dir = remaining / dist;
                Ends(out Vector3 bottom, out Vector3 top, out float r);
                RaycastHit best = new RaycastHit();
                bool blocked = false;
                foreach (Vector3 origin in new[] { bottom, top })
                {
                    if (Physics.CastFirst(new Ray(origin, dir), r, dist + skinWidth, Physics.AllLayers, this, false, out RaycastHit h)
                        && (!blocked || h.distance < best.distance))
                    {
                        best = h;
                        blocked = true;
                    }
                }
                if (!blocked)
                {
                    transform.position += remaining;
                    break;
                }
                float travel = Math.Max(0f, best.distance - skinWidth);
                transform.position += dir * travel;
                if (best.normal.y > 0.5f) flags |= CollisionFlags.Below;
                else if (best.normal.y < -0.5f) flags |= CollisionFlags.Above;
                else flags |= CollisionFlags.Sides;
                ControllerColliderHit report = new ControllerColliderHit(this, best.collider, best.point, best.normal, dir, dist);
                gameObject.SendMessage("OnControllerColliderHit", report, SendMessageOptions.DontRequireReceiver);
                remaining = Vector3.ProjectOnPlane(remaining - dir * travel, best.normal);
            }
            isGrounded = (flags & CollisionFlags.Below) != 0;
            float dt = Time.deltaTime;
            velocity = dt > 0f ? (transform.position - start) / dt : Vector3.zero;
            return flags;
        }
    }

    public class ControllerColliderHit
    {
        internal ControllerColliderHit(CharacterController controller, Collider collider, Vector3 point, Vector3 normal, Vector3 moveDirection, float moveLength)
        {
            this.controller = controller;
            this.collider = collider;
            this.point = point;
            this.normal = normal;
            this.moveDirection = moveDirection;
            this.moveLength = moveLength;
        }

        public CharacterController controller { get; }
        public Collider collider { get; }
        public Vector3 point { get; }
        public Vector3 normal { get; }
        public Vector3 moveDirection { get; }
        public float moveLength { get; }
    }

    public class Rigidbody : Component
    {
        [NonSerialized] Vector3 m_Force;
        [NonSerialized] Vector3 m_Torque;

        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public float sleepThreshold { get; set; } = 0.005f;
        public float sleepVelocity { get; set; } = 0.14f;
        public float sleepAngularVelocity { get; set; } = 0.14f;

        /// <summary>
        /// Bodies never sleep in this stub, so WakeUp does nothing and the sleep settings are never
        /// read.
        /// </summary>
        public void WakeUp() { }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: m_Force += force / Math.Max(mass, 1E-6f); break;
                case ForceMode.Acceleration: m_Force += force; break;
                case ForceMode.Impulse: velocity += force / Math.Max(mass, 1E-6f); break;
                case ForceMode.VelocityChange: velocity += force; break;
            }
        }

        public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.TransformDirection(force), mode); }

        /// <summary>
        /// Torque goes straight into angular velocity or angular acceleration, with mass and
        /// inertia ignored. For Force and Impulse, Unity divides by the inertia tensor, so spins
        /// differ from Unity for those modes.
        /// </summary>
        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            if (mode == ForceMode.Impulse || mode == ForceMode.VelocityChange) angularVelocity += torque;
            else m_Torque += torque;
        }

        internal void Integrate(float dt)
        {
            if (isKinematic)
            {
                m_Force = m_Torque = Vector3.zero;
                return;
            }
            velocity += (m_Force + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
            angularVelocity += m_Torque * dt;
            m_Force = m_Torque = Vector3.zero;
            transform.position += velocity * dt;
            if (angularVelocity.sqrMagnitude > 1E-12f)
            {
                transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
            }
        }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 4;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        static readonly List<Collider> s_Colliders = new List<Collider>();
        static readonly List<Rigidbody> s_Bodies = new List<Rigidbody>();
        static readonly HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

        internal static void ResetWorld()
        {
            s_Colliders.Clear();
            s_Bodies.Clear();
            s_Touching.Clear();
        }

        internal static void Add(Component c)
        {
            if (c is Collider col) s_Colliders.Add(col);
            else if (c is Rigidbody rb) s_Bodies.Add(rb);
        }

        internal static void Remove(Component c)
        {
            if (c is Collider col) s_Colliders.Remove(col);
            else if (c is Rigidbody rb) s_Bodies.Remove(rb);
        }

        static IEnumerable<RaycastHit> CastAll(Ray ray, float inflate, float maxDistance, int layerMask, Collider ignore, bool triggers)
        {
            foreach (Collider c in s_Colliders.ToArray())
            {
                if (!c.Live || (object)c == ignore || ((1 << c.gameObject.layer) & layerMask) == 0) continue;
                if (!triggers && c.isTrigger) continue;
                if (c.Cast(ray, inflate, maxDistance, out RaycastHit hit)) yield return hit;
            }
        }

        internal static bool CastFirst(Ray ray, float inflate, float maxDistance, int layerMask, Collider ignore, bool triggers, out RaycastHit best)
        {
            best = new RaycastHit();
            bool found = false;
            foreach (RaycastHit hit in CastAll(ray, inflate, maxDistance, layerMask, ignore, triggers))
            {
                if (!found || hit.distance < best.distance) { best = hit; found = true; }
            }
            return found;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { return Raycast(origin, direction, out _, maxDistance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(origin, direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers); }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return CastFirst(new Ray(origin, direction), 0f, maxDistance, layerMask, null, true, out hitInfo);
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            return new List<RaycastHit>(CastAll(new Ray(origin, direction), 0f, maxDistance, layerMask, null, true)).ToArray();
        }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return CastFirst(new Ray(origin, direction), radius, maxDistance, layerMask, null, true, out hitInfo);
        }

        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance)
        {
            return SphereCastAll(origin, radius, direction, maxDistance, DefaultRaycastLayers);
        }

        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask)
        {
            return new List<RaycastHit>(CastAll(new Ray(origin, direction), radius, maxDistance, layerMask, null, true)).ToArray();
        }

        public static bool Linecast(Vector3 start, Vector3 end) { return Linecast(start, end, DefaultRaycastLayers); }

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask)
        {
            Vector3 d = end - start;
            return CastFirst(new Ray(start, d), 0f, d.magnitude, layerMask, null, true, out _);
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            Vector3 d = end - start;
            return CastFirst(new Ray(start, d), 0f, d.magnitude, DefaultRaycastLayers, null, true, out hitInfo);
        }

        // One physics step: bodies move, then trigger contacts are updated.
        internal static void Simulate(float dt)
        {
            foreach (Rigidbody rb in s_Bodies.ToArray())
            {
                if (!rb.m_Destroyed && rb.gameObject.activeInHierarchy) rb.Integrate(dt);
            }
            UpdateTriggers();
        }

        static bool HasBody(Collider c)
        {
            return c is CharacterController || c.attachedRigidbody != null;
        }

        /// <summary>
        /// Overlap is tested on the axis-aligned bounds boxes, not the shapes, so round colliders
        /// touch sooner than in Unity. No OnTriggerStay is sent, whereas Unity sends it each step
        /// while a pair overlaps.
        /// </summary>
        static void UpdateTriggers()
        {
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            Collider[] all = s_Colliders.ToArray();
            foreach (Collider trigger in all)
            {
                if (!trigger.isTrigger || !trigger.Live) continue;
                Bounds tb = trigger.bounds;
                foreach (Collider other in all)
                {
                    if ((object)other == trigger || !other.Live || other.gameObject == trigger.gameObject) continue;
                    if (other.isTrigger && now.Contains((other, trigger))) continue;
                    if (!HasBody(trigger) && !HasBody(other)) continue;
                    if (tb.Intersects(other.bounds)) now.Add((trigger, other));
                }
            }
            foreach ((Collider, Collider) pair in now)
            {
                if (!s_Touching.Contains(pair)) Notify(pair, "OnTriggerEnter");
            }
            foreach ((Collider, Collider) pair in s_Touching)
            {
                if (!now.Contains(pair)) Notify(pair, "OnTriggerExit");
            }
            s_Touching.Clear();
            s_Touching.UnionWith(now);
        }

        static void Notify((Collider trigger, Collider other) pair, string message)
        {
            if (Object.IsAlive(pair.trigger.gameObject)) pair.trigger.gameObject.SendMessage(message, pair.other, SendMessageOptions.DontRequireReceiver);
            if (Object.IsAlive(pair.other.gameObject)) pair.other.gameObject.SendMessage(message, pair.trigger, SendMessageOptions.DontRequireReceiver);
        }
    }

    public class CharacterJoint : Component
    {
    }
}
