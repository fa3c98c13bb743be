// Stand-in for TextMeshPro (TMPro.TextMeshProUGUI): holds the text and how it would be drawn.
using UnityEngine;

namespace TMPro
{
    public sealed class TextMeshProUGUI : MonoBehaviour
    {
        public string text { get; set; } = string.Empty;

        public TMP_FontAsset font { get; set; }

        public Material fontSharedMaterial { get; set; }

        public float fontSize { get; set; }

        public bool enableAutoSizing { get; set; }

        public float fontSizeMin { get; set; }

        public float fontSizeMax { get; set; }

        /// <summary>
        /// Starts as clear black here; in TextMeshPro a new text is white.
        /// </summary>
        public Color color { get; set; }

        public TextAlignmentOptions alignment { get; set; }

        public TextWrappingModes textWrappingMode { get; set; }

        public FontStyles fontStyle { get; set; }

        public Vector4 margin { get; set; }

        public bool raycastTarget { get; set; } = true;

        public RectTransform rectTransform => (RectTransform)transform;
    }
}
