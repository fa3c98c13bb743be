// Stand-in for Unity (UnityEngine.RectTransform): the rectangle follows the parent's rectangle, the anchors, pivot, sizeDelta,
// anchoredPosition and scale; a root Canvas covers the screen, scaled by its scaleFactor.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        public Vector2 anchoredPosition { get; set; }

        public override Vector3 localPosition
        {
            get
            {
                var root = RootCanvas;
                if (root != null)
                {
                    var center = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
                    return parent == null ? center : parent.InverseTransformPoint(center);
                }
                var reference = Reference;
                return new Vector3(reference.x + anchoredPosition.x, reference.y + anchoredPosition.y, base.localPosition.z);
            }
            set
            {
                base.localPosition = value;
                var reference = Reference;
                anchoredPosition = new Vector2(value.x - reference.x, value.y - reference.y);
            }
        }

        public override Vector3 lossyScale
        {
            get
            {
                var root = RootCanvas;
                return root == null ? base.lossyScale : new Vector3(root.scaleFactor, root.scaleFactor, root.scaleFactor);
            }
        }

        // Bottom left, top left, top right, bottom right.
        public void GetWorldCorners(Vector3[] corners)
        {
            // A null array or one shorter than four throws here, whereas Unity logs an error and
            // returns without filling it.
            var rect = LocalRect;
            corners[0] = TransformPoint(new Vector3(rect.xMin, rect.yMin, 0f));
            corners[1] = TransformPoint(new Vector3(rect.xMin, rect.yMax, 0f));
            corners[2] = TransformPoint(new Vector3(rect.xMax, rect.yMax, 0f));
            corners[3] = TransformPoint(new Vector3(rect.xMax, rect.yMin, 0f));
        }

        private Canvas RootCanvas
        {
            get
            {
                var canvas = GetComponent<Canvas>();
                return canvas != null && canvas.rootCanvas == canvas ? canvas : null;
            }
        }

        // The rectangle in its own space, around the pivot.
        private Rect LocalRect
        {
            get
            {
                var root = RootCanvas;
                var size = root != null
                    ? new Vector2(Screen.width / root.scaleFactor, Screen.height / root.scaleFactor)
                    : Vector2.Scale(ParentRect.size, anchorMax - anchorMin) + sizeDelta;
                return new Rect(new Vector2(-pivot.x * size.x, -pivot.y * size.y), size);
            }
        }

        private Rect ParentRect => parent is RectTransform rectParent ? rectParent.LocalRect : new Rect(Vector2.zero, Vector2.zero);

        // The point between the anchors that the pivot is placed from.
        private Vector2 Reference
        {
            get
            {
                var parentRect = ParentRect;
                var anchor = anchorMin + Vector2.Scale(anchorMax - anchorMin, pivot);
                return parentRect.min + Vector2.Scale(parentRect.size, anchor);
            }
        }
    }
}
