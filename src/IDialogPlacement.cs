/*
 * Place runs when the keyboard opens beside a field, after the view is shown, and Restore undoes
 * it on close.
 */
using MellaLix.Features;
using UnityEngine;

namespace MellaLix.Infrastructure
{
    public interface IDialogPlacement
    {
        void Place(RectTransform field, IKeyboardView keyboard);
        void Restore();
    }
}
