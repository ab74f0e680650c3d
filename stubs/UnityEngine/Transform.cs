/*
 * Stand-in for the Unity engine's Transform: parent and children (enumerable), local and world
 * position, rotation as a real quaternion, Euler angles kept in 0..360, scale; setting parent keeps
 * the world position, as Unity does. Not the engine.
 */
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position, s = lossyScale;
                Quaternion r = rotation;
                List<Component> before = Engine.LiveBehaviours(gameObject);
                SetParentLocal(value);
                position = p;
                rotation = r;
                localScale = value == null ? s : Vector3.Divide(s, value.lossyScale);
                Engine.Switched(before, Engine.LiveBehaviours(gameObject));
            }
        }

        public void SetParent(Transform value, bool worldPositionStays)
        {
            if (worldPositionStays) { parent = value; return; }
            List<Component> before = Engine.LiveBehaviours(gameObject);
            SetParentLocal(value);
            Engine.Switched(before, Engine.LiveBehaviours(gameObject));
        }

        internal void SetParentLocal(Transform value)
        {
            for (Transform t = value; t != null; t = t.parentTransform)
                if (t == this) { Debug.LogError("Can't parent " + name + " under itself"); return; }
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = value;
            if (value != null) value.children.Add(this);
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// Only direct children are searched, and only for an exact name; Unity's Transform.Find
        /// also takes a slash-separated path such as "a/b", which here finds nothing unless a child
        /// has that literal name.
        /// </summary>
        public Transform Find(string name) { return children.Find(c => c.name == name); }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition) + parentTransform.position; }
            set { localPosition = parentTransform == null ? value : Vector3.Divide(Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position), parentTransform.lossyScale); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }
    }
}
