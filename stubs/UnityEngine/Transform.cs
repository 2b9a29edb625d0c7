// Stand-in for the Unity engine (not Unity's code): the transform hierarchy.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentValue;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get { return parentValue; } set { SetParent(value); } }
        public Transform root { get { return parentValue == null ? this : parentValue.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
        public void SetAsLastSibling() { if (parentValue != null) { parentValue.children.Remove(this); parentValue.children.Add(this); } }

        public Transform FindChild(string n) { return Find(n); }
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/')) { t = t?.children.FirstOrDefault(c => c.name == part); }
            return t;
        }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if (parentValue != null) parentValue.children.Remove(this);
            bool was = gameObject.activeInHierarchy;
            parentValue = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; lossyScale = scale; }
            if (was != gameObject.activeInHierarchy) Engine.ActiveChanged(gameObject, !was);
        }

        public Vector3 lossyScale
        {
            // Multiplies scales down the chain and ignores rotation, while Unity works out
            // lossyScale from the world matrix, so a rotated parent gives a different value there.
            get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); }
            // Unity's lossyScale has no setter; here assigning a world scale writes localScale
            // back through the parent's scale.
            set { localScale = parentValue == null ? value : Divide(value, parentValue.lossyScale); }
        }
        public Quaternion rotation
        {
            get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
            set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }
        public Vector3 position
        {
            get { return parentValue == null ? localPosition : parentValue.position + parentValue.rotation * Vector3.Scale(parentValue.lossyScale, localPosition); }
            set { localPosition = parentValue == null ? value : Divide(Quaternion.Inverse(parentValue.rotation) * (value - parentValue.position), parentValue.lossyScale); }
        }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public void Rotate(Vector3 euler) { localRotation = localRotation * Quaternion.Euler(euler); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

        static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }

        internal IEnumerable<Transform> Hierarchy() { yield return this; foreach (Transform c in children.ToList()) foreach (Transform t in c.Hierarchy()) yield return t; }
        public new T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        public new T[] GetComponentsInChildren<T>()
        {
            return Hierarchy().Where(t => t == this || t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.components).OfType<T>().ToArray();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
        public Vector2 sizeDelta { get; set; }
    }
}
