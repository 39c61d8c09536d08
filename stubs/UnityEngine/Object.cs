// Stand-in for the Unity engine (UnityEngine), not the engine itself: the plain object model that the
// game's scripts call (objects, components, the tree, Instantiate and Destroy), nothing more.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal virtual bool Alive { get { return !destroyed; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || !a.Alive;
            bool bNull = ReferenceEquals(b, null) || !b.Alive;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return base.Equals(other); }

        public override int GetHashCode() { return base.GetHashCode(); }

        public int GetInstanceID() { return GetHashCode(); }

        /// <summary>Clones a GameObject with its children and components into the scene as a new root.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var copies = new List<Component>();
            GameObject clone = CloneTree((GameObject)(Object)original, map, copies);
            foreach (Component c in copies)
            {
                for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(c);
                        if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                        else if (v is Array a) f.SetValue(c, a.Clone());
                    }
                }
            }
            Loop.Roots.Add(clone);
            return (T)(Object)clone;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T clone = Instantiate(original);
            Transform t = ((GameObject)(Object)clone).transform;
            t.localPosition = position;
            t.angle = Quaternion.ToAngle(rotation);
            return clone;
        }

        private static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<Component> copies)
        {
            var go = new GameObject(src.name, false);
            go.activeSelf = src.activeSelf;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localScale = src.transform.localScale;
            go.transform.angle = src.transform.angle;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = go;
                if (copy is MonoBehaviour mb) mb.started = false;
                go.components.Add(copy);
                map[c] = copy;
                copies.Add(copy);
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map, copies);
                childCopy.transform.parentTransform = go.transform;
                go.transform.children.Add(childCopy.transform);
            }
            return go;
        }

        /// <summary>Removes a GameObject (and everything below it) at the end of the step.</summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go && go.Alive) Loop.pendingDestroy.Add(go);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private readonly Transform ownTransform;
        public bool activeSelf { get; internal set; } = true;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool asRoot)
        {
            this.name = name;
            ownTransform = new Transform();
            ownTransform.gameObject = this;
            components.Add(ownTransform);
            if (asRoot) Loop.Roots.Add(this);
        }

        public Transform transform { get { return ownTransform; } }
        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        // The obsolete Unity property, read as activeInHierarchy.
        public bool active { get { return activeInHierarchy; } }

        public void SetActive(bool value) { activeSelf = value; }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
                if (c is T t) list.Add(t);
            return list.ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        /// <summary>The first object of that name active in the hierarchy: roots in creation order, depth first.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject root in Loop.Roots.ToArray())
            {
                GameObject found = FindIn(root, name);
                if (found != null) return found;
            }
            return null;
        }

        private static GameObject FindIn(GameObject go, string name)
        {
            if (!go.activeSelf || !go.Alive) return null;
            if (go.name == name) return go;
            foreach (Transform child in go.transform.children)
            {
                GameObject found = FindIn(child.gameObject, name);
                if (found != null) return found;
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        internal override bool Alive { get { return gameObject != null && gameObject.Alive; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>Its Start, FixedUpdate, Update, LateUpdate and OnCollisionEnter2D are found by name and run by Loop.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }
}
