// Stand-in for BepInEx (BepInEx.Configuration.ConfigFile): settings kept in memory, which the host can set by key.
using System.Collections.Generic;

namespace BepInEx.Configuration
{
    public sealed class ConfigFile
    {
        private readonly Dictionary<string, ConfigEntryBase> _entries = new Dictionary<string, ConfigEntryBase>();

        public ConfigEntryBase this[string key] => _entries[key];

        public bool ContainsKey(string key)
        {
            return _entries.ContainsKey(key);
        }

        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            var entry = new ConfigEntry<T>(defaultValue);
            _entries[key] = entry;
            return entry;
        }
    }
}
