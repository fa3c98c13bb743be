// Stand-in for TextMeshPro (TMPro.TMP_InputField): text, caret and selection, focus, limit, validation and submit; nothing is drawn.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace TMPro
{
    public class TMP_InputField : MonoBehaviour
    {
        public delegate char OnValidateInput(string text, int charIndex, char addedChar);

        public enum CharacterValidation
        {
            None,
            Alphanumeric,
        }

        public string text { get; set; } = string.Empty;

        public bool isFocused { get; private set; }

        public bool interactable { get; set; } = true;

        public int characterLimit { get; set; }

        public OnValidateInput onValidateInput { get; set; }

        public CharacterValidation characterValidation { get; set; }

        public UnityEvent<string> onSubmit { get; } = new UnityEvent<string>();

        public int selectionStringAnchorPosition { get; set; }

        public int selectionStringFocusPosition { get; set; }

        public int stringPosition
        {
            get => selectionStringFocusPosition;
            set
            {
                selectionStringAnchorPosition = value;
                selectionStringFocusPosition = value;
            }
        }

        public void Select()
        {
            EventSystem.current?.SetSelectedGameObject(gameObject);
        }

        // Focus puts the caret at the end of the text.
        public void ActivateInputField()
        {
            // Here focus is set at once and needs no text component. TextMeshPro's own
            // ActivateInputField only marks the field to activate on its next update.
            isFocused = true;
            stringPosition = text.Length;
        }

        public void DeactivateInputField(bool clearSelection)
        {
            isFocused = false;
            if (clearSelection)
            {
                selectionStringAnchorPosition = selectionStringFocusPosition;
            }
        }

        public char Validate(string text, int pos, char ch)
        {
            return characterValidation == CharacterValidation.Alphanumeric && !char.IsAsciiLetterOrDigit(ch) ? '\0' : ch;
        }

        public void SendOnSubmit()
        {
            onSubmit.Invoke(text);
        }

        public void UpdateLabel()
        {
        }

        public void SetCaretVisible()
        {
        }
    }
}
