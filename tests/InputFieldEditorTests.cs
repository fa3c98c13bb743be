/*
 * Checks InputFieldEditor against focused fields made by Fields.Focused. Inserts are cut off at
 * the field's character limit, characters are filtered by the field's validation, and inserts and
 * backspaces replace the selected range.
 */
using MellaLix.Features;
using TMPro;
using Xunit;

namespace MellaLix.Tests
{
    public sealed class InputFieldEditorTests
    {
        [Fact]
        public void InsertStopsAtTheCharacterLimit()
        {
            var editor = new InputFieldEditor(Fields.Focused("a", 3));
            // Insert returns true when part of the text fits: of "bcd" only "bc" fits the limit of
            // 3, giving "abc". Once the field is full, Insert and Replace both return false and
            // leave the text unchanged.
            Assert.True(editor.Insert("bcd"));
            Assert.Equal("abc", editor.Text);
            Assert.False(editor.Insert("e"));
            Assert.False(editor.Replace(0, 1, "xy"));
            Assert.Equal("abc", editor.Text);
        }

        [Fact]
        public void FieldValidationDropsRefusedCharactersAndOnValidateInputWins()
        {
            var field = Fields.Focused();
            field.characterValidation = TMP_InputField.CharacterValidation.Alphanumeric;
            var editor = new InputFieldEditor(field);
            // Alphanumeric validation drops the space and the '!' from "a b!", leaving "ab". Once
            // onValidateInput is set, its result is used instead, so the space passes and 'c' is
            // uppercased.
            editor.Insert("a b!");
            Assert.Equal("ab", editor.Text);
            field.onValidateInput = (text, index, character) => char.ToUpper(character);
            editor.Insert(" c");
            Assert.Equal("ab C", editor.Text);
        }

        [Fact]
        public void InsertAndBackspaceReplaceTheSelection()
        {
            var field = Fields.Focused("hello");
            // Anchor 4 and focus 1 select "ell" in "hello". Inserting "a" replaces that selection,
            // giving "hao" with the caret after the new character at 2.
            field.selectionStringAnchorPosition = 4;
            field.selectionStringFocusPosition = 1;
            var editor = new InputFieldEditor(field);
            editor.Insert("a");
            Assert.Equal("hao", editor.Text);
            Assert.Equal(2, editor.Caret);
            // With the anchor at 0, "ha" is selected, so Backspace removes both characters. The
            // next Backspace removes nothing because no selection is left and nothing lies before
            // the caret, until MoveCaret puts the caret after the "o".
            field.selectionStringAnchorPosition = 0;
            editor.Backspace();
            Assert.Equal("o", editor.Text);
            editor.Backspace();
            Assert.Equal("o", editor.Text);
            editor.MoveCaret(5);
            editor.Backspace();
            Assert.Equal(string.Empty, editor.Text);
        }
    }
}
