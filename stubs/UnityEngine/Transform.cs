// Stand-in for the Unity engine: the transform hierarchy, written from the calls in src/ and
// example/. Positions are plain values; no parent offsets are composed.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get; set; }
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            bool wasActive = gameObject.activeInHierarchy;
            if (parent is null) Engine.roots.Remove(gameObject); else parent.children.Remove(this);
            parent = newParent;
            if (parent is null) Engine.roots.Add(gameObject); else parent.children.Add(this);
            if (wasActive != gameObject.activeInHierarchy) gameObject.HierarchyChanged(!wasActive);
        }

        internal void Detach()
        {
            parent?.children.Remove(this);
            parent = null;
        }

        // Follows child names, inactive ones included; null when a name is absent.
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.children.Find(child => child.name == part);
                if (current is null) return null;
            }
            return current;
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
        public Vector2 sizeDelta { get; set; }
    }

    public static class RectTransformUtility
    {
        // The rect is the object's size around its position.
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector3 center = rect.position;
            return Math.Abs(screenPoint.x - center.x) <= rect.sizeDelta.x / 2 && Math.Abs(screenPoint.y - center.y) <= rect.sizeDelta.y / 2;
        }
    }
}
