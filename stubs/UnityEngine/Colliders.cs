// Stand-in for colliders and Rigidbody: shapes for raycasts in local space, simple velocity integration (no solver).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class PhysicMaterial : Object { }

    public abstract class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger;
        public PhysicMaterial sharedMaterial, material;
        public float contactOffset = 0.01f;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        /// <summary>The shape as a box in local space (center, size); meshes and capsules use their box.</summary>
        internal abstract Bounds LocalBox { get; }
        public Bounds bounds
        {
            get
            {
                var lb = LocalBox; var m = transform.localToWorldMatrix;
                var b = new Bounds(m.MultiplyPoint3x4(lb.center), Vector3.zero);
                var e = lb.extents;
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(m.MultiplyPoint3x4(lb.center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
                return b;
            }
        }
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            if (!enabled || !gameObject.activeInHierarchy) return false;
            var toLocal = transform.worldToLocalMatrix;
            var lo = toLocal.MultiplyPoint3x4(ray.origin);
            var ld = toLocal.MultiplyVector(ray.direction);
            if (!LocalHit(new Ray(lo, ld), out var lp, out var ln, out var uv)) return false;
            var toWorld = transform.localToWorldMatrix;
            var wp = toWorld.MultiplyPoint3x4(lp);
            float d = Vector3.Dot(wp - ray.origin, ray.direction);
            if (d < 0 || d > maxDistance) return false;
            hitInfo = new RaycastHit { point = wp, normal = toWorld.MultiplyVector(ln).normalized, distance = d, collider = this, textureCoord = uv, textureCoord2 = uv };
            return true;
        }
        internal virtual bool LocalHit(Ray r, out Vector3 point, out Vector3 normal, out Vector2 uv)
        {
            uv = Vector2.zero;
            var box = LocalBox;
            if (!box.IntersectRay(r, out float t)) { point = normal = Vector3.zero; return false; }
            point = r.GetPoint(t);
            var p = point - box.center; var e = box.extents;
            normal = Math.Abs(p.x / Math.Max(e.x, 1e-6f)) > Math.Abs(p.y / Math.Max(e.y, 1e-6f))
                ? (Math.Abs(p.x / Math.Max(e.x, 1e-6f)) > Math.Abs(p.z / Math.Max(e.z, 1e-6f)) ? new Vector3(Math.Sign(p.x), 0, 0) : new Vector3(0, 0, Math.Sign(p.z)))
                : (Math.Abs(p.y / Math.Max(e.y, 1e-6f)) > Math.Abs(p.z / Math.Max(e.z, 1e-6f)) ? new Vector3(0, Math.Sign(p.y), 0) : new Vector3(0, 0, Math.Sign(p.z)));
            return true;
        }
        /// <summary>
        /// Both return the nearest point on the world bounding box, while Unity's ClosestPoint
        /// gives the nearest point on the collider's actual shape.
        /// </summary>
        public Vector3 ClosestPoint(Vector3 p) { return bounds.ClosestPoint(p); }
        public Vector3 ClosestPointOnBounds(Vector3 p) { return bounds.ClosestPoint(p); }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Bounds LocalBox { get { return new Bounds(center, size); } }
    }
    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override Bounds LocalBox { get { return new Bounds(center, Vector3.one * radius * 2); } }
        internal override bool LocalHit(Ray r, out Vector3 point, out Vector3 normal, out Vector2 uv)
        {
            uv = Vector2.zero; point = normal = Vector3.zero;
            var oc = r.origin - center;
            float b = Vector3.Dot(oc, r.direction), c = oc.sqrMagnitude - radius * radius, disc = b * b - c;
            if (disc < 0) return false;
            float t = -b - (float)Math.Sqrt(disc);
            if (t < 0) t = -b + (float)Math.Sqrt(disc);
            if (t < 0) return false;
            point = r.GetPoint(t); normal = (point - center).normalized;
            return true;
        }
    }
    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        public int direction = 1;
        internal override Bounds LocalBox
        {
            get
            {
                var s = Vector3.one * radius * 2;
                s[direction] = Math.Max(height, radius * 2);
                return new Bounds(center, s);
            }
        }
    }
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
        /// <summary>
        /// convex is stored but not read here, and LocalHit below still tests the triangles.
        /// </summary>
        public bool convex;
        internal override Bounds LocalBox { get { return sharedMesh != null ? sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one); } }
        /// <summary>Ray against the mesh's triangles, giving the texture coordinate at the hit.</summary>
        internal override bool LocalHit(Ray r, out Vector3 point, out Vector3 normal, out Vector2 uv)
        {
            if (sharedMesh == null || sharedMesh.triangles.Length == 0) return base.LocalHit(r, out point, out normal, out uv);
            var v = sharedMesh.vertices; var tri = sharedMesh.triangles; var uvs = sharedMesh.uv;
            float best = float.PositiveInfinity; point = normal = Vector3.zero; uv = Vector2.zero;
            for (int i = 0; i + 2 < tri.Length; i += 3)
            {
                Vector3 a = v[tri[i]], b = v[tri[i + 1]], c = v[tri[i + 2]];
                Vector3 e1 = b - a, e2 = c - a, p = Vector3.Cross(r.direction, e2);
                float det = Vector3.Dot(e1, p);
                if (Math.Abs(det) < 1e-9f) continue;
                var s = r.origin - a;
                float u = Vector3.Dot(s, p) / det;
                if (u < 0 || u > 1) continue;
                var q = Vector3.Cross(s, e1);
                float w = Vector3.Dot(r.direction, q) / det;
                if (w < 0 || u + w > 1) continue;
                float t = Vector3.Dot(e2, q) / det;
                if (t < 0 || t >= best) continue;
                best = t; point = r.GetPoint(t); normal = Vector3.Cross(e1, e2).normalized;
                if (uvs.Length == v.Length) uv = uvs[tri[i]] * (1 - u - w) + uvs[tri[i + 1]] * u + uvs[tri[i + 2]] * w;
            }
            return best < float.PositiveInfinity;
        }
    }

    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
    public enum RigidbodyConstraints { None = 0, FreezeRotation = 112, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public float drag, angularDrag = 0.05f;
        public bool useGravity = true;
        public bool isKinematic;
        public RigidbodyConstraints constraints;
        public Vector3 velocity, angularVelocity;
        public bool detectCollisions = true;
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        /// <summary>
        /// Changes velocity at once instead of applying the force in the next physics step as Unity
        /// does; Force and Acceleration are scaled by Time.fixedDeltaTime even though EngineUpdate
        /// integrates with Time.deltaTime.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
        public void AddRelativeForce(Vector3 force) { AddForce(transform.TransformDirection(force)); }
        /// <summary>
        /// Does nothing, so angularVelocity never changes, unlike Unity, which applies the torque.
        /// </summary>
        public void AddTorque(Vector3 torque) { }
        /// <summary>
        /// Moves the transform at once, while Unity applies MovePosition during the next physics
        /// step.
        /// </summary>
        public void MovePosition(Vector3 p) { transform.position = p; }
        public void MoveRotation(Quaternion q) { transform.rotation = q; }
        public void Sleep() { velocity = Vector3.zero; }
        public void WakeUp() { }

        internal override bool NeedsEngineUpdate { get { return true; } }
        /// <summary>
        /// Unlike Unity's physics step, this runs once a frame with Time.deltaTime, ignores
        /// constraints, angularVelocity, angularDrag and collisions, and moves the transform
        /// directly.
        /// </summary>
        internal override void EngineUpdate()
        {
            if (isKinematic) return;
            if (useGravity) velocity += Physics.gravity * Time.deltaTime;
            if (drag > 0) velocity *= Math.Max(0, 1 - drag * Time.deltaTime);
            transform.position += velocity * Time.deltaTime;
        }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
        public Vector3 relativeVelocity { get; internal set; }
    }
}
