/*
 * Converts kana between hiragana and katakana and applies the dakuten, handakuten and small marks.
 * Katakana is shifted to hiragana by the fixed code-point offset between the two blocks, converted
 * there through index-aligned lookup strings, and shifted back. Characters that no table covers
 * come back unchanged.
 */
namespace MellaLix.Features
{
    // Kana conversions: dakuten, handakuten, small kana and the long vowel mark.
    public static class Kana
    {
        public const char Dakuten = '\u309B';
        public const char Handakuten = '\u309C';
        public const char Small = '\u5C0F';
        public const char LongVowel = '\u30FC';

        /// <summary>
        /// Both blocks are laid out in the same order, so one constant offset maps ぁ..ゖ onto ァ..ヶ.
        /// </summary>
        private const int KatakanaOffset = 'ア' - 'あ';
        private const char FirstHiragana = 'ぁ';
        private const char LastHiragana = 'ゖ';

        // Each source string below is written in the same order as its pair, so a
        // character can be mapped by index alone.
        private const string Plain = "かきくけこさしすせそたちつてとはひふへほう";
        /// <summary>
        /// う pairs with ゔ, so dakuten also works on the vowel う.
        /// </summary>
        private const string Voiced = "がぎぐげござじずぜぞだぢづでどばびぶべぼゔ";
        private const string HalfBase = "はひふへほ";
        private const string HalfVoiced = "ばびぶべぼ";
        private const string HalfVoiceless = "ぱぴぷぺぽ";
        private const string Big = "あいうえおつやゆよわかけ";
        private const string Reduced = "ぁぃぅぇぉっゃゅょゎゕゖ";

        public static bool IsMark(char character)
        {
            return character == Dakuten || character == Handakuten || character == Small;
        }

        public static bool IsKana(char character)
        {
            // The long vowel mark lies outside both ranges, so it counts as kana but the case
            // conversions pass it through unchanged.
            return IsHiragana(character) || IsKatakana(character) || character == LongVowel;
        }

        public static string Katakana(string hiragana)
        {
            char[] characters = hiragana.ToCharArray();
            for (int index = 0; index < characters.Length; index++)
            {
                if (IsHiragana(characters[index]))
                    characters[index] = (char)(characters[index] + KatakanaOffset);
            }
            return new string(characters);
        }

        public static string Hiragana(string kana)
        {
            char[] characters = kana.ToCharArray();
            for (int index = 0; index < characters.Length; index++)
                characters[index] = Hiragana(characters[index]);
            return new string(characters);
        }

        public static char Convert(char character, char mark)
        {
            char hiragana = Hiragana(character);
            char converted = ConvertHiragana(hiragana, mark);
            // Katakana input goes back to katakana: カ with dakuten becomes か, then が, then ガ.
            // Hiragana input returns the converted hiragana as it is.
            return hiragana == character ? converted : (char)(converted + KatakanaOffset);
        }

        private static bool IsHiragana(char character)
        {
            return character >= FirstHiragana && character <= LastHiragana;
        }

        private static bool IsKatakana(char character)
        {
            return character >= 'ァ' && character <= 'ヶ';
        }

        private static char Hiragana(char character)
        {
            return IsKatakana(character) ? (char)(character - KatakanaOffset) : character;
        }

        private static char ConvertHiragana(char character, char mark)
        {
            switch (mark)
            {
                case Dakuten:
                    // Pair works in both directions, so dakuten on か gives が and on が gives か
                    // back. On ぱ it gives ば.
                    return Pair(character, Plain, Voiced)
                        ?? Map(character, HalfVoiceless, HalfVoiced) ?? character;
                case Handakuten:
                    // は gives ぱ, ぱ gives は back, and ば is turned into ぱ.
                    return Pair(character, HalfBase, HalfVoiceless)
                        ?? Map(character, HalfVoiced, HalfVoiceless) ?? character;
                default:
                    // Any mark other than the two above, including Small, toggles between
                    // full-size and small kana, as with つ and っ.
                    return Pair(character, Big, Reduced) ?? character;
            }
        }

        private static char? Pair(char character, string first, string second)
        {
            // Tries first to second, then second to first. Null means neither string holds the
            // character.
            return Map(character, first, second) ?? Map(character, second, first);
        }

        private static char? Map(char character, string from, string to)
        {
            int index = from.IndexOf(character);
            return index >= 0 ? to[index] : (char?)null;
        }
    }
}
