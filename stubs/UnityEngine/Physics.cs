// Stand-in for the Unity engine's physics, camera and plain components (UnityEngine). Physics is plain:
// a rigid-body step with forces, torques, gravity and drag; box colliders as axis-aligned bounds that
// send trigger and collision messages but give no collision response.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyInterpolation { None, Interpolate }

    public class Rigidbody : Component
    {
        public float mass = 1, drag, angularDrag = 0.05f;
        public Vector3 velocity, angularVelocity, centerOfMass;
        public RigidbodyInterpolation interpolation;
        Vector3 force, torque;

        public void AddForce(Vector3 f) { force += f; }
        public void AddTorque(Vector3 t) { torque += t; }
        public void AddForceAtPosition(Vector3 f, Vector3 position)
        {
            force += f;
            torque += Vector3.Cross(position - (transform.position + transform.rotation * centerOfMass), f);
        }

        internal void Step(float dt)
        {
            BoxCollider box = GetComponentInChildren<BoxCollider>();
            Vector3 s = box != null ? Vector3.Scale(box.size, box.transform.localScale) : Vector3.one;
            Vector3 inertia = new Vector3(s.y * s.y + s.z * s.z, s.x * s.x + s.z * s.z, s.x * s.x + s.y * s.y) * (mass / 12);
            Quaternion r = transform.rotation;
            Vector3 t = Quaternion.Inverse(r) * torque;
            velocity = (velocity + (force / mass + Physics.gravity) * dt) * Mathf.Clamp01(1 - drag * dt);
            angularVelocity = (angularVelocity + r * new Vector3(t.x / inertia.x, t.y / inertia.y, t.z / inertia.z) * dt) * Mathf.Clamp01(1 - angularDrag * dt);
            transform.position += velocity * dt;
            float w = angularVelocity.magnitude;
            if (w > 0) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity) * r;
            force = torque = Vector3.zero;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public virtual Bounds bounds { get { return Bounds.Around(new[] { transform.position }); } }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() != null) return t.GetComponent<Rigidbody>();
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;

        /// <summary>The world box around the collider's eight corners.</summary>
        public override Bounds bounds
        {
            get
            {
                var corners = new List<Vector3>();
                for (int i = 0; i < 8; i++)
                    corners.Add(transform.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3(i % 2 * 2 - 1, i / 2 % 2 * 2 - 1, i / 4 * 2 - 1))));
                return Bounds.Around(corners);
            }
        }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static readonly HashSet<KeyValuePair<Collider, Collider>> contacts = new HashSet<KeyValuePair<Collider, Collider>>();

        static List<Collider> Colliders()
        {
            var list = new List<Collider>();
            foreach (GameObject g in Engine.Objects())
                foreach (Component c in g.components)
                    if (c is Collider && ((Collider)c).enabled) list.Add((Collider)c);
            return list;
        }

        /// <summary>Moves the bodies, then sends OnTriggerEnter/Stay/Exit or OnCollisionEnter to both
        /// sides of each overlapping pair that has a rigidbody.</summary>
        internal static void Step(float dt)
        {
            foreach (GameObject g in Engine.Objects())
                if (g.GetComponent<Rigidbody>() != null) g.GetComponent<Rigidbody>().Step(dt);
            List<Collider> all = Colliders();
            var now = new HashSet<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || ra == rb || !a.bounds.Intersects(b.bounds)) continue;
                    var pair = new KeyValuePair<Collider, Collider>(a, b);
                    now.Add(pair);
                    bool was = contacts.Contains(pair);
                    // Solid pairs get only OnCollisionEnter in this stub, unlike Unity, which also
                    // sends OnCollisionStay and OnCollisionExit.
                    if (a.isTrigger || b.isTrigger) Notify(a, b, was ? "OnTriggerStay" : "OnTriggerEnter", b, a);
                    else if (!was) Notify(a, b, "OnCollisionEnter", new Collision { collider = b }, new Collision { collider = a });
                }
            foreach (var pair in contacts)
                if (!now.Contains(pair) && pair.Key != null && pair.Value != null && (pair.Key.isTrigger || pair.Value.isTrigger))
                    Notify(pair.Key, pair.Value, "OnTriggerExit", pair.Value, pair.Key);
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void Notify(Collider a, Collider b, string message, object toA, object toB)
        {
            a.gameObject.SendMessage(message, toA);
            if (a.attachedRigidbody != null && a.attachedRigidbody.gameObject != a.gameObject) a.attachedRigidbody.gameObject.SendMessage(message, toA);
            b.gameObject.SendMessage(message, toB);
            if (b.attachedRigidbody != null && b.attachedRigidbody.gameObject != b.gameObject) b.attachedRigidbody.gameObject.SendMessage(message, toB);
        }

        /// <summary>The nearest collider on a layer in the mask that the ray enters.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = new RaycastHit { distance = float.MaxValue };
            foreach (Collider c in Colliders())
            {
                // Hits are tested against the axis-aligned world bounds, unlike Unity, which tests
                // the collider's own shape, so a rotated box can be hit here where Unity would
                // miss it.
                float d = c.bounds.Enter(ray);
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && d >= 0 && d <= maxDistance && d < hit.distance)
                    hit = new RaycastHit { collider = c, distance = d };
            }
            return hit.collider != null;
        }
    }

    /// <summary>A perspective camera with a vertical field of view of fieldOfView degrees.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main
        {
            get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go != null ? go.GetComponent<Camera>() : null; }
        }

        float Tan { get { return Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
        float Aspect { get { return (float)Screen.width / Screen.height; } }

        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 local = new Vector3((p.x / Screen.width * 2 - 1) * Tan * Aspect, (p.y / Screen.height * 2 - 1) * Tan, 1);
            return new Ray(transform.position, transform.rotation * local);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 local = transform.InverseTransformDirection(p - transform.position);
            return new Vector3((local.x / (local.z * Tan * Aspect) + 1) / 2 * Screen.width, (local.y / (local.z * Tan) + 1) / 2 * Screen.height, local.z);
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1, pitch = 1;
        public bool mute, loop;
        /// <summary>
        /// Play does nothing in this stub, unlike Unity, where it starts the source's audio clip;
        /// volume, pitch, mute and loop are only stored.
        /// </summary>
        public void Play() { }
    }

    public class ParticleSystem : Component
    {
        public float emissionRate, startSpeed;
        /// <summary>
        /// Play emits nothing in this stub, unlike Unity, where it starts the particle system.
        /// </summary>
        public void Play() { }
    }

    public class Material { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// SetBool and Play change no state in this stub, unlike Unity, where they set an animator
        /// parameter and switch to a state.
        /// </summary>
        public void SetBool(string name, bool value) { }
        public void Play(string stateName) { }
    }

    /// <summary>Moves straight toward its destination on the water plane at its speed, facing the way.</summary>
    public class NavMeshAgent : Behaviour
    {
        /// <summary>
        /// angularSpeed and acceleration are never read in this stub, unlike Unity, where they
        /// limit how fast the agent turns and speeds up; here it faces the new way at once and
        /// moves at full speed.
        /// </summary>
        public float speed = 3.5f, angularSpeed = 120, acceleration = 8;
        public Vector3 destination;

        public void Warp(Vector3 position) { transform.position = destination = position; }
        public bool SetDestination(Vector3 target) { destination = target; return true; }

        void Update()
        {
            Vector3 to = destination - transform.position;
            to.y = 0;
            Vector3 step = Vector3.MoveTowards(Vector3.zero, to, speed * Time.deltaTime);
            if (step != Vector3.zero) transform.rotation = Quaternion.LookRotation(step);
            transform.position += step;
        }
    }
}
