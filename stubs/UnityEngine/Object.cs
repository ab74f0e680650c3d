/*
 * Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
 * MonoBehaviour): names, instance ids, components, active state, tags, Find, Instantiate with
 * Unity's prefab rule, Destroy and destroyed-compares-null. Not the engine; only what the game calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int instanceId = ++nextId;
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }
        public int GetInstanceID() { return instanceId; }
        public override string ToString() { return name; }
        public override int GetHashCode() { return instanceId; }
        public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Instantiate(original, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Instantiate(original, null, null); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Engine.DestroyLater(obj, t); }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // The mark goes on the root of the hierarchy here, while Unity applies
            // DontDestroyOnLoad only to root objects and warns otherwise.
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        internal bool keepOnLoad;
        bool active = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            isPrefab = Engine.MakingPrefab;
            AddComponent<Transform>();
            if (!isPrefab) Engine.sceneObjects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || isPrefab || !active) return false;
                Transform p = transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            List<Component> before = Engine.LiveBehaviours(this);
            active = value;
            Engine.Switched(before, Engine.LiveBehaviours(this));
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            if (c is Behaviour) Engine.Added(c);
            return c;
        }

        public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public T[] GetComponents<T>() where T : class
        {
            return components.FindAll(c => c is T && !c.destroyed).ConvertAll(c => c as T).ToArray();
        }
        public T GetComponentInChildren<T>() where T : class
        {
            // Active state is not checked here, while Unity's default GetComponentInChildren skips
            // components on inactive objects.
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in transform)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return null;
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.sceneObjects.ToArray())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag just gives an empty array here, while Unity throws for a tag that
            // is not defined.
            return Engine.sceneObjects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T GetComponentInChildren<T>() where T : class { return go.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, started, onEnableCalled;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                List<Component> before = Engine.LiveBehaviours(gameObject);
                isEnabled = value;
                Engine.Switched(before, Engine.LiveBehaviours(gameObject));
            }
        }
        internal bool Live { get { return isEnabled && !destroyed && go.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> routines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // The coroutine starts even on an inactive object here, while Unity refuses to start
            // it and logs an error.
            Coroutine handle = new Coroutine(routine);
            Engine.Resume(handle);
            if (!handle.Done) routines.Add(handle);
            return handle;
        }
        public void StopAllCoroutines() { routines.Clear(); }

        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float wakeTime;
        internal object waitOn;
        internal Coroutine(IEnumerator routine) { stack.Push(routine); }
        internal bool Done { get { return stack.Count == 0; } }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Progress here is only 0 or 1, while Unity reports values in between while loading.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
    }

    [AttributeUsage(AttributeTargets.All)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
