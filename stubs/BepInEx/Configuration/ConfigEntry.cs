// Stand-in for BepInEx (BepInEx.Configuration.ConfigEntry<T>): a setting's value.
using System;
using System.Globalization;

namespace BepInEx.Configuration
{
    public sealed class ConfigEntry<T> : ConfigEntryBase
    {
        public ConfigEntry(T value)
        {
            Value = value;
        }

        public T Value { get; set; }

        public override void SetSerializedValue(string value)
        {
            // Throws on text it cannot convert; BepInEx logs a warning and keeps the old value.
            Value = (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
