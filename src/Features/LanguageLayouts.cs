/*
 * Maps game language names to LanguageLayout values. Each layout has letter rows and can add
 * shifted rows, a label, punctuation and an input composer. Korean composes Hangul, and Japanese
 * composes kana with kanji candidates. The kanji table comes from the read function given to the
 * constructor, and only once a Japanese input first needs it. Any name missing from the table, or
 * null, gets English.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MellaLix.Features
{
    // The letter rows of each game language's national keyboard, by Valheim's language name.
    public sealed class LanguageLayouts
    {
        /// <summary>
        /// The resource name handed to read for the kanji candidates.
        /// </summary>
        private const string KanjiResource = "MellaLix.Kanji.txt";

        public static readonly LanguageLayout English = new LanguageLayout("qwertyuiop", "asdfghjkl", "zxcvbnm");

        // Gojūon order, a column a consonant; a space is a Gap.
        private static readonly string[] JapaneseRows =
        {
            "あかさたなはまやらわ" + Kana.Dakuten,
            "いきしちにひみ り " + Kana.Handakuten,
            "うくすつぬふむゆるん" + Kana.Small,
            "えけせてねへめ れ " + Kana.LongVowel,
            "おこそとのほもよろを ",
        };

        private readonly Dictionary<string, LanguageLayout> _layouts;

        public LanguageLayouts(Func<string, string> read)
        {
            // Lazy reads and parses the resource at most once, on the first Value, so other
            // languages never read it. If read throws, Lazy keeps that exception and throws it
            // again on every later access.
            var kanji = new Lazy<CandidateTable>(() => new CandidateTable(read(KanjiResource)));
            // Keys must match exactly, case included. Only Turkish passes a culture. Japanese
            // builds its shifted rows by converting each hiragana row with Kana.Katakana.
            _layouts = new Dictionary<string, LanguageLayout>
            {
                { "Turkish", new LanguageLayout(new CultureInfo("tr-TR"), "qwertyuıopğü", "asdfghjklşi", "zxcvbnmöç").WithLabel("TR") },
                { "Russian", new LanguageLayout("йцукенгшщзхъ", "фывапролджэ", "ячсмитьбюё") },
                { "Ukrainian", new LanguageLayout("йцукенгшщзхї", "фівапролджє", "ґячсмитьбю") },
                { "Greek", new LanguageLayout(";ςερτυθιοπ", "ασδφγηξκλ", "ζχψωβνμ").WithLabel("ΑΒΓ") },
                {
                    "Hindi", new LanguageLayout("ौैाीूबहगदजड़", "ोे्िुपरकतचट", "ॆंमनवलस,.य")
                        .WithShift("औऐआईऊभङघधझढञ", "ओएअइउफऱखथछठ", "ऎँणऩऴळशष।\u095F").WithLabel("कखग")
                },
                {
                    "Thai", new LanguageLayout("ๅ/-ภถุึคตจขช", "ๆไำพะัีรนยบลฃ", "ฟหกดเ้่าสวง", "ผปแอิืทมใฝ")
                        .WithShift("+๑๒๓๔ู฿๕๖๗๘๙", "๐\"ฎฑธํ๊ณฯญฐ,ฅ", "ฤฆฏโฌ็๋ษศซ.", "()ฉฮฺ์?ฒฬฦ").WithLabel("กขค")
                },
                {
                    "Korean", new LanguageLayout("ㅂㅈㄷㄱㅅㅛㅕㅑㅐㅔ", "ㅁㄴㅇㄹㅎㅗㅓㅏㅣ", "ㅋㅌㅊㅍㅠㅜㅡ")
                        .WithShift("ㅃㅉㄸㄲㅆㅛㅕㅑㅒㅖ", "ㅁㄴㅇㄹㅎㅗㅓㅏㅣ", "ㅋㅌㅊㅍㅠㅜㅡ").WithLabel("가나다").WithInput(() => new HangulInput())
                },
                {
                    "Japanese", new LanguageLayout(JapaneseRows).WithShift(JapaneseRows.Select(Kana.Katakana).ToArray())
                        .WithPunctuation('、', '。').WithInput(() => new KanaInput(() => kanji.Value))
                },
            };
        }

        // Every other language, Latin-script ones included, types on English.
        public LanguageLayout For(string language)
        {
            // Example: "Korean" gives the Korean layout, while "German", "korean" and null all
            // give English.
            return language != null && _layouts.TryGetValue(language, out var layout) ? layout : English;
        }
    }
}
