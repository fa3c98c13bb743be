// Stand-in for BepInEx (BepInEx.Configuration.ConfigEntryBase): a setting, set from its text as a player edits the config.
namespace BepInEx.Configuration
{
    public abstract class ConfigEntryBase
    {
        public abstract void SetSerializedValue(string value);
    }
}
