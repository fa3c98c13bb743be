/*
 * Measures UI elements in screen pixels so an on-screen keyboard can be placed. It climbs from a
 * text field to the outermost enclosing panel that sits below a canvas or a near-full-screen
 * element. It widens that panel's rect with stretched background images and converts a
 * screen-pixel offset back into a world-space move. Screen rects come from a RectTransform's world
 * corners, projected through the root canvas's camera, or with no camera for overlay canvases. All
 * calls share one corner buffer.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MellaLix.Features
{
    public sealed class DialogGeometry
    {
        /// <summary>
        /// Share of both screen width and height that an element must reach to count as full screen
        /// and end the upward search. For example, on 1920x1080 it needs at least 1728x972 pixels.
        /// </summary>
        private const float FullScreenShare = 0.9f;
        private readonly Vector3[] _corners = new Vector3[4];

        public RectTransform FindDialog(RectTransform field)
        {
            // Walks up while parents are RectTransforms that are neither a canvas nor full screen,
            // and returns the last such parent. It returns the field itself when its direct parent
            // already stops the walk.
            var dialog = field;
            for (var parent = field.parent as RectTransform;
                 parent != null && !IsRoot(parent);
                 parent = parent.parent as RectTransform)
            {
                dialog = parent;
            }
            return dialog;
        }

        public Rect VisualBounds(RectTransform dialog)
        {
            var bounds = ScreenBounds(dialog);
            // Only direct children are checked. A child that stretches to its parent's full
            // anchors and carries an Image can reach past the dialog's own rect through its
            // offsets, so the union covers the visible frame.
            foreach (RectTransform child in dialog)
            {
                if (!IsBackground(child)) { continue; }
                var childBounds = ScreenBounds(child);
                bounds = Rect.MinMaxRect(Mathf.Min(bounds.xMin, childBounds.xMin),
                    Mathf.Min(bounds.yMin, childBounds.yMin), Mathf.Max(bounds.xMax, childBounds.xMax),
                    Mathf.Max(bounds.yMax, childBounds.yMax));
            }
            return bounds;
        }

        public Rect ScreenBounds(RectTransform rect)
        {
            // Corner 0 is bottom-left and corner 2 is top-right, so the result treats the rect as
            // unrotated.
            rect.GetWorldCorners(_corners);
            var camera = CanvasCamera(rect);
            var min = RectTransformUtility.WorldToScreenPoint(camera, _corners[0]);
            var max = RectTransformUtility.WorldToScreenPoint(camera, _corners[2]);
            return Rect.MinMaxRect(min.x, min.y, max.x, max.y);
        }

        public Vector3 WorldOffset(RectTransform rect, Vector2 screenOffset)
        {
            var camera = CanvasCamera(rect);
            var center = ScreenBounds(rect).center;
            // Screen points are projected onto the parent's plane, the space in which the rect's
            // position moves. A rect without a RectTransform parent uses its own plane.
            var parent = rect.parent as RectTransform ?? rect;
            Vector3 from, to;
            RectTransformUtility.ScreenPointToWorldPointInRectangle(parent, center, camera, out from);
            RectTransformUtility.ScreenPointToWorldPointInRectangle(parent, center + screenOffset, camera, out to);
            return to - from;
        }

        private static Camera CanvasCamera(Transform transform)
        {
            var canvas = transform.GetComponentInParent<Canvas>();
            // Overlay canvases map screen to world without a camera, so null is returned for them
            // and for elements outside any canvas.
            return canvas == null || canvas.rootCanvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : canvas.rootCanvas.worldCamera;
        }

        private static bool IsBackground(RectTransform child)
        {
            return child.anchorMin == Vector2.zero && child.anchorMax == Vector2.one && child.gameObject.activeSelf && child.GetComponent<Image>() != null;
        }

        private bool IsRoot(RectTransform rect)
        {
            return rect.GetComponent<Canvas>() != null || IsFullScreen(rect);
        }

        private bool IsFullScreen(RectTransform rect)
        {
            var bounds = ScreenBounds(rect);
            return bounds.width >= Screen.width * FullScreenShare && bounds.height >= Screen.height * FullScreenShare;
        }
    }
}
