/*
 * Helpers that stand in for Unity's editor: make objects under a parent, add components with their
 * inspector values, fill a component's empty UI fields with child objects named after them, and
 * give a button its On Click list.
 */
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

namespace GameHost
{
    static class Build
    {
        public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
        {
            GameObject go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent.transform, false);
            go.transform.localPosition = new Vector3(x, y, 0);
            return go;
        }

        public static T Add<T>(GameObject go, Action<T> init = null) where T : Component
        {
            T c = go.AddComponent<T>();
            if (init != null) init(c);
            return c;
        }

        /// <summary>An object with one component, set up by init.</summary>
        public static T Make<T>(string name, GameObject parent = null, Action<T> init = null) where T : Component
        {
            return Add(Obj(name, parent), init);
        }

        static bool Fillable(Type t)
        {
            return t == typeof(GameObject) || t == typeof(Transform) || t == typeof(UnityEngine.UI.Text) || t == typeof(UnityEngine.UI.Toggle)
                || typeof(UIWidget).IsAssignableFrom(t) || t == typeof(UIProgressBar) || t == typeof(UITextList) || t == typeof(UIToggle)
                || t == typeof(BoxCollider) || t == typeof(Animation) || t == typeof(UIPlayTween);
        }

        static object New(Type t, string name, GameObject parent)
        {
            GameObject go = Obj(name, parent);
            if (t == typeof(GameObject)) return go;
            if (t == typeof(Transform)) return go.transform;
            Component c = go.AddComponent(t);
            if (c is UIProgressBar) ((UIProgressBar)c).foregroundWidget = Make<UISprite>("Foreground", go);
            return c;
        }

        /// <summary>
        /// Fills the empty public UI fields of c (labels, sprites, bars, plain objects, transforms) with
        /// child objects named after them (children of under when given); an empty array gets n entries.
        /// Fields the inspector hides, and fields already set, are left as they are.
        /// </summary>
        public static T Wire<T>(T c, int n = 0, GameObject under = null) where T : Component
        {
            GameObject parent = under ?? c.gameObject;
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.IsDefined(typeof(HideInInspector), false)) continue;
                Type t = f.FieldType;
                object value = f.GetValue(c);
                if (t.IsArray && Fillable(t.GetElementType()))
                {
                    Array a = value as Array;
                    if (a == null || a.Length == 0) a = Array.CreateInstance(t.GetElementType(), n);
                    for (int i = 0; i < a.Length; i++)
                        if (a.GetValue(i) == null) a.SetValue(New(t.GetElementType(), f.Name + (i + 1), parent), i);
                    f.SetValue(c, a);
                }
                else if (Fillable(t) && (value == null || !(UnityEngine.Object)value))
                {
                    f.SetValue(c, New(t, f.Name, parent));
                }
            }
            return c;
        }
    }

    /// <summary>A button's On Click list, as the scene sets it in the inspector: a press runs it with the scene's arguments.</summary>
    public class Press : MonoBehaviour
    {
        public Action onClick;
    }
}
