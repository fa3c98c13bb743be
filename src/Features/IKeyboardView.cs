/*
 * The drawn keyboard: shown at a scale, redrawn from a KeyLayout, measured and moved by placement
 * code, and hidden.
 */
using UnityEngine;

namespace MellaLix.Features
{
    public interface IKeyboardView
    {
        Rect ScreenRect { get; }
        float MaxHeight { get; }
        void MoveBy(Vector2 offset);
        void ResetPosition();
        void Show(float scale);
        void Hide();
        void Refresh(KeyLayout layout);
    }
}
