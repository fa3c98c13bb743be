/*
 * Edits a TMP_InputField by rebuilding its text string and then writing the text and caret back.
 * In this way it repeats the field's own rules: a selection is removed before an edit, each
 * character is validated, and the character limit is honored. Every edit reads the selection
 * through RemoveSelection, checks characters with Validate and IsFull, and finishes in SetText.
 * Insert skips rejected characters and keeps going, Replace is all or nothing, and Backspace
 * deletes either the selection or the single character before the caret.
 */
using TMPro;
using UnityEngine;

namespace MellaLix.Features
{
    public sealed class InputFieldEditor : ITextEditor, ITextSurface
    {
        private readonly TMP_InputField _field;

        public InputFieldEditor(TMP_InputField field)
        {
            _field = field;
        }

        public string Text => _field.text;
        /// <summary>
        /// The caret is clamped to 0 through the text length, so callers can safely index Text at
        /// Caret minus 1.
        /// </summary>
        public int Caret => Mathf.Clamp(_field.selectionStringFocusPosition, 0, _field.text.Length);
        /// <summary>
        /// A selection exists when anchor and focus differ, whichever comes first.
        /// </summary>
        public bool HasSelection => _field.selectionStringAnchorPosition != _field.selectionStringFocusPosition;

        public bool Insert(string typed)
        {
            string text = RemoveSelection(out int position);
            bool inserted = false;
            foreach (char typedCharacter in typed)
            {
                char character = Validate(text, position, typedCharacter);
                // A '\0' result means validation rejected the character. Once the limit is
                // reached, the remaining characters are skipped. For example, with a limit of 5,
                // text "abcd" and typed "xyz" give "abcdx", and the method returns true.
                if (character == '\0' || IsFull(text))
                    continue;
                text = text.Insert(position, character.ToString());
                position++;
                inserted = true;
            }
            // SetText runs even when nothing was inserted, so a removed selection still takes
            // effect.
            SetText(text, position);
            return inserted;
        }

        public bool Replace(int start, int length, string replacement)
        {
            string current = _field.text;
            // Out-of-range arguments return false before the field is touched.
            if (start < 0 || length < 0 || start + length > current.Length)
                return false;

            string text = current.Remove(start, length);
            int position = start;
            foreach (char typed in replacement)
            {
                char character = Validate(text, position, typed);
                // One rejected or overflowing character aborts the whole edit. Because work
                // happens on a local string, the field stays unchanged.
                if (character == '\0' || IsFull(text))
                    return false;
                text = text.Insert(position, character.ToString());
                position++;
            }
            SetText(text, position);
            return true;
        }

        public void Backspace()
        {
            // When a selection existed, removing it is the whole deletion, and no extra character
            // is removed.
            bool selected = HasSelection;
            string text = RemoveSelection(out int position);
            if (!selected && position > 0)
            {
                position--;
                text = text.Remove(position, 1);
            }
            SetText(text, position);
        }

        public void MoveCaret(int step)
        {
            int position = _field.selectionStringFocusPosition + step;
            _field.stringPosition = Mathf.Clamp(position, 0, _field.text.Length);
            ShowCaret();
        }

        public void Submit()
        {
            _field.SendOnSubmit();
            _field.DeactivateInputField(false);
        }

        private bool IsFull(string text)
        {
            // A limit of 0 or below means unlimited.
            return _field.characterLimit > 0 && text.Length >= _field.characterLimit;
        }

        private string RemoveSelection(out int position)
        {
            string text = _field.text;
            int anchor = Mathf.Clamp(_field.selectionStringAnchorPosition, 0, text.Length);
            int focus = Mathf.Clamp(_field.selectionStringFocusPosition, 0, text.Length);
            position = Mathf.Min(anchor, focus);
            // For example, anchor 5 and focus 2 give position 2, and 3 characters are removed.
            return text.Remove(position, Mathf.Abs(focus - anchor));
        }

        // A caller-supplied delegate wins over the built-in character validation.
        private char Validate(string text, int position, char character)
        {
            if (_field.onValidateInput != null)
                return _field.onValidateInput(text, position, character);
            // Built-in validation applies only when a validation mode is set. Otherwise the
            // character passes unchanged.
            if (_field.characterValidation != TMP_InputField.CharacterValidation.None)
                return _field.Validate(text, position, character);
            return character;
        }

        private void SetText(string text, int position)
        {
            _field.text = text;
            // The caret is set after the text, so the position refers to the new string.
            _field.stringPosition = position;
            ShowCaret();
        }

        private void ShowCaret()
        {
            _field.UpdateLabel();
            _field.SetCaretVisible();
        }
    }
}
