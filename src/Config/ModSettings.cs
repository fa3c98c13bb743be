/*
 * Binds one string setting, Keyboard/Layout, empty by default. Layout reads the entry on each
 * access, so a later change is seen at once.
 */
using BepInEx.Configuration;

namespace MellaLix.Config
{
    public sealed class ModSettings
    {
        private readonly ConfigEntry<string> _layout;

        public ModSettings(ConfigFile config)
        {
            _layout = config.Bind("Keyboard", "Layout", string.Empty,
                "The keyboard's layout, named by game language (for example Japanese). Empty follows the game's language.");
        }

        public string Layout => _layout.Value;
    }
}
