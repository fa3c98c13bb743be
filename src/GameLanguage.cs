/*
 * Adapts the game's localization singleton. It forwards subscriptions to its language-change event
 * and reports the selected language. While no instance exists, text is returned unchanged.
 */
using System;

namespace MellaLix.Infrastructure
{
    public sealed class GameLanguage : IGameLanguage
    {
        public event Action Changed
        {
            add { Localization.OnLanguageChange += value; }
            remove { Localization.OnLanguageChange -= value; }
        }

        public string Current
        {
            get { return Localization.instance?.GetSelectedLanguage(); }
        }

        public string Localize(string text)
        {
            return Localization.instance == null ? text : Localization.instance.Localize(text);
        }
    }
}
