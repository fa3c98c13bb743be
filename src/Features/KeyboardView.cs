/*
 * Renders a keyboard panel on a top-most screen-space overlay canvas, one image with a text label
 * per key. Refresh is the per-update entry: it rebuilds all key objects only when the layout's
 * Version differs from the one last built, and otherwise just restyles sprites and rewrites
 * captions in place. Show resets scale, position and the built version, so the first Refresh after
 * showing always rebuilds. Key positions come from the layout's unit coordinates multiplied by the
 * pixel constants below. The panel can also be dragged with MoveBy and restored with
 * ResetPosition.
 */
using System.Collections.Generic;
using MellaLix.Infrastructure;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace MellaLix.Features
{
    // Draws the panel and keys from a KeyLayout snapshot; holds no input state.
    public sealed class KeyboardView : IKeyboardView
    {
        private const float KeyWidth = 76f;
        private const float KeyHeight = 56f;
        private const float Gap = 6f;
        private const float Padding = 30f;
        private const float HintHeight = 36f;
        private const float BottomOffset = 24f;
        private const float KeyFontSize = 28f;
        private const float HintFontSize = 20f;
        private const float MinFontSize = 6f;
        private const float KeyTextMargin = 14f;
        private const string Hint =
            "$KEY_ButtonX $menu_remove      $KEY_ButtonY $button_space" +
            "      $KEY_LTrigger Shift      $KEY_LBumper $KEY_RBumper $inventory_move" +
            "      $KEY_RTrigger $menu_more      $KEY_Start $menu_ok      $KEY_ButtonB $menu_close";

        private readonly IGameAssets _assets;
        private readonly KeyCaption _captions;
        private readonly GameObject _canvas;
        private readonly RectTransform _panel;
        /// <summary>
        /// Parallel to layout.Rows by row and index; indexed directly in Refresh, so they must come
        /// from a Build of the same layout version.
        /// </summary>
        private readonly List<List<Image>> _keys = new List<List<Image>>();
        private readonly List<List<TextMeshProUGUI>> _labels = new List<List<TextMeshProUGUI>>();
        private readonly Vector3[] _corners = new Vector3[4];
        private TextMeshProUGUI _hint;
        /// <summary>
        /// -1 never matches a real version, forcing Build on the next Refresh.
        /// </summary>
        private int _builtVersion = -1;
        /// <summary>
        /// Used by MaxHeight before any Refresh has supplied the layout's own value.
        /// </summary>
        private int _maxRows = KeyLayout.DefaultRows;

        public KeyboardView(Transform parent, IGameAssets assets, IGameLanguage language)
        {
            _assets = assets;
            _captions = new KeyCaption(language);
            _canvas = new GameObject("Canvas", typeof(Canvas));
            _canvas.transform.SetParent(parent, false);
            var canvas = _canvas.GetComponent<Canvas>();
            canvas.renderMode = RenderMode.ScreenSpaceOverlay;
            // The highest sortingOrder value, so this overlay draws above other overlay canvases.
            canvas.sortingOrder = short.MaxValue;

            _panel = CreateImage("Panel", _canvas.transform).rectTransform;
            _panel.anchorMin = new Vector2(0.5f, 0.0f);
            _panel.anchorMax = new Vector2(0.5f, 0.0f);
            // The panel grows upward from the bottom-center of the screen, BottomOffset above the
            // edge.
            _panel.pivot = new Vector2(0.5f, 0.0f);
            _panel.anchoredPosition = new Vector2(0.0f, BottomOffset);
            // Stays hidden until Show.
            _canvas.SetActive(false);
        }

        public Rect ScreenRect
        {
            get
            {
                // Corner 0 is bottom-left and corner 2 is top-right; on a screen-space overlay
                // canvas, world coordinates are screen pixels.
                _panel.GetWorldCorners(_corners);
                return Rect.MinMaxRect(_corners[0].x, _corners[0].y, _corners[2].x, _corners[2].y);
            }
        }

        /// <summary>
        /// This is the height for the tallest layout, not the current one, scaled by the panel's
        /// on-screen scale.
        /// </summary>
        public float MaxHeight => HeightOf(_maxRows) * _panel.lossyScale.y;

        public void MoveBy(Vector2 offset)
        {
            // Moves in world (screen) space, so the offset is not affected by the panel's scale.
            _panel.position += (Vector3)offset;
        }

        public void ResetPosition()
        {
            _panel.anchoredPosition = new Vector2(0.0f, BottomOffset);
        }

        public void Show(float scale)
        {
            if (_hint == null)
            {
                // Created once and then reused across later Show calls.
                _hint = CreateHint();
            }
            var panel = _panel.GetComponent<Image>();
            ApplySprite(panel, GameStyle.PanelSprite);
            panel.material = _assets.Material(GameStyle.PanelMaterial);
            _panel.localScale = new Vector3(scale, scale, 1.0f);
            ResetPosition();
            // Forces a full rebuild on the next Refresh even if the layout version is unchanged.
            _builtVersion = -1;
            _canvas.SetActive(true);
        }

        public void Hide()
        {
            _canvas.SetActive(false);
        }

        public void Refresh(KeyLayout layout)
        {
            _maxRows = layout.MaxRows;
            // Rebuilding is costly, so it happens only when the key set changes; selection and
            // shift changes go through the loop below.
            if (_builtVersion != layout.Version)
            {
                Build(layout);
            }
            for (var row = 0; row < layout.Rows.Count; row++)
            {
                for (var index = 0; index < layout.Rows[row].Count; index++)
                {
                    var key = layout.Rows[row][index];
                    var selected = row == layout.Row && index == layout.Index;
                    ApplySprite(_keys[row][index], KeySprite(layout, key, selected));
                    _labels[row][index].text = _captions.Of(layout, key);
                }
            }
        }

        private static float HeightOf(int rows)
        {
            // For five rows: 60 + 5 * 62 + 36 = 406 pixels, including the strip reserved for the
            // hint.
            return 2 * Padding + rows * (KeyHeight + Gap) + HintHeight;
        }

        private static string KeySprite(KeyLayout layout, Key key, bool selected)
        {
            // A highlight takes precedence over the pressed look of an active Shift or Symbols
            // key.
            if (selected)
            {
                return GameStyle.ButtonHighlightSprite;
            }
            return (key.Action == KeyAction.Shift && layout.Shifted)
                || (key.Action == KeyAction.Symbols && layout.ShowSymbols)
                ? GameStyle.ButtonPressedSprite : GameStyle.ButtonSprite;
        }

        private static Image CreateImage(string name, Transform parent)
        {
            var go = new GameObject(name, typeof(RectTransform), typeof(Image));
            go.transform.SetParent(parent, false);
            var image = go.GetComponent<Image>();
            // Keeps the panel and keys from intercepting pointer input.
            image.raycastTarget = false;
            return image;
        }

        private void ApplySprite(Image image, string name)
        {
            image.sprite = _assets.Sprite(name);
            image.type = Image.Type.Sliced;
        }

        private TextMeshProUGUI CreateHint()
        {
            var go = new GameObject("Hint", typeof(RectTransform));
            go.SetActive(false); // Localize reads the text in OnEnable
            var rect = (RectTransform)go.transform;
            rect.SetParent(_panel, false);
            rect.anchorMin = new Vector2(0.0f, 0.0f);
            rect.anchorMax = new Vector2(1.0f, 0.0f);
            rect.pivot = new Vector2(0.5f, 0.0f);
            rect.anchoredPosition = new Vector2(0.0f, BottomOffset);
            // Spans the panel width minus 60 pixels (Padding on each side) and sits BottomOffset
            // above the panel's bottom edge.
            rect.sizeDelta = new Vector2(-60.0f, HintHeight);
            var caption = GameText.Create(rect, _assets, GameStyle.SansFont, GameStyle.SansOutlineMaterial,
                HintFontSize, MinFontSize, Color.white, TextAlignmentOptions.Center);
            // The text is set while the object is inactive, so it is already in place when
            // Localize is enabled below.
            caption.text = Hint;
            go.AddComponent<Localize>();
            go.SetActive(true);
            return caption;
        }

        private void Build(KeyLayout layout)
        {
            foreach (var row in _keys)
            {
                foreach (var key in row)
                {
                    // Labels are found as children of these key objects, so they go with them.
                    Object.Destroy(key.gameObject);
                }
            }
            _keys.Clear();
            _labels.Clear();
            _panel.sizeDelta = new Vector2(
                2 * Padding + layout.Width * KeyWidth + (layout.Width - 1) * Gap,
                HeightOf(layout.Rows.Count));
            for (var rowIndex = 0; rowIndex < layout.Rows.Count; rowIndex++)
            {
                var keys = new List<Image>();
                var labels = new List<TextMeshProUGUI>();
                foreach (var key in layout.Rows[rowIndex])
                {
                    var image = CreateKey(rowIndex, key);
                    keys.Add(image);
                    labels.Add(image.GetComponentInChildren<TextMeshProUGUI>());
                }
                _keys.Add(keys);
                _labels.Add(labels);
            }
            _builtVersion = layout.Version;
        }

        private Image CreateKey(int row, Key key)
        {
            var image = CreateImage("Key", _panel);
            var rect = image.rectTransform;
            rect.anchorMin = new Vector2(0.0f, 1.0f);
            rect.anchorMax = new Vector2(0.0f, 1.0f);
            rect.pivot = new Vector2(0.0f, 1.0f);
            rect.anchoredPosition = new Vector2(
                Padding + key.X * (KeyWidth + Gap),
                -(Padding + row * (KeyHeight + Gap)));
            rect.sizeDelta = new Vector2(
                key.Width * KeyWidth + (key.Width - 1) * Gap, KeyHeight);
            var label = GameText.Create(rect, _assets, GameStyle.SerifFont, GameStyle.SerifOutlineMaterial,
                KeyFontSize, MinFontSize, GameStyle.ButtonText, TextAlignmentOptions.Center);
            label.fontStyle = FontStyles.Bold;
            // Leaves 14 pixels on each side of the label inside the key.
            label.margin = new Vector4(KeyTextMargin, 0.0f, KeyTextMargin, 0.0f);
            return image;
        }
    }
}
