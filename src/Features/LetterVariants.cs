using System.Collections.Generic;
using System.Linq;

namespace MellaLix.Features
{
    // The accented forms of a Latin letter, as the game's Latin-script languages write them.
    public static class LetterVariants
    {
        private static readonly Dictionary<char, string> Variants = new Dictionary<char, string>
        {
            { 'a', "àáâãäåāăąæ" },
            { 'c', "çćč" },
            { 'd', "ďđð" },
            { 'e', "èéêëēėęě" },
            { 'g', "ğģ" },
            { 'i', "ìíîïīįı" },
            { 'k', "ķ" },
            { 'l', "łľĺļ" },
            { 'n', "ñńňņ" },
            { 'o', "òóôõöøőōœ" },
            { 'r', "řŕ" },
            { 's', "śšșşß" },
            { 't', "ťțţþ" },
            { 'u', "ùúûüůűūų" },
            { 'y', "ýÿ" },
            { 'z', "źżž" },
        };

        // A capital gets the capitals that exist; anything but a Latin letter gets none.
        public static string Of(char letter)
        {
            var lower = char.ToLowerInvariant(letter);
            if (!Variants.TryGetValue(lower, out var variants))
            {
                return string.Empty;
            }
            if (lower == letter)
            {
                return variants;
            }
            return new string(variants.Select(char.ToUpperInvariant).Where(variant => char.IsUpper(variant) && variant != letter).ToArray());
        }
    }
}
