/*
 * Holds the on-screen keyboard's rows and cursor for one native language plus English. Rows are
 * rebuilt through KeyRowBuilder whenever the language or symbol mode changes. Build bumps Version
 * when the rows are replaced wholesale. Choice handling swaps only row 0 and bumps Revision,
 * keeping the saved digit row to put back. The cursor is Row and Index plus a horizontal anchor,
 * so vertical moves land on the key nearest the column last chosen horizontally.
 */
using System;
using System.Collections.Generic;

namespace MellaLix.Features
{
    public sealed class KeyLayout
    {
        public const int DefaultRows = 6;
        private readonly List<List<Key>> _rows = new List<List<Key>>();
        private readonly KeyChoices _choices = new KeyChoices();
        private LanguageLayout _native = LanguageLayouts.English;
        private LanguageLayout _language = LanguageLayouts.English;
        private bool _showSymbols;
        private List<Key> _digitRow = new List<Key>();
        /// <summary>
        /// Centre of the last horizontally chosen key. Vertical moves read it but leave it
        /// unchanged, so moving up and down through rows of different widths stays in one column.
        /// </summary>
        private float _anchor;

        public KeyLayout()
        {
            Reset(LanguageLayouts.English);
        }

        public IReadOnlyList<IReadOnlyList<Key>> Rows => _rows;

        public IInputMethod Input { get; private set; }

        public int Width { get; private set; }

        public int Version { get; private set; }

        // Bumped when the top row is swapped in place; the shape stays.
        public int Revision { get; private set; }

        public int Row { get; private set; }

        public int Index { get; private set; }

        public Key Selected => _rows[Row][Index];

        public bool Shifted { get; set; }

        public bool ChoicesShown => _choices.Shown;

        public bool ChoicesFocused => _choices.Focused;

        public bool ShowSymbols
        {
            get => _showSymbols;
            set
            {
                if (_showSymbols != value)
                {
                    _showSymbols = value;
                    Build();
                }
            }
        }

        // Room for the taller of the native layout and English.
        public int MaxRows => Math.Max(KeyRowBuilder.RowsOf(_native), KeyRowBuilder.RowsOf(LanguageLayouts.English));

        /// <summary>
        /// Compares references, since LanguageLayout defines no equality, so a layout derived from
        /// English by a With call counts as a different language.
        /// </summary>
        public bool CanSwitchLanguage => _native != LanguageLayouts.English;

        public void Reset(LanguageLayout language)
        {
            // Resetting to the same native language keeps the current language, so a switch to
            // English survives, though Input is still recreated.
            if (_native != language)
            {
                _native = language;
                _language = language;
            }
            Input = _language.CreateInput();
            _showSymbols = false;
            Shifted = false;
            Row = 0;
            Index = 0;
            Build();
        }

        public void SwitchLanguage()
        {
            // With English as the native layout both branches pick English, which is also why
            // CanSwitchLanguage is false then.
            _language = _language == _native ? LanguageLayouts.English : _native;
            Input = _language.CreateInput();
            _showSymbols = false;
            Build();
        }

        public char CharacterOf(Key key)
        {
            return Shifted ? key.ShiftCharacter : key.Character;
        }

        // Naming the key toggles: a native layout gets English behind it, English gets the native back.
        public string Label(Key key)
        {
            switch (key.Action)
            {
                case KeyAction.Character:
                {
                    return CharacterOf(key).ToString();
                }
                case KeyAction.Choice:
                case KeyAction.NextPage:
                {
                    // Empty choice slots hold '\0' and get an empty label rather than a control
                    // character.
                    return key.Character == '\0' ? string.Empty : key.Character.ToString();
                }
                case KeyAction.Shift:
                {
                    return "Shift";
                }
                case KeyAction.Symbols:
                {
                    // In symbol mode the key names the language to go back to; otherwise it offers
                    // the symbols.
                    return _showSymbols ? _language.Label : "#+=";
                }
                case KeyAction.Language:
                {
                    return (_language == _native ? LanguageLayouts.English : _native).Label;
                }
                case KeyAction.Space:
                {
                    // Names starting with "$" are passed through the language's Localize by
                    // KeyCaption.
                    return "$button_space";
                }
                case KeyAction.Backspace:
                {
                    return "$menu_remove";
                }
                default:
                {
                    return "$menu_ok";
                }
            }
        }

