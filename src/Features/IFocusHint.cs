/*
 * Shows or hides a hint beside a text field naming a button.
 */
using UnityEngine;

namespace MellaLix.Features
{
    public interface IFocusHint
    {
        void Show(RectTransform field, string button, bool visible);
    }
}
