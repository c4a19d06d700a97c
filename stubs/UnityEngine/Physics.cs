// Stand-in for Unity (not Unity): an orthographic camera, rays against box colliders, and bodies
// that move by their velocity. Contacts are not simulated: the host delivers them by message.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;
        public float aspect => (float)Screen.width / Screen.height;

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        Vector3 Right => transform.rotation * Vector3.right;
        Vector3 Up => transform.rotation * Vector3.up;

        /// <summary>
        /// Every camera here maps between screen and world orthographically, whereas a Unity camera
        /// projects in perspective unless it is set to orthographic.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position
            + Right * ((p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect)
            + Up * ((p.y / Screen.height - 0.5f) * 2 * orthographicSize)
            + transform.forward * p.z;

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var d = p - transform.position;
            return new Vector3((Vector3.Dot(d, Right) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
                (Vector3.Dot(d, Up) / (2 * orthographicSize) + 0.5f) * Screen.height, Vector3.Dot(d, transform.forward));
        }

        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.forward);
    }

    public struct Ray
    {
        public Vector3 origin { get; }
        public Vector3 direction { get; }
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo);

        /// <summary>The nearest active BoxCollider on the ray.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float best = float.MaxValue;
            foreach (var box in Engine.Scene().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<BoxCollider>())
            {
                var t = box.Hit(origin, direction);
                if (t < best) { best = t; hitInfo.collider = box; }
            }
            return hitInfo.collider != null;
        }
    }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        /// <summary>Distance along the ray in the box's own space, or MaxValue when it misses.</summary>
        internal float Hit(Vector3 origin, Vector3 direction)
        {
            var inv = Quaternion.Inverse(transform.rotation);
            var s = transform.lossyScale;
            Vector3 o = inv * (origin - transform.position), d = inv * direction;
            float[] os = { o.x / s.x - center.x, o.y / s.y - center.y, o.z / s.z - center.z };
            float[] ds = { d.x / s.x, d.y / s.y, d.z / s.z };
            float[] half = { size.x / 2, size.y / 2, size.z / 2 };
            float near = 0, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-8f)
                {
                    if (Math.Abs(os[i]) > half[i]) return float.MaxValue;
                    continue;
                }
                float a = (-half[i] - os[i]) / ds[i], b = (half[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            // A ray that starts inside the box hits it at distance 0 here; Unity's raycast does
            // not detect a collider its origin is inside.
            return near <= far ? near : float.MaxValue;
        }
    }

    public class Collider2D : Component { }

    public class Collision2D
    {
        public GameObject gameObject { get; }
        public Collision2D(GameObject other) { gameObject = other; }
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// Defaults to false here; a Unity Rigidbody starts with useGravity true.
        /// </summary>
        public bool useGravity { get; set; }
        public Vector3 velocity { get; set; }

        internal override void Tick(float dt)
        {
            if (useGravity) velocity += Vector3.down * 9.81f * dt;
            transform.position += velocity * dt;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        /// <summary>A force acts on a mass of 1 for one physics step of 0.02 s.</summary>
        public void AddForce(Vector2 force) => velocity += force * 0.02f;
        /// <summary>
        /// No gravity acts here, while a dynamic Unity Rigidbody2D with its default gravity scale
        /// of 1 falls.
        /// </summary>
        internal override void Tick(float dt) => transform.position += (Vector3)(velocity * dt);
    }
}
