// Stand-in for the game engine (a host program that is not rebuilt here): objects, components and
// the transform hierarchy, with only the members the scripts, the start and the tests use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
        public override int GetHashCode() { return base.GetHashCode(); }

        internal Object CloneFields() { return (Object)MemberwiseClone(); }

        /// <summary>
        /// This stub clones only a GameObject original and keeps its name; Unity also accepts a
        /// component or another Object, cloning a component's GameObject, and gives the clone a
        /// "(Clone)" suffix.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = GameObject.Clone(source, null, map);
            foreach (var pair in map)
                if (pair.Value is Component c && !(c is Transform)) EngineHost.Remap(c, map);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            EngineHost.Activated(clone);
            return (T)map[original];
        }

        public static void Destroy(Object obj) { EngineHost.destroyQueue.Add(obj); }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in EngineHost.objects)
                if (go.activeInHierarchy && !go.destroyed)
                    foreach (Component c in go.components)
                        if (c is T t) return t;
            return null;
        }

        /// <summary>
        /// A component passed here throws on the cast in this stub, while Unity applies the call to
        /// the component's GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).keptOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, keptOnLoad, asset;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { go = this };
            components.Add(transform);
            EngineHost.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (Transform child in transform.children.ToArray())
                foreach (GameObject go in child.gameObject.Tree()) yield return go;
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            var before = Tree().Where(g => g.activeInHierarchy).ToList();
            active = value;
            if (value) EngineHost.Activated(this);
            else foreach (GameObject g in before) EngineHost.Deactivated(g);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            foreach (RequireComponent need in typeof(T).GetCustomAttributes<RequireComponent>(true))
                if (!components.Any(c => need.m_Type0.IsInstanceOfType(c)))
                    AddComponent(need.m_Type0);
            return (T)AddComponent(typeof(T));
        }

        Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            if (activeInHierarchy) EngineHost.Awaken(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (GameObject go in Tree())
                if (includeInactive || go.activeInHierarchy)
                    foreach (T found in go.components.OfType<T>()) return found;
            return default(T);
        }

        /// <summary>
        /// Compares the whole name only; Unity also reads a name containing '/' as a path through
        /// the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return EngineHost.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy && !g.destroyed);
        }

        internal static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            map[source] = clone;
            map[source.transform] = clone.transform;
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            if (parent != null) clone.transform.SetParent(parent, false);
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                var copy = (Component)c.CloneFields();
                copy.go = clone;
                copy.ResetState();
                clone.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
                Clone(child.gameObject, clone.transform, map);
            return clone;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
        internal virtual void ResetState() { }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken, started;
        internal override void ResetState() { awoken = started = false; }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineHost.invokes.Add(new EngineHost.Repeating { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
        }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type); }
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Transform parent { get; private set; }

        /// <summary>
        /// This stub has no scale: world position combines only the parents' rotations and
        /// positions, whereas Unity also applies their scale.
        /// </summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            if (parent != null) parent.children.Remove(this);
            parent = newParent;
            if (parent != null) parent.children.Add(this);
            if (worldPositionStays) { position = p; rotation = r; }
        }

        /// <summary>
        /// Matches only direct children by exact name; Unity's Transform.Find also follows
        /// '/'-separated paths.
        /// </summary>
        public Transform Find(string childName) { return children.FirstOrDefault(c => c.name == childName); }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(xAngle, yAngle, zAngle);
            if (relativeTo == Space.World) rotation = q * rotation;
            else localRotation = localRotation * q;
        }

        public void Rotate(Vector3 eulers) { Rotate(eulers.x, eulers.y, eulers.z, Space.Self); }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
