/*
 * Supplies the text entry field of the shared popup while the popup is visible and the field is
 * active in the hierarchy. Otherwise it returns an empty list.
 */
using System.Collections.Generic;
using GUIFramework;

namespace MellaLix.Infrastructure
{
    public sealed class PopupEntry : IFieldSource
    {
        public IReadOnlyList<GuiInputField> Fields
        {
            get
            {
                var field = UnifiedPopup.IsVisible() ? UnifiedPopup.instance.textEntryField : null;
                return field != null && field.gameObject.activeInHierarchy ? new[] { field } : System.Array.Empty<GuiInputField>();
            }
        }
    }
}
