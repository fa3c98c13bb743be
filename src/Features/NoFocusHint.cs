using UnityEngine;

namespace MellaLix.Features
{
    // For fields that show no hint.
    public sealed class NoFocusHint : IFocusHint
    {
        /// <summary>
        /// Empty on purpose; Plugin gives this to the server password and filter fields.
        /// </summary>
        public void Show(RectTransform field, string button, bool visible)
        {
        }
    }
}
