/*
 * Shows a small localized gamepad-button label just outside the right edge of a UI field, and
 * builds that label on first use. Show finds the label by its child name, so repeated calls reuse
 * one object per field, and Create runs only when the lookup fails. Show changes the active state
 * and the text only when they differ from the wanted values. Create places and sizes the box, and
 * GameText.Create supplies the text component inside it.
 */
using MellaLix.Infrastructure;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace MellaLix.Features
{
    public sealed class FocusHint : IFocusHint
    {
        /// <summary>
        /// Show finds the hint by this exact child name, so if the created name and the looked-up
        /// name differ, every call adds another hint.
        /// </summary>
        private const string HintName = "WelrobexFocusHint";
        private const float HintSize = 30f;
        private const float HintOffset = 4f;
        private const float GlyphFontSize = 20f;

        private readonly IGameAssets _assets;
        private readonly IGameLanguage _language;

        public FocusHint(IGameAssets assets, IGameLanguage language)
        {
            _assets = assets;
            _language = language;
        }

        public void Show(RectTransform field, string button, bool visible)
        {
            Transform hint = field.Find(HintName);
            if (hint == null)
                hint = Create(field);
            // Setting the active state only on change avoids redundant activation work on every
            // call.
            if (hint.gameObject.activeSelf != visible)
                hint.gameObject.SetActive(visible);

            // The includeInactive flag is needed because the hint may be hidden or freshly created
            // inactive.
            TextMeshProUGUI text = hint.GetComponentInChildren<TextMeshProUGUI>(true);
            // For example, the button "A" becomes the key "$KEY_A" before localization.
            string value = _language.Localize("$KEY_" + button);
            if (text.text != value)
                text.text = value;
        }

        private Transform Create(RectTransform field)
        {
            GameObject hint = new GameObject(HintName,
                typeof(RectTransform), typeof(LayoutElement));
            // The hint starts inactive, and Show then sets the state the caller asked for.
            hint.SetActive(false);
            // Setting ignoreLayout keeps any layout group on the field from moving the hint.
            hint.GetComponent<LayoutElement>().ignoreLayout = true;
            RectTransform rect = hint.GetComponent<RectTransform>();
            rect.SetParent(field, false);
            rect.anchorMin = new Vector2(1f, 0.5f);
            rect.anchorMax = new Vector2(1f, 0.5f);
            // A right-middle anchor and a left pivot put the hint's left edge 4 units past the
            // field's right edge, in a 30 by 30 box.
            rect.pivot = new Vector2(0f, 0.5f);
            rect.anchoredPosition = new Vector2(HintOffset, 0f);
            rect.sizeDelta = new Vector2(HintSize, HintSize);

            RectTransform glyph = new GameObject("Gamepad",
                typeof(RectTransform)).GetComponent<RectTransform>();
            glyph.SetParent(rect, false);
            // The glyph stretches to fill the whole 30 by 30 hint box.
            glyph.anchorMin = Vector2.zero;
            glyph.anchorMax = Vector2.one;
            glyph.sizeDelta = Vector2.zero;
            // Passing 20 for both size and minimum size leaves auto-sizing off in GameText.
            GameText.Create(glyph, _assets, GameStyle.SansFont, GameStyle.SansOutlineMaterial,
                GlyphFontSize, GlyphFontSize, Color.white, TextAlignmentOptions.Midline);
            return rect;
        }
    }
}
