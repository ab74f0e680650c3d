/*
 * Stand-in for the Unity engine's Instantiate: copies a whole hierarchy with every component's
 * serialized fields (public, or marked SerializeField), and points fields that referred to objects
 * inside the original at their clones, as Unity's prefab rule does. Not the engine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            Engine.DeferWake(true);
            GameObject clone;
            try
            {
                bool was = Engine.MakingPrefab;
                Engine.MakingPrefab = false;
                clone = CloneTree(source, map);
                Engine.MakingPrefab = was;
                foreach (KeyValuePair<Object, Object> pair in map)
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            }
            finally { Engine.DeferWake(false); }
            clone.name = source.name + "(Clone)";
            clone.transform.position = position ?? source.transform.position;
            clone.transform.rotation = rotation ?? source.transform.rotation;
            clone.transform.localScale = source.transform.localScale;
            Engine.Woken(clone);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(source.name);
            clone.tag = source.tag;
            clone.layer = source.layer;
            if (!source.activeSelf) clone.SetActive(false);
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component copy = clone.AddComponent(c.GetType());
                if (c is Behaviour && !((Behaviour)c).enabled) ((Behaviour)copy).enabled = false;
                map[c] = copy;
            }
            foreach (Transform child in source.transform)
            {
                GameObject childClone = CloneTree(child.gameObject, map);
                childClone.transform.SetParentLocal(clone.transform);
                childClone.transform.localPosition = child.localPosition;
                childClone.transform.localRotation = child.localRotation;
                childClone.transform.localScale = child.localScale;
            }
            return clone;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Readonly public fields pass this test and are copied, while Unity leaves
                    // readonly fields out of serialization, so there the clone keeps its own
                    // initial value.
                    bool serialized = (f.IsPublic && !f.IsNotSerialized) || f.IsDefined(typeof(SerializeField), false);
                    if (serialized) f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            // Any other object, such as an instance of a Serializable class, is returned as it is,
            // so original and clone share it; Unity gives the clone its own copy.
            if (o != null) { Object clone; return map.TryGetValue(o, out clone) ? clone : o; }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            IList list = value as IList;
            if (list != null && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }
}
