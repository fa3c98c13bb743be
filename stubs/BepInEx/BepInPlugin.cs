// Stand-in for BepInEx (BepInEx.BepInPlugin): names a plug-in.
using System;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BepInPlugin : Attribute
    {
        public BepInPlugin(string guid, string name, string version)
        {
            GUID = guid;
            Name = name;
            Version = version;
        }

        public string GUID { get; }

        public string Name { get; }

        /// <summary>
        /// Kept as text here; BepInEx parses it into a System.Version.
        /// </summary>
        public string Version { get; }
    }
}
