/*
 * Turns a key into display text. The layout supplies the raw label. Character and choice keys go
 * through Printable, and the next-page key is used as is. Every other action's label goes through
 * the language's Localize, which is how the "$" names from KeyLayout.Label become text.
 */
using System.Globalization;
using MellaLix.Infrastructure;

namespace MellaLix.Features
{
    // The caption drawn on a key. Combining marks get a dotted circle so the mark reads on its own.
    public sealed class KeyCaption
    {
        private const char DottedCircle = '◌';
        private readonly IGameLanguage _language;

        public KeyCaption(IGameLanguage language)
        {
            _language = language;
        }

        public string Of(KeyLayout layout, Key key)
        {
            var label = layout.Label(key);
            switch (key.Action)
            {
                case KeyAction.Character:
                case KeyAction.Choice:
                {
                    return Printable(label);
                }
                case KeyAction.NextPage:
                {
                    return label;
                }
                default:
                {
                    return _language.Localize(label);
                }
            }
        }

        private static string Printable(string label)
        {
            // Only single-character labels are checked, so an empty choice slot or a longer label
            // comes back unchanged.
            if (label.Length != 1)
            {
                return label;
            }
            // A lone combining mark such as U+0301 comes back as "◌" followed by the mark.
            var category = CharUnicodeInfo.GetUnicodeCategory(label[0]);
            return category == UnicodeCategory.NonSpacingMark
                || category == UnicodeCategory.SpacingCombiningMark
                || category == UnicodeCategory.EnclosingMark
                ? DottedCircle + label : label;
        }
    }
}
