// Stands in for the engine's Transform: the place of a game object in the hierarchy and in space.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform each = this;
                while (each.parentTransform != null)
                    each = each.parentTransform;
                return each;
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public bool hasChanged { get; set; } = true;

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count)
                throw new UnityException("Transform child out of bounds");
            return children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        // The child at that path of names ("A/B"), active or not; ".." steps up.
        // A placeholder has every child asked for: a missing one is made as a placeholder child.
        public Transform Find(string name)
        {
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                if (part == "..")
                {
                    current = current.parentTransform;
                }
                else
                {
                    Transform next = null;
                    // A made-up child gives way to a real one of the same name put there later.
                    foreach (Transform child in current.children)
                        if (child.name == part && ((object)next == null || next.IsBlankStandIn()))
                            next = child;
                    if ((object)next == null && current.owner.isPlaceholder && part.Length > 0)
                    {
                        GameObject child = new GameObject(part, current.owner.isAsset);
                        child.isPlaceholder = true;
                        child.standIn = true;
                        child.transform.SetParentRaw(current);
                        next = child.transform;
                    }
                    current = next;
                }
                if ((object)current == null)
                    return null;
            }
            return current;
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        public void SetSiblingIndex(int index)
        {
            if (parentTransform == null)
                return;
            List<Transform> siblings = parentTransform.children;
            siblings.Remove(this);
            siblings.Insert(Math.Max(0, Math.Min(index, siblings.Count)), this);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        // Moves under the new parent, keeping the world place or the local values, and tells the behaviours if activity changed.
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == (object)parentTransform)
                return;
            for (Transform each = parent; each != null; each = each.parentTransform)
                if (each == (object)this)
                    return;
            bool wasActive = owner.activeInHierarchy;
            WorldPlace place = worldPositionStays ? CaptureWorldPlace() : null;
            SetParentRaw(parent);
            if (place != null)
                RestoreWorldPlace(place);
            if ((object)parent != null && parent.owner.isAsset != owner.isAsset)
                MarkAsset(owner, parent.owner.isAsset);
            bool nowActive = owner.activeInHierarchy;
            if (nowActive != wasActive)
                owner.HierarchyActiveChanged(nowActive);
        }

        // Links the transform under the parent with no messages and no change of local values.
        internal void SetParentRaw(Transform parent)
        {
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = parent;
            if ((object)parent != null)
                parent.children.Add(this);
            hasChanged = true;
        }

        // An object moved between an asset and the scene becomes what its new parent is.
        internal static void MarkAsset(GameObject gameObject, bool isAsset)
        {
            gameObject.isAsset = isAsset;
            if (isAsset)
                GameObject.live.Remove(gameObject);
            else if (!GameObject.live.Contains(gameObject))
                GameObject.live.Add(gameObject);
            foreach (Transform child in gameObject.transform.children)
                MarkAsset(child.owner, isAsset);
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }
}
