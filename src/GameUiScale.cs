/*
 * Returns the root canvas scale factor for a UI element, or 1 when the element lies outside any
 * canvas.
 */
using UnityEngine;

namespace MellaLix.Infrastructure
{
    public sealed class GameUiScale : IUiScale
    {
        public float Of(Transform element)
        {
            var canvas = element.GetComponentInParent<Canvas>();
            return canvas == null ? 1f : canvas.rootCanvas.scaleFactor;
        }
    }
}
