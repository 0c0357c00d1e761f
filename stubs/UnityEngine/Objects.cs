// Stand-in for the Unity engine's object model (UnityEngine): Object with Unity's "== null" for
// destroyed objects, GameObject, Component, Transform hierarchy, Behaviour and MonoBehaviour.
// Lifecycle messages are sent by Engine (Engine.cs).
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal string objectName = "";

        public string name
        {
            get { Component c = this as Component; return c != null ? c.gameObject.objectName : objectName; }
            set { Component c = this as Component; if (c != null) c.gameObject.objectName = value; else objectName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Destruction happens at once here, whereas Unity's Destroy defers it until after the
        /// current Update loop, so the object still compares non-null for the rest of that frame.
        /// </summary>
        public static void Destroy(Object o) { DestroyImmediate(o); }

        public static void DestroyImmediate(Object o)
        {
            if (o == null) return;
            GameObject go = o as GameObject;
            if (go != null) { Engine.Destroy(go); return; }
            Component c = (Component)o;
            c.gameObject.components.Remove(c);
            Behaviour b = c as Behaviour;
            // Only OnDisable is sent to a destroyed behaviour here, while Unity also sends
            // OnDestroy to a behaviour whose object had been active.
            if (b != null && b.live) { b.live = false; Engine.Call(b, "OnDisable"); }
            c.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? ((Component)o).gameObject;
            go.transform.root.gameObject.keep = true;
        }

        /// <summary>Copies the hierarchy; references inside it are pointed at the copy.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            // Only a GameObject can be cloned here, and any other original throws
            // InvalidCastException; Unity also accepts a component, clones its whole GameObject
            // and returns the copied component.
            foreach (GameObject g in ((GameObject)original).Hierarchy())
            {
                map[g] = g.MemberwiseClone();
                foreach (Component c in g.components) map[c] = c.MemberwiseClone();
            }
            foreach (object copy in map.Values) Remap(copy, map);
            GameObject root = (GameObject)map[original];
            root.name += "(Clone)";
            root.transform.parentTransform = null;
            foreach (GameObject g in root.Hierarchy())
            {
                g.prefab = g.keep = false;
                foreach (Component c in g.components)
                {
                    Behaviour b = c as Behaviour;
                    if (b != null) b.awoken = b.live = b.started = false;
                }
                Engine.objects.Add(g);
            }
            root.transform.localPosition = position;
            root.transform.localRotation = rotation;
            if (!Engine.building) Engine.Wake(root);
            return root;
        }

        static void Remap(object copy, Dictionary<object, object> map)
        {
            for (System.Type t = copy.GetType(); t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(copy), m;
                    if (v == null || f.FieldType.IsValueType || v is string) continue;
                    if (map.TryGetValue(v, out m)) f.SetValue(copy, m);
                    else if (v is System.Array)
                    {
                        System.Array a = (System.Array)((System.Array)v).Clone();
                        for (int i = 0; i < a.Length; i++)
                            if (a.GetValue(i) != null && map.TryGetValue(a.GetValue(i), out m)) a.SetValue(m, i);
                        f.SetValue(copy, a);
                    }
                    else if (v is IList && v.GetType().IsGenericType)
                    {
                        IList l = (IList)System.Activator.CreateInstance(v.GetType());
                        foreach (object item in (IList)v) l.Add(item != null && map.TryGetValue(item, out m) ? m : item);
                        f.SetValue(copy, l);
                    }
                }
        }

        public static Object FindObjectOfType(System.Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static Object[] FindObjectsOfType(System.Type type)
        {
            var found = new List<Object>();
            foreach (GameObject g in Engine.objects)
                if (g.activeInHierarchy)
                    foreach (Component c in g.components)
                        if (type.IsInstanceOfType(c)) found.Add(c);
            return found.ToArray();
        }
    }

    public enum PrimitiveType { Cube }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, prefab, keep;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get { return (Transform)components[0]; } }

        public GameObject(string name)
        {
            objectName = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && !prefab && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (!Engine.building) Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.owner = this;
            components.Add(c);
            if (!Engine.building && components.Count > 1) Engine.Wake(this);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components) if (c is T) return (T)c;
            return null;
        }

        public T[] GetComponents<T>() where T : Component { return components.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray(); }

        public T GetComponentInChildren<T>() where T : Component
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            var found = new List<T>();
            foreach (GameObject g in Hierarchy())
                if (g.activeInHierarchy)
                    foreach (Component c in g.components) if (c is T) found.Add((T)c);
            return found.ToArray();
        }

        internal List<GameObject> Hierarchy()
        {
            var list = new List<GameObject> { this };
            foreach (Transform child in transform.children) list.AddRange(child.gameObject.Hierarchy());
            return list;
        }

        /// <summary>Calls the method of that name on every behaviour here, private ones too.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // Behaviours get the message even when the object is inactive, unlike Unity, which
            // sends nothing to inactive objects.
            foreach (Component c in components.ToArray())
                if (c is Behaviour && !c.destroyed) Engine.Call((Behaviour)c, methodName, value);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array in this stub, unlike Unity, which
            // throws a UnityException.
            return Engine.objects.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject go = new GameObject(type.ToString());
            go.AddComponent<BoxCollider>();
            go.AddComponent<Renderer>();
            return go;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } }

        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

        public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return owner.GetComponentsInChildren<T>(); }
        public void SendMessage(string methodName, object value = null) { owner.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, live, started;

        public bool enabled
        {
            get { return isEnabled; }
            set { isEnabled = value; if (!Engine.building) Engine.Wake(gameObject); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }
        /// <summary>
        /// Nothing is returned here, while Unity returns a Coroutine handle that can be yielded on
        /// or stopped.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>Setting the parent keeps the world pose.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                // Only world position and rotation are carried over and localScale stays
                // unchanged, while Unity's parent setter also changes local scale to keep the
                // world scale.
                Vector3 p = position;
                Quaternion r = rotation;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public Transform FindChild(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parentTransform == null ? local : parentTransform.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parentTransform != null) p = parentTransform.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
        }

        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

        public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            if (worldPosition != position) rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
        }
    }
}
