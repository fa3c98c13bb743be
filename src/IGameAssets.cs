/*
 * Looks up the game's sprites, fonts and materials by name.
 */
using TMPro;
using UnityEngine;

namespace MellaLix.Infrastructure
{
    public interface IGameAssets
    {
        Sprite Sprite(string name);
        TMP_FontAsset Font(string name);
        Material Material(string name);
    }
}
