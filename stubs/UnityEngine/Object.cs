// Stand-in for the Unity engine: objects, components and the transform hierarchy, with only the
// members that the game's scripts and the Player call. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name { get; set; }
        internal bool destroyed;

        // A destroyed object compares equal to null, as in Unity.
        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

        public static bool operator ==(Object a, Object b) {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o && this == o; }

        public override int GetHashCode() { return base.GetHashCode(); }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) { Engine.destroyQueue.Add(obj); }

        public static void DontDestroyOnLoad(Object target) {
            var go = target as GameObject ?? ((Component)target).gameObject;
            go.keptOnLoad = true;
        }

        // Copies a (prefab) object with its components' field values into the scene.
        public static Object Instantiate(Object original) {
            var source = (GameObject)original;
            var clone = new GameObject(source.name + "(Clone)");
            clone.activeSelf = source.activeSelf;
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.eulerAngles = source.transform.eulerAngles;
            clone.transform.localScale = source.transform.localScale;
            // Only the root's components are copied, with MemberwiseClone: children are not
            // cloned, and lists and object references stay shared with the original, while Unity
            // copies the whole hierarchy and its serialized lists.
            foreach (var component in source.components.Skip(1)) {
                var copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                if (copy is MonoBehaviour behaviour) behaviour.started = false;
                clone.Attach(copy);
            }
            return clone;
        }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

        public static Object[] FindObjectsOfType(Type type) {
            return Engine.objects.Where(o => !o.destroyed && o.activeInHierarchy)
                .SelectMany(o => o.components).Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray<Object>();
        }
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        internal bool inScene = true;
        public Transform transform { get; private set; }
        public bool activeSelf { get; internal set; } = true;
        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject(string name, params Type[] components) {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Engine.objects.Add(this);
            foreach (var type in components.Where(t => t != typeof(RectTransform))) AddComponent(type);
        }

        /// <summary>
        /// Only the flag changes; Unity also calls OnEnable and OnDisable on the object's scripts.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }

        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type) {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            Attach(component);
            return component;
        }

        // Awake runs at once, but in a scene being built only after its builder has set the fields.
        internal void Attach(Component component) {
            components.Add(component);
            if (!inScene || !(component is MonoBehaviour behaviour)) return;
            if (Engine.building) Engine.awakeQueue.Add(behaviour);
            else Engine.Call(behaviour, "Awake");
        }

        // Calls the method, private too, on each of the object's components that has it.
        public void SendMessage(string methodName, object value) {
            foreach (var component in components.ToList()) {
                // When no component has the method, nothing is reported, while Unity's SendMessage
                // by default logs an error when it finds no receiver.
                var method = Engine.FindMethod(component.GetType(), methodName, 1);
                if (method != null) method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, new[] { value }, null);
            }
        }

        // Finds an active object by name or by a path such as "Button_Agree/Text".
        public static GameObject Find(string name) {
            var parts = name.Split('/');
            foreach (var go in Engine.objects.Where(o => !o.destroyed && o.name == parts[0])) {
                var transform = go.transform;
                foreach (var part in parts.Skip(1)) transform = transform == null ? null : transform.Find(part);
                if (transform != null && transform.gameObject.activeInHierarchy) return transform.gameObject;
            }
            return null;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    // A child's position is its parent's position plus its localPosition; rotation and scale of a
    // parent are not applied to children.
    public class Transform : Component {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Vector3 eulerAngles { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }

        public Vector3 position {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        /// <summary>
        /// localPosition stays as it was, so the world position moves with the new parent; Unity's
        /// SetParent keeps the world position by default.
        /// </summary>
        public void SetParent(Transform newParent) {
            if (parent != null) parent.children.Remove(this);
            parent = newParent;
            if (parent != null) parent.children.Add(this);
        }

        /// <summary>
        /// Only a direct child's name matches here; Unity's Transform.Find also takes a path such
        /// as a/b.
        /// </summary>
        public Transform Find(string name) { return children.FirstOrDefault(c => !c.destroyed && c.gameObject.name == name); }
    }

    public class RectTransform : Transform {
        public Vector2 sizeDelta { get; set; }
    }

    public class Behaviour : Component {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool started;

        // Runs the coroutine up to its first yield; it resumes after Update on each later frame.
        public Coroutine StartCoroutine(IEnumerator routine) {
            var coroutine = new Coroutine { owner = this, routine = routine };
            if (routine.MoveNext()) Engine.coroutines.Add(coroutine);
            return coroutine;
        }
    }

    public class Coroutine {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }
}
