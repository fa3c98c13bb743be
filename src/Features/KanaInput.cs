using System;

namespace MellaLix.Features
{
    // Japanese: kana are typed as a reading, then a kanji can replace the
    // reading in place.
    public sealed class KanaInput : CandidateInput
    {
        private const int MaxReadingLength = 8;

        public KanaInput(Func<CandidateTable> kanji) : base(kanji, MaxReadingLength)
        {
        }

        public override void Type(char character, ITextSurface text)
        {
            if (Kana.IsMark(character))
                ApplyMark(character, text);
            else
                base.Type(character, text);
        }

        protected override bool Accepts(char character)
        {
            return Kana.IsKana(character);
        }

        protected override string ReadingOf(string shown)
        {
            return Kana.Hiragana(shown);
        }

        // A mark converts the character just before the caret.  A reading in
        // progress is converted inside its composition.
        private void ApplyMark(char mark, ITextSurface text)
        {
            Composition.Synchronize(text);
            int position = text.Caret - 1;
            if (text.HasSelection || position < 0)
                return;

            char character = text.Text[position];
            char converted = Kana.Convert(character, mark);
            if (converted == character)
                return;

            if (Composition.Active)
            {
                string shown = Composition.Shown;
                Composition.Show(text, shown.Substring(0, shown.Length - 1) + converted);
            }
            else
                text.Replace(position, 1, converted.ToString());
        }
    }
}
