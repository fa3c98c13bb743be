/*
 * Describes one language's key rows, optional shifted rows, label, punctuation and input-method
 * factory. Each With method returns a shallow MemberwiseClone with one change, so layouts are
 * built by chaining and the original stays as it was. The copies share the same row arrays.
 */
using System;
using System.Globalization;

namespace MellaLix.Features
{
    public sealed class LanguageLayout
    {
        public const char Gap = ' ';
        private const int LabelLength = 3;

        public LanguageLayout(params string[] rows) : this(CultureInfo.InvariantCulture, rows) { }

        public LanguageLayout(CultureInfo culture, params string[] rows)
        {
            Culture = culture;
            Rows = rows;
            // The default label is the first three characters of the first row in upper case, so
            // "qwertyuiop" gives "QWE". An empty rows array throws here.
            Label = rows[0].Substring(0, Math.Min(LabelLength, rows[0].Length)).ToUpper(culture);
        }

        public CultureInfo Culture { get; }

        public string[] Rows { get; }

        public string[] ShiftRows { get; private set; }

        public string Label { get; private set; }

        /// <summary>
        /// Each CreateInput call invokes this factory, so the default yields a fresh PlainInput
        /// every time.
        /// </summary>
        private Func<IInputMethod> _input = () => new PlainInput();

        public char Comma { get; private set; } = ',';

        public char Period { get; private set; } = '.';

        public LanguageLayout WithShift(params string[] rows)
        {
            var shifted = Copy();
            shifted.ShiftRows = rows;
            return shifted;
        }

        public LanguageLayout WithLabel(string label)
        {
            var labelled = Copy();
            labelled.Label = label;
            return labelled;
        }

        public LanguageLayout WithPunctuation(char comma, char period)
        {
            var layout = Copy();
            layout.Comma = comma;
            layout.Period = period;
            return layout;
        }

        public LanguageLayout WithInput(Func<IInputMethod> input)
        {
            var layout = Copy();
            layout._input = input;
            return layout;
        }

        public IInputMethod CreateInput()
        {
            return _input();
        }

        public char ShiftedOf(int row, int index)
        {
            var character = Rows[row][index];
            // Without explicit shifted rows, the character is upper-cased by the layout's culture,
            // so culture-specific casing applies.
            return ShiftRows == null ? char.ToUpper(character, Culture) : ShiftRows[row][index];
        }

        private LanguageLayout Copy()
        {
            return (LanguageLayout)MemberwiseClone();
        }
    }
}
