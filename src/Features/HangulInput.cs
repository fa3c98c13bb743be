/*
 * Composes Korean syllables from typed jamo inside a composition on a text surface. Each keystroke
 * is added to _jamo, and the whole list is recomposed by TryCompose. If the list still forms one
 * syllable, the composition is redrawn. Otherwise a final consonant may move into a new syllable,
 * or a fresh composition begins. Synchronize runs before edits, so a caret moved elsewhere resets
 * the list. Non-jamo characters, space and candidate choices end the composition.
 */
using System.Collections.Generic;

namespace MellaLix.Features
{
    public sealed class HangulInput : InputMethod
    {
        /// <summary>
        /// Positions in these three strings are the initial, vowel and final indices used by the
        /// syllable formula in TryCompose, so their order must not change.
        /// </summary>
        private const string Initials = "ㄱㄲㄴㄷㄸㄹㅁㅂㅃㅅㅆㅇㅈㅉㅊㅋㅌㅍㅎ";
        private const string Vowels = "ㅏㅐㅑㅒㅓㅔㅕㅖㅗㅘㅙㅚㅛㅜㅝㅞㅟㅠㅡㅢㅣ";
        private const string Finals = " ㄱㄲㄳㄴㄵㄶㄷㄹㄺㄻㄼㄽㄾㄿㅀㅁㅂㅄㅅㅆㅇㅈㅊㅋㅌㅍㅎ";
        private const int VowelCount = 21;
        private const int FinalCount = 28;  // includes the empty final jamo
        private const char SyllableBase = '\uAC00';

        /// <summary>
        /// Pairs of typed jamo that merge into one compound vowel or final. ReadVowel and ReadFinal
        /// try at most one merge, with the earlier jamo first in the key.
        /// </summary>
        private static readonly Dictionary<string, char> CompoundVowels =
            new Dictionary<string, char>
            {
                { "\u3157\u314F", '\u3158' },  // ㅗㅏ -> ㅘ
                { "\u3157\u3150", '\u3159' },  // ㅗㅐ -> ㅙ
                { "\u3157\u3163", '\u315A' },  // ㅗㅣ -> ㅚ
                { "\u315C\u3153", '\u315D' },  // ㅜㅓ -> ㅝ
                { "\u315C\u3154", '\u315E' },  // ㅜㅔ -> ㅞ
                { "\u315C\u3163", '\u315F' },  // ㅜㅣ -> ㅟ
                { "\u3161\u3163", '\u3162' },  // ㅡㅣ -> ㅢ
            };
        private static readonly Dictionary<string, char> CompoundFinals =
            new Dictionary<string, char>
            {
                { "\u3131\u3145", '\u3133' },  // ㄱㅅ -> ㄳ
                { "\u3134\u3148", '\u3135' },  // ㄴㅈ -> ㄵ
                { "\u3134\u314E", '\u3136' },  // ㄴㅎ -> ㄶ
                { "\u3139\u3131", '\u313A' },  // ㄹㄱ -> ㄺ
                { "\u3139\u3141", '\u313B' },  // ㄹㅁ -> ㄻ
                { "\u3139\u3142", '\u313C' },  // ㄹㅂ -> ㄼ
                { "\u3139\u3145", '\u313D' },  // ㄹㅅ -> ㄽ
                { "\u3139\u314C", '\u313E' },  // ㄹㅌ -> ㄾ
                { "\u3139\u314D", '\u313F' },  // ㄹㅍ -> ㄿ
                { "\u3139\u314E", '\u3140' },  // ㄹㅎ -> ㅀ
                { "\u3142\u3145", '\u3144' },  // ㅂㅅ -> ㅄ
            };

        /// <summary>
        /// Jamo typed for the syllable under composition, in typing order. Compound vowels and
        /// finals stay here as their two parts and are merged only when composed.
        /// </summary>
        private readonly List<char> _jamo = new List<char>();
        private readonly Composition _composition = new Composition();

        // Builds one syllable from accumulated jamo. `hasFinal` lets the caller
        // tell whether appending a vowel should start a new syllable instead.
        public static bool TryCompose(IReadOnlyList<char> jamo, out char result, out bool hasFinal)
        {
            result = '\0';
            hasFinal = false;
            if (jamo.Count == 0)
                return false;

            int index = 0;
            // Accepted shapes are an initial alone, a vowel alone, an initial plus a vowel, or an
            // initial plus a vowel plus a final. Any jamo left over makes composition fail.
            int initial = Initials.IndexOf(jamo[0]);
            if (initial >= 0)
                index++;
            else if (!IsVowel(jamo[0]))
                return false;

            int vowel = -1;
            int final = 0;
            if (index < jamo.Count && IsVowel(jamo[index]))
            {
                vowel = ReadVowel(jamo, ref index);
                // A vowel without an initial never takes a final, so a consonant typed after it
                // fails to compose.
                if (initial >= 0 && index < jamo.Count && IsFinal(jamo[index]))
                    final = ReadFinal(jamo, ref index);
            }
            if (index != jamo.Count)
                return false;

            hasFinal = final > 0;
            // For ㅎ ㅏ ㄴ the indices are initial 18, vowel 0 and final 4, giving 0xAC00 +
            // (18*21+0)*28 + 4 = 0xD55C, which is 한. A lone initial or lone vowel returns that
            // jamo itself.
            result = initial >= 0 && vowel >= 0
                ? (char)(SyllableBase + (initial * VowelCount + vowel) * FinalCount + final)
                : initial >= 0
                    ? Initials[initial]
                    : Vowels[vowel];
            return true;
        }

