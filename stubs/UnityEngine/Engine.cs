// Stand-in for the Unity player loop, not Unity's code: the hooks through which the Player
// (player/) registers each scene's builder, loads scenes and runs frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class Engine {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<MonoBehaviour> awakeQueue = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool building;
        internal static string pendingScene;
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        public static string SceneName { get; private set; }

        public static List<GameObject> ActiveObjects {
            get { return objects.Where(o => !o.destroyed && o.activeInHierarchy).ToList(); }
        }

        public static void AddScene(string name, Action build) { builders[name] = build; }

        // A template object outside the scene: it neither updates nor is found.
        public static GameObject Prefab(string name) {
            var go = new GameObject(name);
            objects.Remove(go);
            go.inScene = false;
            return go;
        }

        // Destroys every object not kept on load, runs the scene's builder, then calls Awake on
        // the new components.
        public static void LoadScene(string name) {
            Console.WriteLine("== scene " + name);
            foreach (var go in objects.ToList()) {
                if (!Kept(go)) Remove(go);
            }
            SceneName = name;
            building = true;
            try {
                builders[name]();
            } finally {
                building = false;
            }
            var queue = awakeQueue.ToList();
            awakeQueue.Clear();
            // Awake goes to every component that is not destroyed, inactive objects included,
            // while Unity wakes a component only once its GameObject is active.
            foreach (var behaviour in queue.Where(b => !b.destroyed)) Call(behaviour, "Awake");
        }

        // Start before a component's first Update, Update, coroutines, OnGUI; then what was
        // destroyed and a scene load take effect.
        public static void Frame() {
            var behaviours = objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started && Runs(b))) {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (var behaviour in behaviours.Where(b => b.started && Runs(b))) Call(behaviour, "Update");
            // Whatever a coroutine yields, it resumes on the next frame, so a WaitForSeconds does
            // not wait as it would in Unity; a disabled behaviour's coroutines pause here, while
            // Unity keeps running them.
            foreach (var coroutine in coroutines.ToList()) {
                if (Runs(coroutine.owner) && !coroutine.routine.MoveNext()) coroutines.Remove(coroutine);
            }
            // OnGUI runs once per frame, where Unity calls it for each GUI event, layout and
            // repaint included.
            foreach (var behaviour in behaviours.Where(Runs)) Call(behaviour, "OnGUI");

            foreach (var obj in destroyQueue.ToList()) {
                if (obj is GameObject go) {
                    Remove(go);
                } else if (obj is Component component) {
                    component.destroyed = true;
                    component.gameObject.components.Remove(component);
                    coroutines.RemoveAll(c => ReferenceEquals(c.owner, component));
                }
            }
            destroyQueue.Clear();
            Time.time += Time.deltaTime;
            if (pendingScene != null) {
                var scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
            }
        }

        // Clears every object, kept ones too, and the input, as a fresh start of the player would.
        public static void Reset() {
            foreach (var go in objects.ToList()) Remove(go);
            destroyQueue.Clear();
            pendingScene = null;
            Time.time = 0;
            Input.acceleration = new Vector3(0, -1, 0);
            Input.touches = new Touch[0];
        }

        static bool Runs(MonoBehaviour b) {
            return !b.destroyed && b.enabled && !b.gameObject.destroyed && b.gameObject.inScene && b.gameObject.activeInHierarchy;
        }

        static bool Kept(GameObject go) {
            return go.keptOnLoad || (go.transform.parent != null && Kept(go.transform.parent.gameObject));
        }

        static void Remove(GameObject go) {
            if (go.destroyed) return;
            foreach (var child in go.transform.children.ToList()) Remove(child.gameObject);
            go.destroyed = true;
            foreach (var component in go.components) component.destroyed = true;
            coroutines.RemoveAll(c => ReferenceEquals(c.owner.gameObject, go));
            objects.Remove(go);
        }

        // Lifecycle methods and messages are found by name, private and protected ones too, the
        // most derived first.
        internal static MethodInfo FindMethod(Type type, string name, int parameters) {
            var key = (type, name, parameters);
            if (!methods.TryGetValue(key, out var found)) {
                const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                for (var t = type; found == null && t != null; t = t.BaseType) {
                    found = t.GetMethods(flags).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                }
                methods[key] = found;
            }
            return found;
        }

        internal static void Call(MonoBehaviour behaviour, string name) {
            var method = FindMethod(behaviour.GetType(), name, 0);
            if (method != null) method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
