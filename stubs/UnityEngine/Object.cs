// Stand-in for the Unity engine, not the engine: the object model that the game's scripts call
// (objects, components, behaviours, the transform hierarchy, prefab copies), with only the members
// they use. Members marked host-side are for the host (example/ and tests/), not for the scripts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        public string name;

        /// <summary>Copies the prefab and its children into the scene as name + "(Clone)"; fields of
        /// the copied components that pointed into the prefab's hierarchy point at the copies.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject clone = Copy(original, map);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object copy))
                            f.SetValue(c, copy);
            if (clone.activeSelf) Loop.Activate(clone, true);
            return clone;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.localScale = original.transform.localScale;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                Component k = c.Clone();
                copy.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, map).transform.parent = copy.transform;
            return copy;
        }

        /// <summary>Removes the object and its children from the scene at the end of the frame.</summary>
        public static void Destroy(Object obj) => Loop.Doomed.Add((GameObject)obj);

        /// <summary>Host-side: the components of type T on the scene's active objects.</summary>
        public static List<T> FindObjectsOfType<T>() => Loop.All<T>();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name) : this(name, true) { }

        GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (inScene) Loop.Roots.Add(this);
        }

        /// <summary>Host-side: a prefab, outside the scene; the loop never runs its scripts.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, false);

        public GameObject gameObject => this;

        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>The first object of that name that is active in the hierarchy, else null.</summary>
        public static GameObject Find(string name) => Loop.Objects().FirstOrDefault(o => o.name == name);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy && Loop.IsLive(this)) Loop.Activate(this, value);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>Calls the method, public or private, on each MonoBehaviour of the object, with
        /// the value when it takes one.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>()) Loop.Call(b, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal bool awoken;

        public bool CompareTag(string tag) => gameObject.tag == tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();

        internal virtual bool On => true;

        /// <summary>Runs when the object first becomes active in a loaded scene.</summary>
        internal virtual void Awoke() { }

        /// <summary>Runs on enable (on = true) and on disable.</summary>
        internal virtual void Enabled(bool on) { }

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Awoke();
            }
            if (On) Enabled(true);
        }

        internal virtual Component Clone()
        {
            var c = (Component)MemberwiseClone();
            c.awoken = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (awoken && gameObject.activeInHierarchy) Enabled(value);
            }
        }

        internal override bool On => _enabled;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal override void Awoke() => Loop.Call(this, "Awake");
        internal override void Enabled(bool on) => Loop.Call(this, on ? "OnEnable" : "OnDisable");

        internal override Component Clone()
        {
            var c = (MonoBehaviour)base.Clone();
            c.started = false;
            return c;
        }
    }

    public class Transform : Component
    {
        Vector3 _position;
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        internal Transform() { }

        /// <summary>World position; setting it moves the children by the same offset.</summary>
        public Vector3 position
        {
            get => _position;
            set
            {
                Vector3 offset = value - _position;
                _position = value;
                foreach (Transform child in children) child.position = child.position + offset;
            }
        }

        /// <summary>Setting it keeps the world position; null makes the object a root of the scene.</summary>
        public Transform parent
        {
            get => _parent;
            set
            {
                if (_parent != null) _parent.children.Remove(this);
                else Loop.Roots.Remove(gameObject);
                _parent = value;
                if (value != null) value.children.Add(this);
                else Loop.Roots.Add(gameObject);
            }
        }

        public Vector3 right => rotation * new Vector3(1f, 0f, 0f);
        public Vector3 up => rotation * new Vector3(0f, 1f, 0f);
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }
}