        public override void Type(char character, ITextSurface text)
        {
            // Characters outside the jamo sets end the composition and are inserted as plain text.
            if (!IsJamo(character))
            {
                Cancel();
                text.Insert(character.ToString());
                return;
            }

            Synchronize(text);
            // Extend returns false when the character can't join the current syllable, and Begin
            // then starts a new one with it.
            if (_jamo.Count > 0 && Extend(character, text))
                return;
            Begin(character, text);
        }

        public override bool Backspace(ITextSurface text)
        {
            Synchronize(text);
            if (_jamo.Count == 0)
                return false;
            // Only the last jamo is removed, so a compound vowel or final is undone one part at a
            // time. For example, ㅎ ㅏ ㄴ shown as 한 becomes 하.
            _jamo.RemoveAt(_jamo.Count - 1);
            if (_jamo.Count == 0)
            {
                _composition.Show(text, string.Empty);
                return true;
            }
            TryCompose(_jamo, out char syllable, out _);
            _composition.Show(text, syllable.ToString());
            return true;
        }

        public override bool Space(ITextSurface text)
        {
            // Ends the composition and then reports false, the same result as the base class.
            Cancel();
            return false;
        }

        public override void Choose(char candidate, ITextSurface text)
        {
            // Cancel runs first so the chosen character is inserted as plain text and not merged
            // into the current composition.
            Cancel();
            base.Choose(candidate, text);
        }

        public override void Cancel()
        {
            _jamo.Clear();
            _composition.Cancel();
        }

        private static bool IsVowel(char character)
        {
            return Vowels.IndexOf(character) >= 0;
        }

        private static bool IsFinal(char character)
        {
            return Finals.IndexOf(character) > 0;  // index 0 is the empty final jamo
        }

        private static bool IsJamo(char character)
        {
            return Initials.IndexOf(character) >= 0 || IsVowel(character);
        }

        private static int ReadVowel(IReadOnlyList<char> jamo, ref int index)
        {
            // For example, ㅗ then ㅏ is read as ㅘ, which advances index by two. The returned value
            // is the position in Vowels.
            char vowel = jamo[index++];
            if (index < jamo.Count &&
                CompoundVowels.TryGetValue(vowel.ToString() + jamo[index], out char merged))
            {
                vowel = merged;
                index++;
            }
            return Vowels.IndexOf(vowel);
        }

        private static int ReadFinal(IReadOnlyList<char> jamo, ref int index)
        {
            // Uses the same one-step merge as ReadVowel; for example, ㄹ then ㄱ is read as ㄺ. The
            // result indexes Finals, where 0 means no final.
            char final = jamo[index++];
            if (index < jamo.Count &&
                CompoundFinals.TryGetValue(final.ToString() + jamo[index], out char merged))
            {
                final = merged;
                index++;
            }
            return Finals.IndexOf(final);
        }

        private void Synchronize(ITextSurface text)
        {
            _composition.Synchronize(text);
            if (!_composition.Active)
                _jamo.Clear();  // the caret moved elsewhere: start over
        }

        private bool Extend(char character, ITextSurface text)
        {
            _jamo.Add(character);
            if (TryCompose(_jamo, out char merged, out _))
            {
                // If the surface refuses the new text, the jamo is taken back out. True is
                // returned either way, so Begin is not tried.
                if (!_composition.Show(text, merged.ToString()))
                    _jamo.RemoveAt(_jamo.Count - 1);
                return true;
            }

            // The syllable is complete and the input no longer fits it.  A vowel
            // is not lost: the syllable's final jamo can move to the start of a
            // new syllable (e.g. 한 + ㅏ = 하나).
            _jamo.RemoveAt(_jamo.Count - 1);
            // The list without the new character composed before, so this call only reads whether
            // the current syllable ends in a final.
            TryCompose(_jamo, out char _, out bool hasFinal);
            if (hasFinal && IsVowel(character))
            {
                MoveFinal(character, text);
                return true;
            }
            return false;
        }

        private void Begin(char character, ITextSurface text)
        {
            Cancel();
            if (_composition.Show(text, character.ToString()))
                _jamo.Add(character);
        }

        private void MoveFinal(char vowel, ITextSurface text)
        {
            // Only the last typed jamo moves, so a compound final splits: ㄷ ㅏ ㄹ ㄱ plus ㅏ gives 달
            // and 가.
            List<char> current = new List<char>(_jamo);
            char final = current[current.Count - 1];
            current.RemoveAt(current.Count - 1);
            List<char> next = new List<char> { final, vowel };
            TryCompose(current, out char closed, out _);
            TryCompose(next, out char opened, out _);
            // _jamo becomes the new syllable's two jamo only when Split succeeds; otherwise it
            // keeps the old syllable.
            if (_composition.Split(text, closed.ToString(), opened.ToString()))
            {
                _jamo.Clear();
                _jamo.AddRange(next);
            }
        }
    }
}
