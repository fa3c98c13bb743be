/*
 * Checks the Korean and Japanese input methods. HangulInput composes jamo into syllables and
 * erases them one jamo at a time. Kana.Convert applies the voicing, semi-voicing and small marks.
 * KanaInput applies a mark to the character before the caret and looks up candidates for its
 * reading in a CandidateTable.
 */
using MellaLix.Features;
using Xunit;

namespace MellaLix.Tests
{
    public sealed class InputMethodTests
    {
        /// <summary>
        /// Each line holds a reading, a space, then its candidates, so き offers 木 and 気 and あき
        /// offers 秋.
        /// </summary>
        private static readonly CandidateTable Kanji = new CandidateTable("き 木気\nあき 秋\n");

        /// <summary>
        /// The cases show a final consonant moving to the next syllable when a vowel follows (ㄷㅏㄹㄱㅏ
        /// gives 달가), two vowels joining into one (ㅗㅏ in 과), a digit ending the syllable, and a
        /// leading vowel left as it is.
        /// </summary>
        [Theory]
        [InlineData("ㄷㅏㄹㄱ", "닭")]
        [InlineData("ㄱㅗㅏ", "과")]
        [InlineData("ㅎㅏㄴㅏ", "하나")]
        [InlineData("ㄷㅏㄹㄱㅏ", "달가")]
        [InlineData("ㅎㅏ1ㄴ", "하1ㄴ")]
        [InlineData("ㅏㄴ", "ㅏㄴ")]
        public void HangulComposesSyllables(string jamo, string expected)
        {
            Assert.Equal(expected, new HangulInput().Type(jamo).Text);
        }

        [Fact]
        public void HangulBackspaceTakesOneJamo()
        {
            var input = new HangulInput();
            var editor = input.Type("ㄷㅏㄹㄱ");
            // Backspace takes the last jamo out of the syllable, so 닭 becomes 달. After all four
            // jamo are gone it returns false.
            Assert.True(input.Backspace(editor));
            Assert.Equal("달", editor.Text);
            input.Backspace(editor);
            input.Backspace(editor);
            input.Backspace(editor);
            Assert.Equal(string.Empty, editor.Text);
            Assert.False(input.Backspace(editor));
        }

        /// <summary>
        /// Marks toggle: a second dakuten undoes the first, dakuten and handakuten swap between ぱ
        /// and ば, Small works in both directions, and a kana with no such form comes back
        /// unchanged.
        /// </summary>
        [Theory]
        [InlineData('か', Kana.Dakuten, 'が')]
        [InlineData('が', Kana.Dakuten, 'か')]
        [InlineData('ぱ', Kana.Dakuten, 'ば')]
        [InlineData('ば', Kana.Handakuten, 'ぱ')]
        [InlineData('ホ', Kana.Handakuten, 'ポ')]
        [InlineData('ウ', Kana.Dakuten, 'ヴ')]
        [InlineData('つ', Kana.Small, 'っ')]
        [InlineData('ャ', Kana.Small, 'ヤ')]
        [InlineData('な', Kana.Dakuten, 'な')]
        public void KanaMarksConvert(char kana, char mark, char expected)
        {
            Assert.Equal(expected, Kana.Convert(kana, mark));
        }

        [Fact]
        public void KanaMarkConvertsTheCharacterBeforeTheCaretOrNothing()
        {
            // With nothing before the caret the mark is dropped rather than inserted. With the
            // caret moved back before '1', it converts the か.
            Assert.Equal(string.Empty, new KanaInput(() => Kanji).Type(Kana.Dakuten.ToString()).Text);
            var editor = new InputFieldEditor(Fields.Focused("か1"));
            editor.MoveCaret(-1);
            new KanaInput(() => Kanji).Type(Kana.Dakuten.ToString(), editor);
            Assert.Equal("が1", editor.Text);
        }

        [Fact]
        public void MovedCaretBreaksTheComposition()
        {
            var input = new KanaInput(() => Kanji);
            var editor = input.Type("あ");
            // Moving the caret ends the composition of あ, so き is inserted before it and forms a
            // reading on its own.
            editor.MoveCaret(-1);
            input.Type("き", editor);
            Assert.Equal("きあ", editor.Text);
            Assert.Equal("木気", string.Concat(input.Candidates));
        }

        [Fact]
        public void ReadingStopsAtTheLongest()
        {
            var input = new KanaInput(() => Kanji);
            // The text ends in "あき", which has its own entry, yet the candidates shown are those
            // of き alone.
            input.Type("ああああああああき");
            Assert.Equal("木気", string.Concat(input.Candidates));
        }
    }
}
