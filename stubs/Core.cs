// Stand-in for Unity's object model (Object, GameObject, Component, Transform): no renderer, only
// the members that the game and the player call, with Unity's life cycle run by Engine.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    /// <summary>
    /// Only the bool conversion treats a destroyed object as missing. This stub has no == overload,
    /// so a destroyed object compared with == null gives false, unlike Unity, where it gives true.
    /// </summary>
    public class Object
    {
        string _name = "";
        internal bool destroyed;
        public virtual string name { get { return _name; } set { _name = value; } }

        /// <summary>A destroyed or missing object is false, as in Unity.</summary>
        public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object o) { Engine.toDestroy.Add(o); }

        /// <summary>
        /// Copies a GameObject with its children and components, points the references inside the
        /// copy (fields and event listeners) at the copy, and names it "Name(Clone)".
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            Copy(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                for (Type t = pair.Value.GetType(); t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(pair.Value);
                        if (value is Object o && map.ContainsKey(o)) f.SetValue(pair.Value, map[o]);
                        else if (value is UnityEventBase e) f.SetValue(pair.Value, e.Copy(map));
                    }
                if (pair.Key is Transform from) ((Transform)pair.Value).children = from.children.ConvertAll(c => (Transform)map[c]);
            }
            var copy = (GameObject)map[source];
            copy.name = source.name + "(Clone)";
            copy.transform.parentTransform = null;
            Engine.roots.Add(copy);
            copy.Awaken();
            return original is GameObject ? (T)(Object)copy : (T)map[original];
        }

        static void Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = (GameObject)source.MemberwiseClone();
            copy.components = new List<Component>();
            map[source] = copy;
            foreach (Component c in source.components)
            {
                var cc = (Component)c.MemberwiseClone();
                if (cc is MonoBehaviour m) m.awoken = m.started = false;
                map[c] = cc;
                copy.components.Add(cc);
            }
            foreach (Transform child in source.transform.children) Copy(child.gameObject, map);
        }

        /// <summary>The components of type on objects active in the hierarchy, as a typed array.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in Engine.All())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (type.IsInstanceOfType(c)) found.Add(c);
            var array = (Object[])Array.CreateInstance(type, found.Count);
            found.CopyTo(array);
            return array;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public Transform transform;
        bool active = true;

        /// <summary>The object gets a RectTransform when it is among the components, else a Transform.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Engine.roots.Add(this);
            foreach (Type type in components)
                if (type != typeof(RectTransform)) AddComponent(type);
        }

        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>An object that becomes active gets Awake on components that never had it.</summary>
        public void SetActive(bool value)
        {
            active = value;
            if (value) Awaken();
        }

        internal void Awaken()
        {
            if (Engine.loading || !activeInHierarchy) return;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour m) m.Awaken();
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Awaken();
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour m && !Engine.loading && activeInHierarchy) m.Awaken();
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default(T);
        }

        public T[] GetComponents<T>() { return components.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray(); }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    /// <summary>Scripts get Awake, Start and Update from Engine, by name, as Unity sends them.</summary>
    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal void Awaken()
        {
            if (awoken) return;
            awoken = true;
            Send("Awake");
        }

        internal void Send(string message)
        {
            MethodInfo method;
            if (!methods.TryGetValue((GetType(), message), out method))
                methods[(GetType(), message)] = method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try { method?.Invoke(this, null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }
    }

    /// <summary>World position with translation only.</summary>
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent { get { return parentTransform; } }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        /// <summary>Keeps the world position.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            if (parent == null) Engine.roots.Remove(gameObject); else parent.children.Remove(this);
            parentTransform = newParent;
            if (parent == null) Engine.roots.Add(gameObject); else parent.children.Add(this);
            position = world;
        }

        /// <summary>
        /// Adds the offset to localPosition unrotated. Unity's Translate moves along the object's
        /// own rotated axes by default.
        /// </summary>
        public void Translate(float x, float y, float z) { localPosition += new Vector3(x, y, z); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        /// <summary>
        /// The rect is always centred on sizeDelta. Unity's rect also depends on pivot and anchors,
        /// so it matches only with a centred pivot and anchors that meet at one point.
        /// </summary>
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
    }
}
