// Stand-in for the Unity engine (UnityEngine): GameObject, the holder of components in the scene.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool active = true;
        [NonSerialized] internal bool prefab;
        [NonSerialized] readonly Transform tr;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            tr = new Transform();
            Engine.Attach(this, tr);
            Engine.objects.Add(this);
        }

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (tr.parent is null || tr.parent.gameObject.activeInHierarchy); }
        }
        public void SetActive(bool value)
        {
            // On a destroyed object this returns quietly, where Unity throws a
            // MissingReferenceException.
            if (active == value || destroyed) return;
            bool was = activeInHierarchy;
            active = value;
            Engine.ActiveChanged(this, was);
        }

        // Not a prefab (asset) part and not destroyed: this object takes part in the running scene.
        internal bool inScene
        {
            get
            {
                if (destroyed) return false;
                for (Transform t = tr; !(t is null); t = t.parent)
                    if (t.gameObject.prefab) return false;
                return true;
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            if (!typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract || componentType == typeof(Transform))
                throw new ArgumentException("AddComponent: cannot add " + componentType.Name);
            // Only the first type of each RequireComponent is added here; Unity also adds the
            // second and third types it names.
            foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (rc.m_Type0 != null && GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
            var c = (Component)Activator.CreateInstance(componentType, true);
            Engine.Attach(this, c);
            Serializer.Init(c, 0);
            if (!Engine.loading && inScene && activeInHierarchy) Engine.Awaken(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t) return t;
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        // Like Unity's: only active objects are searched (the object itself included).
        public T GetComponentInChildren<T>()
        {
            var found = new List<T>();
            Collect(this, found, true);
            return found.Count > 0 ? found[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(this, found, false);
            return found.ToArray();
        }
        static bool Collect<T>(GameObject go, List<T> found, bool firstOnly)
        {
            if (!go.activeInHierarchy) return false;
            foreach (var c in go.components)
                if (c is T t) { found.Add(t); if (firstOnly) return true; }
            foreach (var child in go.tr.children)
                if (Collect(child.gameObject, found, firstOnly)) return true;
            return false;
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = tr; !(t is null); t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        // Calls the method of that name (private too, 0 or 1 parameter) on every enabled MonoBehaviour of this object.
        public void SendMessage(string methodName, object value = null) { Engine.Send(this, methodName, value); }

        // An active scene object by name, or by "Parent/Child" path.
        public static GameObject Find(string name) { return Engine.FindPath(name); }
    }
}
