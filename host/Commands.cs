/*
 * The player's commands: click a button (call a public method on an active object), touch and
 * release the screen, let frames pass, and print what the screen shows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace GameHost
{
    public static class Commands
    {
        public const float FrameSeconds = 1f / 30f;

        public static string Run(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return "";
            try
            {
                switch (words[0])
                {
                    case "click": return Click(words[1], words[2], words.Length > 3 ? words[3] : null);
                    case "touch": Input.Press(float.Parse(words[1]), float.Parse(words[2])); return "";
                    case "release": Input.Release(); return "";
                    case "frames": Frames(int.Parse(words[1])); return "";
                    case "screen": return Screen();
                }
                return "unknown command: " + words[0];
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
            {
                return "usage: click NAME[#k] METHOD [ARG] | touch X Y | release | frames N | screen | quit";
            }
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Engine.Frame(FrameSeconds);
        }

        /// <summary>Finds the k-th active object named name (k from 1), in creation order.</summary>
        public static GameObject Find(string name)
        {
            int k = 1, hash = name.LastIndexOf('#');
            if (hash > 0) { k = int.Parse(name.Substring(hash + 1)); name = name.Substring(0, hash); }
            foreach (GameObject go in Objects())
                if (go.name == name && go.activeInHierarchy && --k == 0) return go;
            return null;
        }

        static IEnumerable<GameObject> Objects()
        {
            foreach (GameObject root in Roots())
                foreach (GameObject go in Tree(root)) yield return go;
        }

        static List<GameObject> Roots()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in Engine.SceneObjects)
                if (go.transform.parent == null) roots.Add(go);
            return roots;
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform)
                foreach (GameObject g in Tree(child.gameObject)) yield return g;
        }

        static string Click(string name, string method, string arg)
        {
            GameObject go = Find(name);
            if (go == null) return "no active object " + name;
            foreach (MonoBehaviour c in go.GetComponents<MonoBehaviour>())
            {
                foreach (MethodInfo m in c.GetType().GetMethods())
                {
                    if (m.Name != method || m.GetParameters().Length != (arg == null ? 0 : 1)) continue;
                    object[] args = arg == null ? null : new[] { Convert(arg, m.GetParameters()[0].ParameterType) };
                    m.Invoke(c, args);
                    return "";
                }
            }
            return "no method " + method + " on " + name;
        }

        static object Convert(string arg, Type type)
        {
            if (type == typeof(GameObject)) return Find(arg);
            if (type == typeof(bool)) return bool.Parse(arg);
            if (type == typeof(string)) return arg;
            return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
        }

        /// <summary>The active labels, sprites, bars and text lists, "path: value" a line; windows moved aside are off screen.</summary>
        public static string Screen()
        {
            StringBuilder text = new StringBuilder();
            foreach (GameObject go in Objects())
            {
                if (!go.activeInHierarchy || OffScreen(go.transform)) continue;
                UILabel label = go.GetComponent<UILabel>();
                UISprite sprite = go.GetComponent<UISprite>();
                UIProgressBar bar = go.GetComponent<UIProgressBar>();
                UnityEngine.UI.Text uiText = go.GetComponent<UnityEngine.UI.Text>();
                UITextList list = go.GetComponent<UITextList>();
                string value = label != null ? label.text
                    : list != null ? string.Join(" | ", list.lines)
                    : uiText != null ? uiText.text
                    : bar != null ? bar.value.ToString("0.00", CultureInfo.InvariantCulture)
                    : sprite != null ? "[" + sprite.spriteName + (sprite.fillAmount < 1f ? " " + sprite.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : "") + "]"
                    : null;
                if (value != null) text.Append(Path(go.transform)).Append(": ").Append(value).Append('\n');
            }
            return text.ToString().TrimEnd('\n');
        }

        static bool OffScreen(Transform t)
        {
            for (; t != null; t = t.parent)
                if (Math.Abs(t.localPosition.x) >= 5000f) return true;
            return false;
        }

        static string Path(Transform t)
        {
            return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
        }
    }
}
