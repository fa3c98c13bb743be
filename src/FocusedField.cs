/*
 * Reports the input field the event system has selected, but only while it is focused, active and
 * enabled, and reads or sets whether that event system sends navigation events.
 */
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
                var system = EventSystem.current;
                if (system == null || system.currentSelectedGameObject == null) { return null; }
                var field = system.currentSelectedGameObject.GetComponent<GuiInputField>();
                return field != null && field.isFocused && field.isActiveAndEnabled ? field : null;
            }
        }

        public bool Navigation
        {
            // With no event system, navigation reads as on and setting it does nothing.
            get { return EventSystem.current == null || EventSystem.current.sendNavigationEvents; }
            set
            {
                if (EventSystem.current != null) { EventSystem.current.sendNavigationEvents = value; }
            }
        }
    }
}
