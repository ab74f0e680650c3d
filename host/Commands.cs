/*
 * The player's commands: click a button (press it, or call a public method on an active object),
 * touch and release the screen, let frames pass, and print what the screen shows.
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
                    case "click": return Click(words[1], words.Length > 2 ? words[2] : null, words.Length > 3 ? words[3] : null);
                    case "touch": Input.Press(float.Parse(words[1]), float.Parse(words[2])); return "";
                    case "release": Input.Release(); return "";
                    case "frames": Frames(int.Parse(words[1])); return "";
                    case "screen": Engine.StartNew(); return Screen();
                }
                return "unknown command: " + words[0];
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
            {
                return "usage: click NAME[#k] [METHOD [ARG]] | touch X Y | release | frames N | screen | quit";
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

        /// <summary>Presses a button, or calls METHOD as a button does; Unity sends no input to an object before its Start.</summary>
        static string Click(string name, string method, string arg)
        {
            Engine.StartNew();
            GameObject go = Find(name);
            if (go == null) return "no active object " + name;
            if (method == null) return Press(go, name);
            foreach (MonoBehaviour c in go.GetComponents<MonoBehaviour>())
            {
                foreach (MethodInfo m in c.GetType().GetMethods())
                {
                    if (m.Name != method || m.GetParameters().Length != (arg == null ? 0 : 1)) continue;
                    string by;
                    if (Scenes.PressedBy.TryGetValue(c.GetType().Name + "." + method, out by)) return "refused: " + method + " is " + string.Format(by, name);
                    if (!Scenes.Handlers.Contains(c.GetType().Name + "." + method)) return "refused: no button calls " + method;
                    object[] args = arg == null ? null : new[] { Convert(arg, m.GetParameters()[0].ParameterType) };
                    if (args != null && args[0] == null) return "no active object " + arg;
                    return Report(() => m.Invoke(c, args));
                }
            }
            return "no method " + method + " on " + name;
        }

        static string Press(GameObject button, string name)
        {
            Press press = button.GetComponent<Press>();
            if (press == null) return name + " is no button: click " + name + " METHOD [ARG]";
            GameObject cover = Cover(button);
            if (cover != null) return "refused: " + name + " is covered by " + cover.name;
            return Report(press.onClick);
        }

        /// <summary>An active collider laid over a button's row, in front of it at its place, that takes its press (a mask).</summary>
        static GameObject Cover(GameObject button)
        {
            Vector3 at = button.transform.position;
            if (button.transform.parent == null) return null;
            foreach (Transform t in button.transform.parent)
            {
                BoxCollider box = t.gameObject.GetComponent<BoxCollider>();
                Vector3 p = t.position;
                if (box != null && t.gameObject.activeSelf && p.z < at.z && Math.Abs(p.x - at.x) <= box.size.x / 2 && Math.Abs(p.y - at.y) <= box.size.y / 2) return t.gameObject;
            }
            return null;
        }

        /// <summary>Runs what a press does; an exception the game throws is printed as one line, and play goes on.</summary>
        static string Report(Action press)
        {
            try { press(); return ""; }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                return "error: " + e.GetType().Name + ": " + e.Message;
            }
        }

        static object Convert(string arg, Type type)
        {
            if (type == typeof(GameObject)) return Find(arg);
            if (type == typeof(bool)) return bool.Parse(arg);
            if (type == typeof(string)) return arg;
            return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The active labels, sprites, bars, text lists, buttons and models, "path: value" a line, and in a fight where the
        /// fighter, the living monsters, the drops and the camera stand; windows and models moved aside are off screen.
        /// </summary>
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
                    : bar != null ? F(bar.value)
                    : sprite != null ? "[" + sprite.spriteName + (sprite.fillAmount < 1f ? " " + F(sprite.fillAmount) : "") + (sprite.alpha < 1f ? " alpha " + F(sprite.alpha) : "") + "]"
                    : go.GetComponent<Press>() != null || go.GetComponent<EventButton>() != null ? "(button)"
                    : Place(go);
                if (value != null) text.Append(Path(go.transform)).Append(": ").Append(value).Append('\n');
            }
            return text.ToString().TrimEnd('\n');
        }

        /// <summary>
        /// What the renderer draws: out of a fight the fighter model on show (in town with its hair mesh and texture);
        /// in a fight where the fighter and its facing, a living monster, a drop and the camera are.
        /// </summary>
        static string Place(GameObject go)
        {
            CharacterAutoReClothes model = go.GetComponent<CharacterAutoReClothes>();
            if (Application.loadedLevelName != "Level")
                return go.GetComponent<CharaterID>() != null ? "model"
                    : model != null ? "model, hair " + model.HairMesh.mesh.name + ", texture " + model.HairRenderer.material.mainTexture.name : null;
            Transform t = go.transform;
            string at = " at (" + F(t.position.x) + ", " + F(t.position.y) + ")";
            EnemyAI monster = go.GetComponent<EnemyAI>();
            if (model != null) return "fighter" + at + " facing " + (t.rotation.y > 0 ? "right" : "left");
            if (monster != null) return monster.Death ? null : "monster" + at;
            if (go.GetComponent<DropGoods>() != null) return "drop" + at;
            if (go.tag == "MainCamera" && go.GetComponent<UnityEngine.Camera>() != null) return "camera" + at;
            return null;
        }

        static string F(float value)
        {
            return value.ToString("0.00", CultureInfo.InvariantCulture);
        }

        /// <summary>Not drawn: moved aside, or destroyed at the end of this frame (a rebuilt model's old copy).</summary>
        static bool OffScreen(Transform t)
        {
            for (; t != null; t = t.parent)
                if (Math.Abs(t.localPosition.x) >= 5000f || Math.Abs(t.localPosition.y) >= 5000f || Engine.DestroyedThisFrame(t.gameObject)) return true;
            return false;
        }

        static string Path(Transform t)
        {
            return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
        }
    }
}
