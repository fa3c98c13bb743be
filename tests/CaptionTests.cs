/*
 * Checks key captions, the choice of layout by language, when the kanji table is read, and
 * LetterVariants. Each test gets a fresh instance, so the constructor installs an English
 * Localization and wraps the embedded-text reader to count reads, and Dispose removes the
 * Localization so the next test starts without one.
 */
using System;
using System.Linq;
using MellaLix.Features;
using MellaLix.Infrastructure;
using Xunit;

namespace MellaLix.Tests
{
    public sealed class CaptionTests : IDisposable
    {
        private readonly KeyCaption _captions = new KeyCaption(new GameLanguage());
        /// <summary>
        /// Counts calls to the reader given to LanguageLayouts, so a test can see when and how
        /// often embedded text is read.
        /// </summary>
        private int _reads;
        private readonly LanguageLayouts _layouts;

        public CaptionTests()
        {
            Localization.instance = new Localization("English");
            _layouts = new LanguageLayouts(name => { _reads++; return EmbeddedText.Read(name); });
        }

        [Fact]
        public void CombiningMarksShowOnADottedCircleAndSpecialKeysAreLocalized()
        {
            Localization.instance.AddWord("button_space", "Space");
            var layout = new KeyLayout();
            layout.Reset(_layouts.For("Thai"));
            // Keys five and six of the second row; the second is a combining mark, captioned on a
            // dotted circle so it can show alone.
            Assert.Equal(new[] { "ถ", "◌ุ" }, layout.Rows[1].Skip(4).Take(2).Select(key => _captions.Of(layout, key)));
            // Passes only if the caption goes through the Localization installed above, where
            // AddWord gave button_space the word Space.
            Assert.Equal("Space", _captions.Of(layout, layout.Rows.Last().Single(key => key.Action == KeyAction.Space)));
            layout.ShowSymbols = true;
            Assert.Equal("$", _captions.Of(layout, layout.Rows[0][3]));
        }

        [Fact]
        public void UnknownLanguageGivesEnglishAndTurkishShiftsDottedI()
        {
            // An unknown name and null both fall back to the very same English instance, as
            // Assert.Same checks.
            Assert.Same(LanguageLayouts.English, _layouts.For("Klingon"));
            Assert.Same(LanguageLayouts.English, _layouts.For(null));
            var turkish = _layouts.For("Turkish");
            Assert.Equal('I', turkish.ShiftedOf(0, 7));
            Assert.Equal('İ', turkish.ShiftedOf(1, 10));
        }

        [Fact]
        public void KanjiTableIsReadOnceWhenFirstNeeded()
        {
            var input = _layouts.For("Japanese").CreateInput();
            // Creating the input reads nothing; the table is read only once typing needs it.
            Assert.Equal(0, _reads);
            input.Type("やま");
            Assert.Equal("山", string.Concat(input.Candidates));
            var other = _layouts.For("Japanese").CreateInput();
            other.Type("もり");
            Assert.Equal("森守", string.Concat(other.Candidates));
            // The second input reuses the table the first one loaded, so the count stays at one.
            Assert.Equal(1, _reads);
        }

        [Fact]
        public void LetterVariantsFollowCaseAndSkipNonLetters()
        {
            // Indexes 4 and 5 of the ten lower-case forms of a.
            Assert.Equal("äå", LetterVariants.Of('a').Substring(4, 2));
            // Upper-casing śšșşß gives ŚŠȘŞ and ß, which stays lower case, so the char.IsUpper
            // filter drops it.
            Assert.Equal("ŚŠȘŞ", LetterVariants.Of('S'));
            // A digit has no entry in the table, so the result is empty.
            Assert.Equal(string.Empty, LetterVariants.Of('7'));
        }

        public void Dispose()
        {
            Localization.instance = null;
        }
    }
}
