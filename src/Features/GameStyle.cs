/*
 * Names of shared panel, button, font and outline assets, which UI code passes to IGameAssets
 * lookups such as GameText's, plus one button text colour.
 */
using UnityEngine;

namespace MellaLix.Features
{
    public static class GameStyle
    {
        public const string PanelSprite = "woodpanel_512x512";
        public const string PanelMaterial = "litpanel";
        public const string ButtonSprite = "button";
        public const string ButtonHighlightSprite = "button_highlight";
        public const string ButtonPressedSprite = "button_pressed";
        public const string SerifFont = "Valheim-AveriaSerifLibre";
        public const string SerifOutlineMaterial = "Valheim-AveriaSerifLibre - Outline";
        public const string SansFont = "Valheim-AveriaSansLibre";
        public const string SansOutlineMaterial = "Valheim-AveriaSansLibre - Outline";
        /// <summary>
        /// Opaque orange: red 1, green 0.63, blue 0.24.
        /// </summary>
        public static readonly Color ButtonText = new Color(1f, 0.63f, 0.24f, 1f);
    }
}
