/*
 * Runs a pad-controlled on-screen keyboard for whichever text field has focus. Each Update first
 * checks for a focused field and an active pad, and closes the keyboard if either is missing. For
 * a new field it opens a session: it resets the shared KeyLayout, wraps the field in an
 * InputFieldEditor, shows and places the view, and takes over input and navigation. It then turns
 * this frame's buttons into moves and key presses and redraws the view. Close undoes the opening
 * steps. Language changes reach the feature only after Enable, and Disable also closes.
 */
using MellaLix.Config;
using MellaLix.Infrastructure;
using TMPro;
using UnityEngine;

namespace MellaLix.Features
{
    // Opens the keyboard beside a focused field while the pad is active, and turns the pad's buttons into keys.
    public sealed class OnscreenKeyboardFeature : IFeature
    {
        private readonly IPadInput _input;
        private readonly IFocusedField _focus;
        private readonly IKeyboardView _view;
        private readonly ModSettings _settings;
        private readonly IGameLanguage _language;
        private readonly LanguageLayouts _layouts;
        private readonly IDialogPlacement _placement;
        private readonly IUiScale _scale;
        /// <summary>
        /// One layout reused by every session: Open resets it, and both the session and the view
        /// read it.
        /// </summary>
        private readonly KeyLayout _layout = new KeyLayout();
        private TMP_InputField _field;
        /// <summary>
        /// Null whenever the keyboard is closed; Open sets it together with _field, and Close
        /// clears both.
        /// </summary>
        private KeyboardSession _session;

        public OnscreenKeyboardFeature(IPadInput input, IFocusedField focus, IKeyboardView view, ModSettings settings,
            IGameLanguage language, LanguageLayouts layouts, IDialogPlacement placement, IUiScale scale)
        {
            _input = input;
            _focus = focus;
            _view = view;
            _settings = settings;
            _language = language;
            _layouts = layouts;
            _placement = placement;
            _scale = scale;
        }

        public void Enable()
        {
            _language.Changed += OnLanguageChanged;
        }

        public void Update()
        {
            var field = _focus.Current;
            // Close returns at once when nothing is open, so idle frames cost nothing more.
            if (field == null || !_input.IsActive)
            {
                Close();
                return;
            }
            // A different field reopens in place: Open replaces the session and field without
            // running Close first.
            if (_session == null || field != _field)
            {
                Open(field);
            }
            ReadPad();
            // ReadPad may have closed the keyboard through B or Start, so the view is refreshed
            // only while a session remains.
            if (_session != null)
            {
                _view.Refresh(_layout);
            }
        }

        public void Disable()
        {
            _language.Changed -= OnLanguageChanged;
            Close();
        }

        private void Open(TMP_InputField field)
        {
            _field = field;
            // The layout is reset before the session is built on it.
            _layout.Reset(Layout());
            _session = new KeyboardSession(_layout, new InputFieldEditor(field));
            _view.Show(_scale.Of(field.transform));
            _view.Refresh(_layout);
            // Placement comes after Show and Refresh, so it receives the view as drawn at this
            // scale.
            _placement.Place((RectTransform)field.transform, _view);
            // These stay on until Close turns them back: pad input is blocked and field navigation
            // is off.
            _input.Blocking = true;
            _focus.Navigation = false;
        }

        // The setting names a layout; empty, the layout follows the game's language.
        private LanguageLayout Layout()
        {
            // Example: with the setting empty and the game in Korean this gives the Korean layout.
            // With the setting Japanese it gives Japanese whatever the game's language is. An
            // unknown name gives English.
            return _layouts.For(string.IsNullOrEmpty(_settings.Layout) ? _language.Current : _settings.Layout);
        }

        private void ReadPad()
        {
            if (_input.Pressed("JoyButtonB"))
            {
                // While the accents list is open, B closes only the list; a second B closes the
                // keyboard.
                if (_session.AccentsOpen)
                {
                    _session.CloseAccents();
                    return;
                }
                // Saved before Close, which clears _field, so the field can still be deactivated
                // afterwards.
                var field = _field;
                Close();
                // Passing false leaves the field's selection as it is.
                field.DeactivateInputField(false);
                return;
            }
            if (_input.Pressed("JoyStart"))
            {
                // Submit runs while the session still exists, and Close drops it afterwards.
                _session.Submit();
                Close();
                return;
            }
            // Directions act through Repeated, and the d-pad and left stick do the same. Opposite
            // directions in one frame both apply, left then right.
            if (_input.Repeated("JoyDPadLeft") || _input.Repeated("JoyLStickLeft"))
            {
                _layout.MoveHorizontal(-1);
            }
            if (_input.Repeated("JoyDPadRight") || _input.Repeated("JoyLStickRight"))
            {
                _layout.MoveHorizontal(1);
            }
            if (_input.Repeated("JoyDPadUp") || _input.Repeated("JoyLStickUp"))
            {
                _layout.MoveVertical(-1);
                // Only vertical moves dismiss the accents list; horizontal moves leave it open.
                _session.DismissAccentsOnNavigation();
            }
            if (_input.Repeated("JoyDPadDown") || _input.Repeated("JoyLStickDown"))
            {
                _layout.MoveVertical(1);
                _session.DismissAccentsOnNavigation();
            }
            // Read after the moves, so A acts on the key selected this frame. Keys for which
            // Repeats is false type once per press.
            var key = _layout.Selected;
            if (KeyboardSession.Repeats(key) ? _input.Repeated("JoyButtonA") : _input.Pressed("JoyButtonA"))
            {
                _session.Press(key);
            }
            if (_input.Repeated("JoyButtonX"))
            {
                _session.Backspace();
            }
            if (_input.Repeated("JoyButtonY"))
            {
                _session.Space();
            }
            if (_input.Pressed("JoyLTrigger"))
            {
                // The left trigger toggles shift once per press.
                _layout.Shifted = !_layout.Shifted;
            }
            if (_input.Repeated("JoyLBumper"))
            {
                _session.MoveCaret(-1);
            }
            if (_input.Repeated("JoyRBumper"))
            {
                _session.MoveCaret(1);
            }
            if (_input.Pressed("JoyRTrigger"))
            {
                _session.ToggleChoices();
            }
        }

        private void Close()
        {
            if (_session == null)
            {
                return;
            }
            // Session and field are cleared first, so a second Close stops at the check above.
            _session = null;
            _field = null;
            // Any pending composition in the layout's input is cancelled before the view hides.
            _layout.Input.Cancel();
            _view.Hide();
            _placement.Restore();
            _input.Blocking = false;
            _focus.Navigation = true;
        }

        private void OnLanguageChanged()
        {
            // While closed this does nothing, because the next Open resets the layout anyway. A
            // layout named by the setting does not follow the game's language.
            if (_session != null && string.IsNullOrEmpty(_settings.Layout))
            {
                _layout.Reset(Layout());
            }
        }
    }
}
