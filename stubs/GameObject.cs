// Stand-in for Unity's GameObject: components, activity, tags, Find by name, path and tag, SendMessage.
// Not Unity's code; just what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        public string tag = "Untagged";
        [NonSerialized] internal bool active = true, kept, asset;
        [NonSerialized] internal List<Component> components = new List<Component>();

        public Transform transform { get; }

        // Passing typeof(RectTransform) gives the object a RectTransform, as UI objects have.
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            asset = Engine.asset;
            if (!asset)
                Engine.objects.Add(this);
            transform = (Transform)Attach(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform());
            foreach (Type type in components)
                if (type != typeof(RectTransform))
                    AddComponent(type);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Collider2D collider2D => GetComponent<Collider2D>();

        public void SetActive(bool value)
        {
            active = value;
            if (value && !Engine.building)
                Engine.Wake(GetComponentsInChildren<Component>());
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (!asset)
                Engine.components.Add(component);
            return component;
        }

        public Component AddComponent(Type type)
        {
            Component component = Attach((Component)Activator.CreateInstance(type, true));
            if (!Engine.building)
                Engine.Wake(new[] { component });
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found)
                    return found;
            return default;
        }

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        // This object's components, then its children's, depth first.
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            foreach (Component c in components)
                if (c is T t)
                    found.Add(t);
            // Inactive children are searched too in this stub, while Unity's call without
            // includeInactive skips inactive objects.
            foreach (Transform child in transform.children)
                found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default;
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<T>() is T found)
                    return found;
            return default;
        }

        // Calls the method of that name on every component of the object.
        public void SendMessage(string methodName, object value)
        {
            // When no component has the method, nothing happens in this stub. Unity's SendMessage
            // by default logs an error for a missing receiver.
            foreach (Component c in components.ToArray())
                Engine.Call(c, methodName, value);
        }

        // By name, or by a "Root/Child" path, among active objects.
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            foreach (GameObject g in Engine.objects)
            {
                Transform t = g.name == path[0] ? g.transform : null;
                for (int i = 1; t != null && i < path.Length; i++)
                    t = t.FindChild(path[i]);
                if (t != null && t.gameObject.activeInHierarchy)
                    return t.gameObject;
            }
            return null;
        }

        /// <summary>
        /// A tag that is not defined just finds nothing in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.objects.Find(g => g.tag == tag && g.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }
}
