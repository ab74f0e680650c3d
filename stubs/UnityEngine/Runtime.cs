/*
 * Stand-in for the Unity engine's services: Time, Debug, Application (scene loading),
 * PlayerPrefs (written through to a file the host names), Resources (text assets from the copied
 * Resources folder, prefabs the host registers, blank placeholders for art), Input and Screen
 * (set by the host). Not the engine.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        internal static void Advance(float seconds) { deltaTime = seconds * timeScale; time += deltaTime; }
        internal static void Reset() { timeScale = 1f; deltaTime = 0f; time = 0f; }
    }

    public static class Debug
    {
        /// <summary>
        /// Messages go to standard error instead of Unity's Console, and only a text prefix marks
        /// warnings and errors.
        /// </summary>
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoad(name); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        /// <summary>Reads the saved keys from path (if it exists); later changes are written there.</summary>
        public static void Open(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
            }
        }

        /// <summary>
        /// Each change rewrites the whole file, whereas Unity holds changes in memory until
        /// PlayerPrefs.Save or a normal quit.
        /// </summary>
        static void Save()
        {
            if (file == null) return;
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, string> kv in values)
                text.Append(Uri.EscapeDataString(kv.Key)).Append('\t').Append(Uri.EscapeDataString(kv.Value)).Append('\n');
            File.WriteAllText(file, text.ToString(), Encoding.UTF8);
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); Save(); }
        public static void DeleteAll() { values.Clear(); Save(); }
        public static void SetInt(string key, int value) { values[key] = value.ToString(); Save(); }
        public static void SetString(string key, string value) { values[key] = value; Save(); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            string s; int v;
            return values.TryGetValue(key, out s) && int.TryParse(s, out v) ? v : defaultValue;
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            string s;
            return values.TryGetValue(key, out s) ? s : defaultValue;
        }
    }

    public static class Resources
    {
        static readonly string[] textExtensions = { ".xml", ".csv", ".txt", ".json", ".bytes" };

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type type)
        {
            GameObject prefab;
            if (Engine.prefabs.TryGetValue(path, out prefab)) return prefab;
            foreach (string ext in textExtensions)
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            }
            // Unity returns null for a missing asset, but here a texture or audio request always
            // gets a blank placeholder, and the type is ignored when a prefab or text file
            // matches.
            if (type == typeof(Texture2D)) return new Texture2D(1, 1) { name = Path.GetFileName(path) };
            if (type == typeof(AudioClip)) return new AudioClip { name = path };
            return null;
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        internal TextAsset(byte[] data) { this.data = data; }
        public byte[] bytes { get { return data; } }
        public string text { get { return new UTF8Encoding(false).GetString(data).TrimStart('\uFEFF'); } }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Set by the host: one finger (also the mouse's left button) at a screen pixel.</summary>
    public static class Input
    {
        static bool down, wasDown, held;
        static TouchPhase phase;
        public static Vector3 mousePosition { get; private set; }

        public static void Press(float x, float y)
        {
            phase = held ? TouchPhase.Moved : TouchPhase.Began;
            if (!held) down = true;
            held = true;
            mousePosition = new Vector3(x, y, 0);
        }

        public static void Release()
        {
            if (held) { wasDown = true; phase = TouchPhase.Ended; }
            held = false;
        }

        internal static void EndFrame()
        {
            if (down) down = false;
            else if (held) phase = TouchPhase.Stationary;
            if (wasDown) wasDown = false;
        }

        internal static void Reset() { down = wasDown = held = false; mousePosition = Vector3.zero; }

        public static int touchCount { get { return held || wasDown ? 1 : 0; } }
        public static Touch[] touches
        {
            get { return touchCount == 0 ? new Touch[0] : new[] { new Touch { position = mousePosition, phase = phase } }; }
        }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && wasDown; }
    }

    public static class Screen
    {
        /// <summary>
        /// These are writable fields with a fixed default, whereas Unity's Screen.width and height
        /// are read-only and report the real display.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }
}
