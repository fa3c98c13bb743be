/*
 * Finds loaded sprites, fonts and materials by exact name and caches each hit under its type and
 * name.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Object = UnityEngine.Object;

namespace MellaLix.Infrastructure
{
    public sealed class GameAssets : IGameAssets
    {
        private readonly Dictionary<(System.Type, string), Object> _cache = new Dictionary<(System.Type, string), Object>();

        public Sprite Sprite(string name) { return Find<Sprite>(name); }
        public TMP_FontAsset Font(string name) { return Find<TMP_FontAsset>(name); }
        public Material Material(string name) { return Find<Material>(name); }

        private T Find<T>(string name) where T : Object
        {
            Object cached;
            // Unity's null check makes a destroyed cached object fall through to a fresh search.
            if (_cache.TryGetValue((typeof(T), name), out cached) && cached != null) { return (T)cached; }
            foreach (var asset in Resources.FindObjectsOfTypeAll<T>())
            {
                if (asset.name == name)
                {
                    _cache[(typeof(T), name)] = asset;
                    return asset;
                }
            }
            // Misses are not cached, so an absent name is searched again on every call.
            return null;
        }
    }
}
