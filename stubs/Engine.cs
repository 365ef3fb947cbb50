// Stand-in for Unity's player loop, for the host and the tests (not a Unity API): the frame step,
// the scene registry with a builder for each scene, scene building, prefabs and Resources, input
// setters, and a reset between runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        internal static Dictionary<Object, float> dueDestroys = new Dictionary<Object, float>();
        internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static List<(string name, Action build)> scenes = new List<(string name, Action build)>();
        internal static string pendingLoad;
        internal static bool building, asset;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        // Set by Application.Quit: the host's loop ends.
        public static bool quit { get; internal set; }

        // The scene's objects in creation order
        public static IEnumerable<GameObject> Objects => objects;

        // Clears every object, the scenes, the resources, the time and the input.
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray())
                Kill(g);
            dueDestroys.Clear();
            resources.Clear();
            scenes.Clear();
            pendingLoad = null;
            quit = false;
            Time.time = 0;
            Input.held.Clear();
            Input.touch = null;
            Input.acceleration = default;
        }

        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        // Builds a set of objects as one scene: their Awakes wait until all exist, then run in creation order.
        public static void Build(Action build)
        {
            building = true;
            try { build(); }
            finally { building = false; }
            Wake(components);
        }

        // Objects made by build are prefabs: out of the scene, never awake, copied by Instantiate.
        public static void Prefabs(Action build)
        {
            asset = true;
            try { build(); }
            finally { asset = false; }
        }

        public static void AddResource(string name, Object prefab) => resources[name] = prefab;

        public static void SetKey(KeyCode key, bool down)
        {
            if (down) Input.held.Add(key); else Input.held.Remove(key);
        }

        public static void SetTouch(Vector2? position) => Input.touch = position;
        public static void SetTilt(Vector3 acceleration) => Input.acceleration = acceleration;

        // Every root object not kept is destroyed with its children, then the scene's builder runs.
        public static void Load(string name)
        {
            int index = scenes.FindIndex(s => s.name == name);
            if (index < 0)
            {
                Debug.LogError("Scene '" + name + "' is not registered");
                return;
            }
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parent == null && !g.kept)
                    Kill(g);
            Application.loadedLevel = index;
            Application.loadedLevelName = name;
            Build(scenes[index].build);
        }

        // One frame: pending Starts, FixedUpdate, Update, the time, the due destroys, a pending load.
        public static void Step()
        {
            foreach (Component c in components.ToArray())
                if (Live(c) && !c.started)
                {
                    c.started = true;
                    Call(c, "Start");
                }
            foreach (string message in new[] { "FixedUpdate", "Update" })
                foreach (Component c in components.ToArray())
                    if (Live(c) && c.started)
                        Call(c, message);
            Time.time += Time.deltaTime;
            foreach (var due in dueDestroys.Where(d => d.Value <= Time.time).ToList())
            {
                dueDestroys.Remove(due.Key);
                Kill(due.Key);
            }
            if (pendingLoad != null)
            {
                string name = pendingLoad;
                pendingLoad = null;
                Load(name);
            }
        }

        internal static void Wake(IEnumerable<Component> some)
        {
            foreach (Component c in some.ToArray())
                if (!c.awake && !c.destroyed && !c.gameObject.asset && c.gameObject.activeInHierarchy)
                {
                    c.awake = true;
                    Call(c, "Awake");
                }
        }

        static bool Live(Component c) => c.awake && !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);

        // Calls a message by name, whatever its access, as declared by the component's class or its nearest base.
        internal static void Call(Component c, string name, object arg = null)
        {
            if (!messages.TryGetValue((c.GetType(), name), out MethodInfo method))
            {
                for (Type t = c.GetType(); method == null && t != null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(m => m.Name == name);
                messages[(c.GetType(), name)] = method;
            }
            // As Unity's player does, a script's exception is logged and the frame goes on.
            try { method?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { arg }, null); }
            catch (Exception e) { Debug.LogException(e); }
        }

        static void Kill(Object o)
        {
            o.destroyed = true;
            if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                components.Remove(c);
            }
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToArray())
                    Kill(child.gameObject);
                g.transform.parent?.children.Remove(g.transform);
                foreach (Component part in g.components)
                {
                    part.destroyed = true;
                    components.Remove(part);
                }
                objects.Remove(g);
            }
        }
    }
}
