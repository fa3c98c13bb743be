/*
 * Builds a focused GuiInputField on a new GameObject and feeds strings through an input method one
 * character at a time, so tests can drive input methods against a real field editor.
 */
using GUIFramework;
using MellaLix.Features;
using UnityEngine;

namespace MellaLix.Tests
{
    // A focused game text field, for the parts that type into one.
    public static class Fields
    {
        public static GuiInputField Focused(string text = "", int limit = 0)
        {
            // The RectTransform is listed so the field gets one.
            var field = new GameObject("Field", typeof(RectTransform), typeof(GuiInputField)).GetComponent<GuiInputField>();
            field.text = text;
            // A limit of 0 goes straight through; in TextMeshPro that means no limit.
            field.characterLimit = limit;
            field.ActivateInputField();
            return field;
        }

        public static InputFieldEditor Type(this IInputMethod input, string characters, InputFieldEditor editor = null)
        {
            // Without an editor a fresh, empty, focused field is used; passing one lets a test
            // keep typing into the same field.
            editor = editor ?? new InputFieldEditor(Focused());
            foreach (var character in characters)
            {
                input.Type(character, editor);
            }
            return editor;
        }
    }
}
