// Stand-in for the Unity engine: objects, the hierarchy, components and behaviours, written from the
// game's callers.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideAndDontSave = 61 }
    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

    public class Object
    {
        string objectName;
        internal bool destroyed;
        public HideFlags hideFlags;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public override bool Equals(object other) { return base.Equals(other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        static bool Gone(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return Gone(a) ? Gone(b) : !Gone(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static void Destroy(Object obj) { Host.destroyQueue.Add(obj); }

        public static void DestroyImmediate(Object obj)
        {
            var go = obj as GameObject;
            if (go != null)
                go.Kill();
            else
                obj.destroyed = true;
        }

        public static Object FindObjectOfType(System.Type type)
        {
            foreach (var c in Host.components)
                if (!c.destroyed && type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy)
                    return c;
            return null;
        }

        public static Object[] FindObjectsOfType(System.Type type)
        {
            var found = Host.components.FindAll(c => !c.destroyed && type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy);
            var array = System.Array.CreateInstance(type, found.Count);
            for (var i = 0; i < found.Count; i++)
                array.SetValue(found[i], i);
            return (Object[])array;
        }

        /// <summary>Clones a GameObject tree; references into the tree point at the clones.</summary>
        public static Object Instantiate(Object original)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var clone = GameObject.CloneTree(source, map);
            foreach (var pair in map)
                Host.CopyFields(pair.Key, pair.Value, map);
            clone.name = source.name + "(Clone)";
            if (source.asset)
                clone.active = true;
            if (clone.activeInHierarchy && !Host.building)
                Host.WakeTree(clone);
            return map[original];
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool asset;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            Host.objects.Add(this);
            transform = Attach(new Transform());
        }

        /// <summary>Adds a component to this object without waking it.</summary>
        internal T Attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            Host.components.Add(c);
            return c;
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !active)
                    return false;
                var parent = transform.parent;
                return parent == null ? !asset : parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            var was = activeInHierarchy;
            if (!value)
                foreach (var c in Tree())
                    Host.Disable(c);
            active = value;
            if (!was && activeInHierarchy && !Host.building)
                Host.WakeTree(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = Attach(new T());
            if (!Host.building && activeInHierarchy)
                Host.Wake(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T)
                    return (T)(object)c;
            return default(T);
        }

        /// <summary>This object's components, then its children's, on active objects only.</summary>
        internal IEnumerable<Component> Tree()
        {
            if (!activeInHierarchy)
                yield break;
            foreach (var c in components.ToArray())
                yield return c;
            foreach (var child in transform.children.ToArray())
                foreach (var c in child.gameObject.Tree())
                    yield return c;
        }

        public T GetComponentInChildren<T>()
        {
            foreach (var c in Tree())
                if (c is T)
                    return (T)(object)c;
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            foreach (var c in Tree())
                if (c is T)
                    found.Add((T)(object)c);
            return found.ToArray();
        }

        public static GameObject Find(string name)
        {
            foreach (var go in Host.objects)
                if (go.name == name && go.activeInHierarchy)
                    return go;
            return null;
        }

        /// <summary>
        /// Here a primitive is only an empty object named after its type, without the mesh,
        /// renderer and collider that Unity gives it.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type) { return new GameObject(type.ToString()); }

        internal void Kill()
        {
            if (destroyed)
                return;
            foreach (var child in transform.children.ToArray())
                child.gameObject.Kill();
            foreach (var c in components)
            {
                Host.Disable(c);
                c.destroyed = true;
            }
            destroyed = true;
            transform.SetParent(null);
        }

        internal static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name) { active = source.active };
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (var c in source.components)
            {
                if (c is Transform)
                    continue;
                map[c] = clone.Attach((Component)System.Activator.CreateInstance(c.GetType()));
            }
            foreach (var child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(clone.transform);
            return clone;
        }
    }

    public class Component : Object
    {
        internal bool awake;
        internal bool started;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
    }

    /// <summary>Positions add up the parents' positions; rotation and scale do not enter them.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        /// <summary>
        /// In this stub, up is a free value with no link to any rotation, while Unity works it out
        /// from the transform's rotation.
        /// </summary>
        public Vector3 up { get; set; } = Vector3.up;
        public Transform parent { get; private set; }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void SetParent(Transform newParent)
        {
            var world = position;
            if (parent != null)
                parent.children.Remove(this);
            parent = newParent;
            if (newParent != null)
                newParent.children.Add(this);
            position = world;
        }
    }

    public class RectTransform : Transform { }

    public class Behaviour : Component
    {
        [SerializeField] bool on = true;

        public bool enabled
        {
            get { return on; }
            set
            {
                // Setting enabled back to true only sets the flag here, while Unity runs OnEnable
                // for a behaviour on an active object.
                if (on && !value)
                    Host.Disable(this);
                on = value;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool done;
        internal int frame;
        internal double resumeAt;
        internal Coroutine waitFor;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [System.AttributeUsage(System.AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : System.Attribute { }

    [System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : System.Attribute
    {
        /// <summary>
        /// The type is dropped, so AddComponent never adds the required component, as Unity does.
        /// </summary>
        public RequireComponent(System.Type type) { }
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class SerializeField : System.Attribute { }
}
