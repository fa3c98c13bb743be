// Stand-in for Unity (UnityEngine.Transform): the hierarchy, with position and scale (no rotation).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> _children = new List<Transform>();
        private Vector3 _localPosition;

        public Transform parent { get; private set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        public virtual Vector3 localPosition
        {
            get => _localPosition;
            set => _localPosition = value;
        }

        public virtual Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            var world = position;
            var wasActive = gameObject.activeInHierarchy;
            Attach(newParent);
            // Only position is kept; Unity also adjusts localScale and rotation to keep them in
            // world space.
            if (worldPositionStays)
            {
                position = world;
            }
            if (gameObject.activeInHierarchy != wasActive)
            {
                gameObject.Activated(!wasActive);
            }
        }

        public Transform Find(string name)
        {
            // Matches direct children only; Unity also accepts slash-separated paths.
            return _children.Find(child => child.name == name);
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            return position + Vector3.Scale(lossyScale, point);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            var scale = lossyScale;
            var offset = point - position;
            return new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
        }

        public IEnumerator GetEnumerator()
        {
            return _children.ToArray().GetEnumerator();
        }

        internal void Attach(Transform newParent)
        {
            parent?._children.Remove(this);
            parent = newParent;
            newParent?._children.Add(this);
        }
    }
}
