// Stand-in for the Unity engine's Transform and RectTransform: a hierarchy whose world position,
// rotation and scale compose through the parents.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;

        public Vector3 localPosition { get; set; }

        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get { return _parent == null ? this : _parent.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        /// <summary>
        /// An index out of range throws the List's ArgumentOutOfRangeException in this stub, unlike
        /// Unity, which throws its own out-of-bounds exception.
        /// </summary>
        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
            set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            return position + rotation * Vector3.Scale(lossyScale, point);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            var scale = lossyScale;
            var local = Quaternion.Inverse(rotation) * (point - position);
            return new Vector3(Divide(local.x, scale.x), Divide(local.y, scale.y), Divide(local.z, scale.z));
        }

        static float Divide(float value, float scale)
        {
            return scale == 0f ? 0f : value / scale;
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.Self ? rotation * translation : translation;
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        /// <summary>With worldPositionStays the object keeps where it is in the world; else it keeps its local values.</summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (_parent == parent)
                return;
            for (var p = parent; p != null; p = p._parent)
                if (p == this)
                {
                    Debug.LogError("Cannot make '" + name + "' a child of itself.");
                    return;
                }
            var was = gameObject.activeInHierarchy;
            var worldPosition = position;
            var worldRotation = rotation;
            var worldScale = lossyScale;
            _parent?.children.Remove(this);
            _parent = parent;
            parent?.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                var scale = parent == null ? Vector3.one : parent.lossyScale;
                localScale = new Vector3(Divide(worldScale.x, scale.x), Divide(worldScale.y, scale.y), Divide(worldScale.z, scale.z));
            }
            if (parent != null && !gameObject.isAsset)
                gameObject.MoveToScene(parent.gameObject.scene);
            Engine.ActiveChanged(gameObject, was);
        }

        public void DetachChildren()
        {
            foreach (var child in children.ToArray())
                child.SetParent(null);
        }

        /// <summary>Takes the place of the transform that a RectTransform replaces.</summary>
        internal void Adopt(Transform old)
        {
            localPosition = old.localPosition;
            localRotation = old.localRotation;
            localScale = old.localScale;
            _parent = old._parent;
            if (_parent != null)
                _parent.children[_parent.children.IndexOf(old)] = this;
            foreach (var child in old.children)
            {
                child._parent = this;
                children.Add(child);
            }
        }
    }

    public sealed class RectTransform : Transform
    {
        /// <summary>
        /// This stub only stores the value, whereas in Unity setting it resizes the rect.
        /// </summary>
        public Vector2 sizeDelta { get; set; }

        /// <summary>
        /// This stub reads and writes the x and y of localPosition directly and ignores anchors and
        /// pivot. In Unity the anchored position is measured from the anchor reference point, so
        /// the two agree only in some layouts.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    public enum Space
    {
        World,
        Self
    }
}