        public void MoveHorizontal(int step)
        {
            var count = _rows[Row].Count;
            // Adding count before the modulo wraps left moves: Index 0 with step -1 in a row of 10
            // gives 9.
            Index = (Index + step + count) % count;
            _anchor = Selected.Center;
        }

        public void MoveVertical(int step)
        {
            Row = (Row + step + _rows.Count) % _rows.Count;
            // Rows differ in length, so the index is chosen by the anchor rather than kept.
            Index = NearestIndex(_rows[Row], _anchor);
        }

        // Symbols build their own rows, so choices only mix into the letter rows.
        public void ShowChoices(IReadOnlyList<char> items)
        {
            // Show returns false when the same set is already visible, so repeated calls leave
            // Revision alone.
            if (!_showSymbols && _choices.Show(items))
            {
                ReplaceTopRow(_choices.Row(ChoiceOffset));
            }
        }

        public void ClearChoices()
        {
            if (_choices.Shown)
            {
                _choices.Clear();
                // Puts back the top row saved by the last Build.
                ReplaceTopRow(_digitRow);
            }
        }

        public void NextChoicePage()
        {
            _choices.NextPage();
            ReplaceTopRow(_choices.Row(ChoiceOffset));
        }

        public void FocusChoices()
        {
            if (!_choices.Shown || _choices.Focused)
            {
                return;
            }
            // Saves the current cursor so LeaveChoices can return to it, then moves to the first
            // choice slot.
            _choices.Focus(Row, Index);
            Row = 0;
            Index = 0;
            _anchor = Selected.Center;
        }

        public void LeaveChoices(bool restore)
        {
            if (!_choices.Focused)
            {
                return;
            }
            _choices.Release();
            if (restore)
            {
                // Clamped so the saved position stays within the current rows.
                Row = Math.Min(_choices.ReturnRow, _rows.Count - 1);
                Index = Math.Min(_choices.ReturnIndex, _rows[Row].Count - 1);
                _anchor = Selected.Center;
            }
        }

        private static int NearestIndex(List<Key> row, float x)
        {
            var nearest = 0;
            for (var index = 1; index < row.Count; index++)
            {
                // The strict comparison keeps the first of equally near keys, and an empty row
                // yields 0.
                if (Math.Abs(row[index].Center - x) < Math.Abs(row[nearest].Center - x))
                {
                    nearest = index;
                }
            }
            return nearest;
        }

        private void Build()
        {
            // Remembered before the rows are replaced. The rebuilt layout may have a different row
            // count, and a cursor on the bottom row should stay on the bottom row.
            var bottom = _rows.Count > 0 && Row == _rows.Count - 1;
            _rows.Clear();
            _rows.AddRange(KeyRowBuilder.Build(_language, _showSymbols, CanSwitchLanguage, out var width));
            Width = width;
            // Symbol rows never take choices, so there is no digit row to restore.
            _digitRow = _showSymbols ? new List<Key>() : _rows[0];
            // Rebuilt rows carry no choice row, so choice state and focus are dropped to match.
            _choices.Clear();
            _choices.Release();
            Row = bottom ? _rows.Count - 1 : Math.Min(Row, _rows.Count - 1);
            Index = NearestIndex(_rows[Row], _anchor);
            _anchor = Selected.Center;
            Version++;
        }

        private void ReplaceTopRow(List<Key> row)
        {
            _rows[0] = row;
            Revision++;
        }

        /// <summary>
        /// Centres the ten slots: a Width of 12 gives an offset of 1.
        /// </summary>
        private float ChoiceOffset => (Width - KeyChoices.Slots) / 2.0f;
    }
}
