// Stand-in for the Unity engine's object model: Object, GameObject and the component classes the
// game derives from. Not the engine: plain objects that the Host runs frame by frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object compares equal to null, as the engine's objects do.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static void Destroy(Object obj) { Host.DestroyLater(obj); }

        public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            // A child passed in marks the root, so its whole hierarchy is kept; Unity only acts on
            // root objects and warns for a child.
            go.transform.root.gameObject.kept = true;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object clone = Instantiate(original);
            Transform t = clone is GameObject g ? g.transform : ((Component)clone).transform;
            t.position = position;
            t.rotation = rotation;
            return clone;
        }

        // Copies the object, its children and its components' fields; references inside the copied
        // hierarchy are pointed at the copies.
        public static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject clone = Copy(source, null, map);
            foreach (Component c in map.Values.OfType<Component>())
            {
                foreach (var f in c.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
                {
                    object v = f.GetValue(c);
                    if (v is Object && map.TryGetValue(v, out object copy)) f.SetValue(c, copy);
                }
            }
            clone.name = source.name + "(Clone)";
            Host.Register(clone);
            if (clone.activeInHierarchy) Host.Activate(clone);
            // With several components of the original's type in the copy, the first one is
            // returned, which may not be the copy of the one passed in, unlike Unity.
            return original is Component oc ? clone.GetComponent(oc.GetType()) : clone;
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(source.name, false);
            go.layer = source.layer;
            go.tag = source.tag;
            go.active = source.active;
            go.transform.SetParentRaw(parent);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Skip(1))
            {
                // MemberwiseClone shares arrays, lists and other reference fields between original
                // and copy, and the loop above remaps only fields pointing straight at a copied
                // Object; Unity gives the clone its own copies of serialized arrays and lists.
                Component copy = (Component)c.MemberwiseClone();
                copy.gameObject = go;
                copy.awoken = copy.started = false;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children) Copy(child.gameObject, go.transform, map);
            return go;
        }

        public override bool Equals(object other) { return base.Equals(other); }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool inScene;
        internal bool kept;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            Transform t = new Transform();
            t.gameObject = this;
            components.Add(t);
            if (inScene) Host.Register(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!inScene || destroyed) return;
            if (!was && activeInHierarchy) Host.Activate(this);
            else if (was && !activeInHierarchy) Host.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (inScene && activeInHierarchy) Host.Wake(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        }

        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components.ToArray()) Host.Call(c, methodName, value);
        }

        public static GameObject Find(string name)
        {
            // Only the exact name matches here; Unity also takes a path with '/' and walks the
            // hierarchy.
            return Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that was never defined just gives null here, unlike Unity, which throws.
            return Host.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (awoken && gameObject.activeInHierarchy) Host.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time); }

        public Coroutine StartCoroutine(System.Collections.IEnumerator routine) { return Host.StartRoutine(this, routine); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            return StartCoroutine((System.Collections.IEnumerator)Host.Call(this, methodName, value));
        }
    }

    public class Coroutine { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class ExecuteInEditMode : Attribute { }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
