// Stand-in for Unity: UnityEngine.Object (names, fake null, Destroy, Instantiate, DontDestroyOnLoad),
// Component, Behaviour and MonoBehaviour. Not Unity's code; just what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object compares equal to null and is false, as in Unity.
        public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Gone(o);
        static bool Gone(Object o) => o is null || o.destroyed;

        public static void Destroy(Object obj) => Destroy(obj, 0);

        // Takes effect at the end of the frame that reaches Time.time + t; a later call never puts it off.
        public static void Destroy(Object obj, float t)
        {
            float due = Time.time + t;
            if (obj is not null && (!Engine.dueDestroys.TryGetValue(obj, out float was) || due < was))
                Engine.dueDestroys[obj] = due;
        }

        /// <summary>
        /// Any object is kept here; Unity keeps only root objects and warns for others.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((target as GameObject) ?? ((Component)target).gameObject).kept = true;

        // Copies a GameObject (given as itself or one of its components) with its children and components,
        // wakes the copy and returns the copy's matching object.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree((original as GameObject) ?? ((Component)original).gameObject, map);
            foreach (var pair in map)
                if (pair.Key is Component from)
                    CopyFields(from, (Component)pair.Value, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Wake(copy.GetComponentsInChildren<Component>());
            return map[original];
        }

        static GameObject CopyTree(GameObject from, Dictionary<Object, Object> map)
        {
            var to = new GameObject(from.name, from.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            to.tag = from.tag;
            to.active = from.active;
            map[from] = to;
            map[from.transform] = to.transform;
            foreach (Component c in from.components)
                if (c != from.transform)
                    map[c] = to.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (Transform child in from.transform.children)
            {
                Transform t = CopyTree(child.gameObject, map).transform;
                t.parentTransform = to.transform;
                to.transform.children.Add(t);
            }
            return to;
        }

        // Public fields (and the stand-in's own state) are copied; arrays as new arrays;
        // references into the original's hierarchy point at the copy's own parts.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsNotSerialized && (f.IsPublic || t.Assembly == typeof(Object).Assembly))
                        f.SetValue(to, Mapped(f.GetValue(from), map));
        }

        static object Mapped(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mine))
                return mine;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(Mapped(array.GetValue(i), map), i);
                return copy;
            }
            return value;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal bool awake, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }
}
