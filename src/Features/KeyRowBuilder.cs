/*
 * Builds the key grid for an on-screen keyboard, measured in key-width units. Build picks the
 * character rows: either the fixed symbol rows, or a digit row followed by the language's rows
 * paired with their shifted forms. It then sets the row width to the longest of those rows, but
 * never less than eleven or less than the special row needs. Each character row is centered in
 * that width. A special row is appended last, and its space bar absorbs whatever width the other
 * keys leave.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MellaLix.Features
{
    // Width is at least eleven units and grows to the longest character row.
    public static class KeyRowBuilder
    {
        /// <summary>
        /// Counts the digit row and the special row that Build adds around the language rows in
        /// letter mode.
        /// </summary>
        public const int ServiceRows = 2;
        private const int MinWidth = 11;
        /// <summary>
        /// 2+1+1+1+2+2 as appended in SpecialRow; the language key adds one more when present.
        /// </summary>
        private const int FixedSpecialWidth = 9; // Shift, Symbols, comma, period, backspace, enter
        private const int MinSpaceWidth = 2;
        private const string Digits = "1234567890";

        private static readonly string[] SymbolRows = { "!@#$%^&*()", "-_=+[]{}\\|", "/:;\"'<>?~`" };

        public static int RowsOf(LanguageLayout language)
        {
            // Matches the letter-mode row count only; symbol mode always yields three symbol rows
            // plus the special row.
            return language.Rows.Length + ServiceRows;
        }

        public static List<List<Key>> Build(LanguageLayout language, bool symbols, bool canSwitchLanguage, out int width)
        {
            var texts = symbols ? SymbolTexts() : LetterTexts(language);
            var specialWidth = FixedSpecialWidth + (canSwitchLanguage ? 1 : 0);
            // With language switching, specialWidth is 10 and the floor becomes 12, so the space
            // bar still gets two units.
            var rowWidth = Math.Max(MinWidth, specialWidth + MinSpaceWidth);
            foreach (var row in texts)
            {
                // Gap characters count toward length, so a row's blank slots still widen the
                // keyboard.
                rowWidth = Math.Max(rowWidth, row.Item1.Length);
            }
            var rows = texts.Select(text => CharacterRow(text, rowWidth)).ToList();
            rows.Add(SpecialRow(language, symbols, canSwitchLanguage, rowWidth, specialWidth));
            width = rowWidth;
            return rows;
        }

        private static List<(string, string)> SymbolTexts()
        {
            // Both layers are the same string, so Shift changes nothing on symbol keys.
            return SymbolRows.Select(row => (row, row)).ToList();
        }

        private static List<(string, string)> LetterTexts(LanguageLayout language)
        {
            var texts = new List<(string, string)> { (Digits, Digits) };
            for (var row = 0; row < language.Rows.Length; row++)
            {
                texts.Add((language.Rows[row], ShiftedRow(language, row)));
            }
            return texts;
        }

        // A space is a gap on both layers, never promoted.
        private static string ShiftedRow(LanguageLayout language, int row)
        {
            var source = language.Rows[row];
            var shifted = new char[source.Length];
            for (var index = 0; index < shifted.Length; index++)
            {
                // The shifted string keeps the source's length and gap positions, because
                // CharacterRow reads both strings by the same index.
                shifted[index] = source[index] == LanguageLayout.Gap ? LanguageLayout.Gap : language.ShiftedOf(row, index);
            }
            return new string(shifted);
        }

        private static List<Key> CharacterRow((string, string) text, int width)
        {
            // Width 12 with a 10-key row gives offset 1.0, and an 11-key row gives 0.5, which
            // produces a half-unit stagger.
            var offset = (width - text.Item1.Length) / 2.0f;
            var keys = new List<Key>();
            for (var index = 0; index < text.Item1.Length; index++)
            {
                // Gaps produce no key but still advance the position, leaving a hole in the row.
                if (text.Item1[index] != LanguageLayout.Gap)
                {
                    keys.Add(new Key(KeyAction.Character, text.Item1[index], text.Item2[index], offset + index, 1.0f));
                }
            }
            return keys;
        }

        // Space fills whatever width is left, so the comma and period keep one unit at every width.
        private static List<Key> SpecialRow(LanguageLayout language, bool symbols, bool canSwitchLanguage, int width, int specialWidth)
        {
            var keys = new List<Key>();
            Append(keys, KeyAction.Shift, '\0', 2);
            Append(keys, KeyAction.Symbols, '\0', 1);
            if (canSwitchLanguage)
            {
                Append(keys, KeyAction.Language, '\0', 1);
            }
            Append(keys, KeyAction.Character, symbols ? ',' : language.Comma, 1);
            // Width 13 with language switching: 13 - 10 = 3 units of space, so the row sums
            // exactly to the width.
            Append(keys, KeyAction.Space, ' ', width - specialWidth);
            Append(keys, KeyAction.Character, symbols ? '.' : language.Period, 1);
            Append(keys, KeyAction.Backspace, '\0', 2);
            Append(keys, KeyAction.Enter, '\0', 2);
            return keys;
        }

        private static void Append(List<Key> keys, KeyAction action, char character, float width)
        {
            // Each key starts where the previous one ends, so special keys sit edge to edge from x
            // = 0.
            var x = keys.Count == 0 ? 0.0f : keys[keys.Count - 1].X + keys[keys.Count - 1].Width;
            keys.Add(new Key(action, character, x, width));
        }
    }
}
