// Stand-in for BepInEx (BepInEx.BaseUnityPlugin): a plug-in's settings and log, named by its BepInPlugin.
using System;
using BepInEx.Configuration;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx
{
    public class BaseUnityPlugin : MonoBehaviour
    {
        protected BaseUnityPlugin()
        {
            var info = (BepInPlugin)Attribute.GetCustomAttribute(GetType(), typeof(BepInPlugin));
            Logger = new ManualLogSource(info.Name);
        }

        public ConfigFile Config { get; } = new ConfigFile();

        protected ManualLogSource Logger { get; }
    }
}
