/*
 * Turns key presses into edits and keeps the choice strip in step. Editing actions first go to the
 * layout's current input method and fall back to the ITextEditor when the method does not take
 * them. After each edit, Settle shows the method's candidates while it is choosing. Otherwise it
 * clears the strip, unless the strip holds accent variants. AccentsOpen is the only state kept
 * here; it marks the strip as holding accented letters rather than candidates.
 */
namespace MellaLix.Features
{
    public sealed class KeyboardSession
    {
        private readonly KeyLayout _layout;
        private readonly ITextEditor _editor;

        public KeyboardSession(KeyLayout layout, ITextEditor editor)
        {
            _layout = layout;
            _editor = editor;
        }

        public bool AccentsOpen { get; private set; }

        /// <summary>
        /// Only Choice and NextPage keys report as non-repeating.
        /// </summary>
        public static bool Repeats(Key key)
        {
            return key.Action != KeyAction.Choice && key.Action != KeyAction.NextPage;
        }

        public void Press(Key key)
        {
            switch (key.Action)
            {
                case KeyAction.Character:
                    _layout.Input.Type(_layout.CharacterOf(key), _editor);
                    Settle();
                    break;
                case KeyAction.Choice:
                    Choose(key.Character);
                    break;
                case KeyAction.NextPage:
                    _layout.NextChoicePage();
                    break;
                case KeyAction.Shift:
                    _layout.Shifted = !_layout.Shifted;
                    break;
                case KeyAction.Symbols:
                    // The input method's composition and the accent strip are dropped before the
                    // symbol page or language changes, so neither carries over.
                    Reset();
                    _layout.ShowSymbols = !_layout.ShowSymbols;
                    break;
                case KeyAction.Language:
                    Reset();
                    _layout.SwitchLanguage();
                    break;
                case KeyAction.Space:
                    Space();
                    break;
                case KeyAction.Backspace:
                    Backspace();
                    break;
                // Every action not listed above submits the field.
                default:
                    Submit();
                    break;
            }
        }

        public void Backspace()
        {
            // A true result means the input method consumed the backspace itself.
            if (!_layout.Input.Backspace(_editor))
                _editor.Backspace();
            Settle();
        }

        public void Space()
        {
            if (!_layout.Input.Space(_editor))
                _editor.Insert(" ");
            Settle();
        }

        public void MoveCaret(int step)
        {
            _editor.MoveCaret(step);
            // Any composition is cancelled after the caret moves, so later typing starts fresh at
            // the new position.
            _layout.Input.Cancel();
            Settle();
        }

        public void Submit()
        {
            _editor.Submit();
        }

        public void ToggleChoices()
        {
            // Presses cycle through three stages: leave a focused strip, focus a strip that is
            // shown, or open accents when nothing is shown.
            if (_layout.ChoicesFocused)
            {
                LeaveChoices();
            }
            else if (_layout.ChoicesShown)
            {
                _layout.FocusChoices();
            }
            else
            {
                OpenAccents();
            }
        }

        public void CloseAccents()
        {
            AccentsOpen = false;
            _layout.ClearChoices();
            _layout.LeaveChoices(true);
        }

        public void DismissAccentsOnNavigation()
        {
            // This acts only when accents are open and the selection has moved to a row other than
            // 0.
            if (AccentsOpen && _layout.Row != 0)
            {
                AccentsOpen = false;
                _layout.ClearChoices();
                _layout.LeaveChoices(false);
            }
        }

        // First out of the accent strip, then out of the box.
        private void LeaveChoices()
        {
            if (AccentsOpen)
                CloseAccents();
            else
                _layout.LeaveChoices(true);
        }

        // A letter opens its accented variants; other keys open nothing.
        private void OpenAccents()
        {
            Key key = _layout.Selected;
            // Only character keys outside the symbol page can open accents.
            if (key.Action != KeyAction.Character || _layout.ShowSymbols)
                return;

            string variants = LetterVariants.Of(_layout.CharacterOf(key));
            // An empty variant string opens nothing.
            if (variants.Length > 0)
            {
                AccentsOpen = true;
                _layout.ShowChoices(variants.ToCharArray());
                _layout.FocusChoices();
            }
        }

        private void Choose(char choice)
        {
            // A '\0' choice is an empty slot and is ignored.
            if (choice == '\0')
                return;
            // While the method is choosing, the candidate goes to its Choose. An accent variant is
            // inserted directly.
            if (_layout.Input.Choosing)
                _layout.Input.Choose(choice, _editor);
            else
                _editor.Insert(choice.ToString());
            // Clearing the flag lets Settle close the accent strip.
            AccentsOpen = false;
            Settle();
        }

        private void Reset()
        {
            _layout.Input.Cancel();
            AccentsOpen = false;
        }

        private void Settle()
        {
            // A choosing input method takes priority over an open accent strip.
            if (_layout.Input.Choosing)
                _layout.ShowChoices(_layout.Input.Candidates);
            else if (!AccentsOpen)
            {
                _layout.ClearChoices();
                _layout.LeaveChoices(true);
            }
        }
    }
}
