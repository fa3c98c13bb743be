using GUIFramework;
using TMPro;
using UnityEngine.EventSystems;

namespace MellaLix.Infrastructure
{
    public sealed class FocusedField : IFocusedField
    {
        public TMP_InputField Current
        {
            get
            {
                var selected = EventSystem.current;
                if (selected == null || selected.currentSelectedGameObject == null) { return null; }
                var field = selected.currentSelectedGameObject.GetComponent<GuiInputField>();
                return field != null && field.isFocused && field.isActiveAndEnabled ? field : null;
            }
        }

        public bool Navigation
        {
            get { return EventSystem.current == null || EventSystem.current.sendNavigationEvents; }
            set
            {
                if (EventSystem.current != null) { EventSystem.current.sendNavigationEvents = value; }
            }
        }
    }
}
