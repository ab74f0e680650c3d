/*
 * Stand-in for the Unity engine's player loop, driven by the host: scenes the host registers by
 * name, waking (Awake, OnEnable), Start, Update, coroutines, Animators, delayed Destroy and scene
 * loading at the end of a frame, as Unity orders them. Not the engine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static bool MakingPrefab;
        static int deferWake;
        static string pendingScene;
        static AsyncOperation pendingOperation;

        /// <summary>Exceptions thrown by game scripts; Unity logs them and goes on, so does this.</summary>
        public static int Errors;

        /// <summary>The objects of the loaded scenes, kept ones included, in creation order.</summary>
        public static GameObject[] SceneObjects { get { return sceneObjects.ToArray(); } }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Builds a prefab: objects created by build are in no scene, never found, woken or updated.</summary>
        public static GameObject Prefab(string path, Func<GameObject> build)
        {
            bool was = MakingPrefab;
            MakingPrefab = true;
            try
            {
                GameObject go = build();
                if (path != null) prefabs[path] = go;
                return go;
            }
            finally { MakingPrefab = was; }
        }

        /// <summary>Clears every object, scene and prefab, for a fresh start in one process; old objects compare null.</summary>
        public static void Reset()
        {
            foreach (GameObject go in sceneObjects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            sceneObjects.Clear(); behaviours.Clear(); scenes.Clear(); prefabs.Clear(); doomed.Clear();
            pendingScene = null; pendingOperation = null; deferWake = 0; Errors = 0;
            Time.Reset(); Input.Reset();
        }

        public static void LoadScene(string name)
        {
            foreach (GameObject go in sceneObjects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            Application.loadedLevelName = name;
            deferWake++;
            try { scenes[name](); }
            finally { deferWake--; }
            foreach (Behaviour b in behaviours.ToArray()) Wake(b);
            if (pendingOperation != null) pendingOperation.isDone = true;
            pendingOperation = null;
        }

        internal static AsyncOperation RequestLoad(string name)
        {
            if (!scenes.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return new AsyncOperation(); }
            pendingScene = name;
            return pendingOperation = new AsyncOperation();
        }

        /// <summary>One frame: Start, Update, coroutines, Animators, due Destroys, a requested scene load.</summary>
        public static void Frame(float seconds)
        {
            Time.Advance(seconds);
            Behaviour[] all = behaviours.ToArray();
            StartNew();
            foreach (Behaviour b in all)
                if (b.Live && b.started) Call(b, "Update");
            foreach (Behaviour b in all)
            {
                MonoBehaviour m = b as MonoBehaviour;
                if (m == null || !m.Live) continue;
                foreach (Coroutine c in m.routines.ToArray()) if (Ready(c)) Resume(c);
                m.routines.RemoveAll(c => c.Done);
            }
            foreach (Behaviour b in all)
                if (b is Animator && b.Live) ((Animator)b).Advance(Time.deltaTime);
            foreach (KeyValuePair<Object, float> d in doomed.ToArray())
                if (d.Value <= Time.time) { doomed.Remove(d); if (!d.Key.destroyed) DestroyNow(d.Key); }
            Input.EndFrame();
            if (pendingScene != null) { string name = pendingScene; pendingScene = null; LoadScene(name); }
        }

        /// <summary>Runs Start on the live behaviours that have not started: before their first Update or input.</summary>
        public static void StartNew()
        {
            foreach (Behaviour b in behaviours.ToArray())
                if (b.Live && !b.started) { b.started = true; Call(b, "Start"); }
        }

        static bool Ready(Coroutine c)
        {
            if (c.Done || c.wakeTime > Time.time) return false;
            if (c.waitOn is AsyncOperation) return ((AsyncOperation)c.waitOn).isDone;
            if (c.waitOn is Coroutine) return ((Coroutine)c.waitOn).Done;
            return true;
        }

        internal static void Resume(Coroutine c)
        {
            c.waitOn = null;
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); c.stack.Clear(); return; }
                if (!more) { c.stack.Pop(); continue; }
                object current = top.Current;
                if (current is IEnumerator) { c.stack.Push((IEnumerator)current); continue; }
                if (current is WaitForSeconds) c.wakeTime = Time.time + ((WaitForSeconds)current).seconds;
                else c.waitOn = current;
                return;
            }
        }

        internal static void Call(Component c, string method)
        {
            MethodInfo m = Find(c.GetType(), method);
            if (m == null) return;
            try
            {
                object result = m.Invoke(c, null);
                if (result is IEnumerator) ((MonoBehaviour)c).StartCoroutine((IEnumerator)result);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        static void Report(Exception e)
        {
            Errors++;
            Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        static MethodInfo Find(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(Behaviour); t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return methods[key] = m;
        }

        internal static void Added(Component c)
        {
            if (c.gameObject.isPrefab) return;
            behaviours.Add((Behaviour)c);
            if (deferWake == 0) Wake((Behaviour)c);
        }

        static void Wake(Behaviour b)
        {
            if (b.destroyed || !b.gameObject.activeInHierarchy) return;
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.Live && !b.onEnableCalled) { b.onEnableCalled = true; Call(b, "OnEnable"); }
        }

        internal static List<Component> LiveBehaviours(GameObject root)
        {
            List<Component> live = new List<Component>();
            Collect(root, live);
            return live;
        }

        static void Collect(GameObject go, List<Component> into)
        {
            foreach (Component c in go.components) if (c is Behaviour && ((Behaviour)c).Live) into.Add(c);
            foreach (Transform child in go.transform) Collect(child.gameObject, into);
        }

        internal static void Switched(List<Component> before, List<Component> after)
        {
            if (deferWake > 0) return;
            foreach (Behaviour b in before)
            {
                if (after.Contains(b) || !b.onEnableCalled) continue;
                b.onEnableCalled = false;
                Call(b, "OnDisable");
                if (b is MonoBehaviour && !b.gameObject.activeInHierarchy) ((MonoBehaviour)b).routines.Clear();
            }
            foreach (Behaviour b in after) if (!before.Contains(b)) Wake(b);
        }

        internal static void Woken(GameObject root)
        {
            List<Component> all = new List<Component>();
            Collect(root, all);
            foreach (Behaviour b in all) Wake(b);
        }

        internal static void DeferWake(bool on) { deferWake += on ? 1 : -1; }

        internal static void DestroyLater(Object obj, float delay) { doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

        /// <summary>Destroyed at the end of this frame, before it is drawn.</summary>
        public static bool DestroyedThisFrame(Object obj) { return doomed.Exists(d => ReferenceEquals(d.Key, obj) && d.Value <= Time.time); }

        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                // Destroying a Transform is silently ignored here, while Unity refuses it and logs
                // an error.
                if (c is Transform) return;
                Retire(c);
                c.gameObject.components.Remove(c);
                return;
            }
            foreach (Transform child in go.transform) DestroyNow(child.gameObject);
            foreach (Component c in go.components.ToArray()) Retire(c);
            go.destroyed = true;
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            sceneObjects.Remove(go);
        }

        static void Retire(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b != null && b.Live && b.onEnableCalled) { b.onEnableCalled = false; Call(b, "OnDisable"); }
            if (b != null && b.awoken) Call(b, "OnDestroy");
            c.destroyed = true;
            if (b != null) behaviours.Remove(b);
        }
    }
}
