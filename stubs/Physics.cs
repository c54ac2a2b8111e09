// Stand-in for Unity's physics and camera: axis-aligned BoxColliders, Physics.Raycast,
// CharacterController.SimpleMove, a Rigidbody that flies, lands, stops spinning and rests face
// up, collision messages, and an orthographic Camera for taps.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform { get { return collider.transform; } }
    }

    public struct ContactPoint
    {
        public Vector3 normal;
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        public BoxCollider() { Physics.colliders.Add(this); }

        internal bool Solid { get { return !destroyed && enabled && gameObject.activeInHierarchy; } }

        // World box, scaled and axis-aligned.
        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            // Rotation of the transform does not turn the box here, unlike Unity, whose
            // BoxCollider turns with its transform.
            Vector3 c = transform.TransformPoint(center);
            Vector3 s = Vector3.Scale(size, transform.lossyScale);
            Vector3 half = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)) / 2f;
            min = c - half;
            max = c + half;
        }
    }

    public class CharacterController : Collider
    {
        // Moves by speed x deltaTime in the horizontal plane.
        public bool SimpleMove(Vector3 speed)
        {
            // No gravity is applied and no collider stops the move, and the result is always true,
            // unlike Unity, whose SimpleMove applies gravity, is blocked by colliders and returns
            // whether the controller is grounded.
            transform.position += new Vector3(speed.x, 0f, speed.z) * Time.deltaTime;
            return true;
        }
    }

    public static class Physics
    {
        internal static List<BoxCollider> colliders = new List<BoxCollider>();
        internal static List<Rigidbody> bodies = new List<Rigidbody>();
        /// <summary>
        /// Here gravity is a fixed downward magnitude, unlike Unity, where Physics.gravity is a
        /// settable Vector3 that defaults to (0, -9.81, 0).
        /// </summary>
        public const float gravity = 9.81f;

        static float At(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }

        // The nearest box the ray enters within maxDistance; a box holding the origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = maxDistance;
            // Only BoxColliders are tested, so a CharacterController is never hit, unlike Unity,
            // whose raycasts also hit character controllers.
            foreach (BoxCollider box in colliders)
            {
                if (!box.Solid) continue;
                Vector3 min, max;
                box.Bounds(out min, out max);
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                for (int a = 0; a < 3; a++)
                {
                    float o = At(origin, a), v = At(d, a);
                    if (Mathf.Abs(v) < 1e-9f)
                    {
                        if (o < At(min, a) || o > At(max, a)) far = float.NegativeInfinity;
                        continue;
                    }
                    float t1 = (At(min, a) - o) / v, t2 = (At(max, a) - o) / v;
                    near = System.Math.Max(near, System.Math.Min(t1, t2));
                    far = System.Math.Min(far, System.Math.Max(t1, t2));
                }
                if (near > 0 && near <= far && near <= best)
                {
                    best = near;
                    hitInfo = new RaycastHit { collider = box };
                }
            }
            return hitInfo.collider != null;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);
        }

        // The highest solid box under the point whose top is no higher than y.
        internal static BoxCollider Ground(Vector3 p, float y, GameObject self, out float top)
        {
            BoxCollider found = null;
            top = float.NegativeInfinity;
            foreach (BoxCollider box in colliders)
            {
                if (!box.Solid || box.gameObject == self) continue;
                Vector3 min, max;
                box.Bounds(out min, out max);
                if (p.x >= min.x && p.x <= max.x && p.z >= min.z && p.z <= max.z && max.y <= y && max.y > top)
                {
                    top = max.y;
                    found = box;
                }
            }
            return found;
        }

        internal static void Step(float dt)
        {
            colliders.RemoveAll(c => c.destroyed);
            bodies.RemoveAll(b => b.destroyed);
            foreach (Rigidbody body in bodies.ToArray())
            {
                if (!body.destroyed && body.gameObject.activeInHierarchy) body.Step(dt);
            }
        }
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public float angularDrag = 0.05f;
        Vector3 m_Velocity, angularVelocity;
        bool sleeping, grounded;

        public Rigidbody() { Physics.bodies.Add(this); }

        // Setting a velocity wakes the body.
        public Vector3 velocity
        {
            get { return m_Velocity; }
            set
            {
                m_Velocity = value;
                if (value != Vector3.zero) sleeping = false;
            }
        }

        // Torque over one physics step, for a body of unit inertia; it wakes the body.
        public void AddTorque(Vector3 torque)
        {
            angularVelocity += torque * Time.fixedDeltaTime;
            sleeping = false;
        }

        public bool IsSleeping() { return sleeping; }

        void Tell(string message, Collision collision)
        {
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>()) b.Send(message, collision);
        }

        internal void Step(float dt)
        {
            if (sleeping) return;
            Transform t = transform;
            BoxCollider own = GetComponent<BoxCollider>();
            float half = own != null ? Mathf.Abs(own.size.y * t.lossyScale.y) / 2f : 0.5f;
            if (useGravity) m_Velocity.y -= Physics.gravity * dt;
            Vector3 p = t.position + m_Velocity * dt;
            float spin = angularVelocity.magnitude;
            if (spin > 0) t.rotation = Quaternion.AngleAxis(spin * dt * Mathf.Rad2Deg, angularVelocity) * t.rotation;
            angularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);

            float top;
            BoxCollider ground = Physics.Ground(p, t.position.y - half + 0.01f, gameObject, out top);
            bool landed = ground != null && p.y - half <= top;
            if (landed)
            {
                p.y = top + half;
                m_Velocity = Vector3.zero;
            }
            t.position = p;
            if (!landed)
            {
                // Leaving the ground sends no OnCollisionExit, unlike Unity.
                grounded = false;
                return;
            }
            var collision = new Collision { gameObject = ground.gameObject, contacts = new[] { new ContactPoint { normal = Vector3.up } } };
            if (!grounded)
            {
                grounded = true;
                Tell("OnCollisionEnter", collision);
            }
            if (angularVelocity.magnitude < 0.1f)
            {
                // Unity has no such snap: there a body comes to rest at whatever angle contact
                // forces leave it.
                Settle();
                sleeping = true;
            }
            Tell("OnCollisionStay", collision);
        }

        // Turns the body to the nearest orientation with a face straight up.
        void Settle()
        {
            Transform t = transform;
            Vector3 best = t.up;
            foreach (Vector3 axis in new[] { t.up, -t.up, t.forward, -t.forward, t.right, -t.right })
            {
                if (axis.y > best.y) best = axis;
            }
            t.rotation = Quaternion.FromToRotation(best, Vector3.up) * t.rotation;
            angularVelocity = Vector3.zero;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go ? go.GetComponent<Camera>() : null;
            }
        }

        /// <summary>
        /// Every camera is orthographic here, unlike Unity, whose cameras are perspective unless
        /// set otherwise.
        /// </summary>
        float PixelSize { get { return 2f * orthographicSize / Screen.height; } }

        // Orthographic: the ray starts on the camera's plane and runs along its forward.
        public Ray ScreenPointToRay(Vector3 pos)
        {
            Transform t = transform;
            Vector3 origin = t.position + t.right * ((pos.x - Screen.width / 2f) * PixelSize) + t.up * ((pos.y - Screen.height / 2f) * PixelSize);
            return new Ray(origin, t.forward);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 d = position - t.position;
            return new Vector3(Vector3.Dot(d, t.right) / PixelSize + Screen.width / 2f, Vector3.Dot(d, t.up) / PixelSize + Screen.height / 2f, Vector3.Dot(d, t.forward));
        }
    }
}
