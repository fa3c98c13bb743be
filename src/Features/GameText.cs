/*
 * Builds a TextMeshPro label that fills its parent, does not wrap and ignores pointer hits. It
 * resolves the font and outline material by name through IGameAssets, and keeps the component's
 * defaults for either lookup that returns null.
 */
using MellaLix.Infrastructure;
using TMPro;
using UnityEngine;

namespace MellaLix.Features
{
    public static class GameText
    {
        public static TextMeshProUGUI Create(Transform parent, IGameAssets assets,
            string font, string material, float size, float minSize, Color color,
            TextAlignmentOptions alignment)
        {
            GameObject view = new GameObject("Label", typeof(RectTransform));
            view.SetActive(false);
            view.AddComponent<TextMeshProUGUI>();
            view.transform.SetParent(parent, false);

            TextMeshProUGUI text = view.GetComponent<TextMeshProUGUI>();
            // When the font lookup returns null, the component keeps its default font.
            text.font = assets.Font(font) ?? text.font;
            view.SetActive(true);
            Material style = assets.Material(material);
            if (style != null)
                text.fontSharedMaterial = style;
            text.fontSize = size;
            // Auto-sizing turns on only when the minimum is below the size. With 20 and 20 it
            // stays off, while 24 and 14 shrinks the text between those bounds.
            text.enableAutoSizing = minSize < size;
            text.fontSizeMin = minSize;
            text.fontSizeMax = size;
            text.color = color;
            text.alignment = alignment;
            text.textWrappingMode = TextWrappingModes.NoWrap;
            // Without a raycast target, the label does not take pointer clicks meant for controls
            // under it.
            text.raycastTarget = false;
            RectTransform area = text.rectTransform;
            // Zero anchors and a zero size delta make the label fill its parent.
            area.anchorMin = Vector2.zero;
            area.anchorMax = Vector2.one;
            area.sizeDelta = Vector2.zero;
            return text;
        }
    }
}
