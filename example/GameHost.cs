/*
 * Builds a small Unity scene that imitates the game's host, then drives the plug-in one frame at a
 * time. The constructor creates these in order: the overlay canvas, an EventSystem, the named
 * sprites, materials and fonts, the Localization singleton and the Plugin component. Open builds
 * one screen under the canvas, records its input fields in creation order and selects the first
 * one. Frame passes buttons to ZInput, runs the player loop, then imitates the game stepping
 * between those fields with the d-pad. Keyboard and KeyRows read back what the plug-in drew, and
 * Destroy tears everything down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GUIFramework;
using MellaLix.Features;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace MellaLix.Example
{
    // The host's part, as Valheim and BepInEx do it: the screen, the game's UI canvas and assets, the language,
    // the loaded plug-in, the six screens that have text fields, and one frame of the player loop at a time.
    public sealed class GameHost
    {
        /// <summary>
        /// These are the only names Open accepts, and Program prints them in its usage line.
        /// </summary>
        public static readonly string[] Screens = { "world", "password", "filter", "text", "pin", "popup" };
        /// <summary>
        /// Each Frame advances the loop by a sixtieth of a second, so holding for 30 frames passes
        /// about half a second.
        /// </summary>
        private const float FrameTime = 1f / 60f;
        private readonly RectTransform _canvas;
        /// <summary>
        /// The open screen's fields in creation order: Opened selects index 0, and Frame's d-pad
        /// stepping walks this order.
        /// </summary>
        private readonly List<(string Name, GuiInputField Field)> _fields = new List<(string, GuiInputField)>();
        /// <summary>
        /// Cleared at the start of every Frame, so it holds only the texts submitted during the
        /// last frame.
        /// </summary>
        private readonly List<string> _submitted = new List<string>();
        /// <summary>
        /// The root of the open screen, which the next Open destroys.
        /// </summary>
        private GameObject _screen;

        public GameHost(string language)
        {
            Screen.SetResolution(1920, 1080);
            var gui = new GameObject("GUI", typeof(Canvas));
            gui.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
            _canvas = (RectTransform)gui.transform;
            new GameObject("EventSystem", typeof(EventSystem));
            // These assets are not stored in any field. Constructing a UnityEngine.Object
            // registers it as live, so they stay findable by name until Destroy removes every
            // object.
            foreach (var name in new[] { GameStyle.PanelSprite, GameStyle.ButtonSprite, GameStyle.ButtonHighlightSprite, GameStyle.ButtonPressedSprite })
            {
                new Sprite { name = name };
            }
            foreach (var name in new[] { GameStyle.PanelMaterial, GameStyle.SerifOutlineMaterial, GameStyle.SansOutlineMaterial })
            {
                new Material { name = name };
            }
            new TMP_FontAsset { name = GameStyle.SerifFont };
            new TMP_FontAsset { name = GameStyle.SansFont };
            Localization.instance = new Localization(language);
            Plugin = new GameObject("BepInEx_Manager").AddComponent<Plugin>();
        }

        public Plugin Plugin { get; }

        public Canvas GameCanvas => _canvas.GetComponent<Canvas>();

        public RectTransform Dialog { get; private set; }

        public IReadOnlyList<(string Name, GuiInputField Field)> Fields => _fields;

        public IReadOnlyList<string> Submitted => _submitted;

        // The keyboard as the view drew it, or null while it is hidden.
        public RectTransform Keyboard
        {
            get
            {
                // The plug-in's view lives under a child named Canvas of the plug-in's object, and
                // an inactive Canvas means the keyboard is hidden.
                var canvas = Plugin.transform.Find("Canvas");
                return canvas != null && canvas.gameObject.activeSelf ? (RectTransform)canvas.Find("Panel") : null;
            }
        }

        // The key captions as the view drew them, a list a row, with whether the key is the selected one.
        public List<List<(string Caption, bool Selected)>> KeyRows
        {
            get
            {
                // Keyboard must not be null here, so check it first as Print does. Only children
                // named Key are counted.
                var keys = Keyboard.Cast<RectTransform>().Where(key => key.name == "Key");
                // Keys that share an anchored y form a row, and GroupBy keeps first-appearance
                // order, so rows and keys come out in child order. A key counts as selected when
                // its sprite is the highlight sprite.
                return keys.GroupBy(key => key.anchoredPosition.y).Select(row => row.Select(key =>
                    (key.GetComponentInChildren<TextMeshProUGUI>().text,
                     key.GetComponent<Image>().sprite.name == GameStyle.ButtonHighlightSprite)).ToList()).ToList();
            }
        }

        public static Rect ScreenRect(RectTransform rect)
        {
            // GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so corners 0
            // and 2 are the minimum and maximum.
            var corners = new Vector3[4];
            rect.GetWorldCorners(corners);
            return Rect.MinMaxRect(corners[0].x, corners[0].y, corners[2].x, corners[2].y);
        }

        public GuiInputField Field(string name)
        {
            // Throws InvalidOperationException when the open screen has no field of that name.
            return _fields.First(field => field.Name == name).Field;
        }

        public bool Open(string screen)
        {
            // An unknown name returns false before the current screen is touched, and Program then
            // prints its usage.
            if (Array.IndexOf(Screens, screen) < 0)
            {
                return false;
            }
            if (_screen != null)
            {
                Object.Destroy(_screen);
            }
            // Cleared before building, because AddField appends to this list.
            _fields.Clear();
            switch (screen)
            {
                case "world":
                case "password":
                {
                    // Zero size with anchors stretched from 0 to 1 makes the menu fill the canvas
                    // exactly.
                    var menu = Panel("Menu", _canvas, 0f, 0f, 0f, 0f);
                    menu.anchorMin = Vector2.zero;
                    menu.anchorMax = Vector2.one;
                    // The world and password screens are one menu that holds both dialogs, as
                    // fields of the same FejdStartup.
                    var startup = menu.gameObject.AddComponent<FejdStartup>();
                    var world = Panel("NewWorld", menu, 700f, 420f, 0f, 0f);
                    // A limit of 0, as the password field gets, means no limit in TMP_InputField.
                    startup.m_newWorldName = AddField("name", world, 60f, 20);
                    startup.m_newWorldSeed = AddField("seed", world, -60f, 10);
                    startup.m_newWorldSeed.characterValidation = TMP_InputField.CharacterValidation.Alphanumeric;
                    var password = Panel("Password", menu, 600f, 240f, 0f, 0f);
                    startup.m_serverPassword = AddField("password", password, 0f, 0);
                    (screen == "world" ? password : world).gameObject.SetActive(false);
                    _fields.RemoveAll(field => !field.Field.gameObject.activeInHierarchy);
                    Dialog = screen == "world" ? world : password;
                    _screen = menu.gameObject;
                    // Returns here instead of breaking, because _screen must be the whole menu and
                    // not only the visible dialog, as set at the end.
                    return Opened();
                }
                case "filter":
                {
                    // Panel positions are offsets from the canvas centre. The server list sits 560
                    // to the left, the text input 200 up, and the map nearly fills the screen with
                    // its pin field 150 below centre.
                    Dialog = Panel("ServerList", _canvas, 700f, 900f, -560f, 0f);
                    Dialog.gameObject.AddComponent<ServerListGui>().m_filterInputField = AddField("filter", Dialog, 380f, 0);
                    break;
                }
                case "text":
                {
                    Dialog = Panel("TextInput", _canvas, 600f, 250f, 0f, 200f);
                    Dialog.gameObject.AddComponent<TextInput>().m_inputField = AddField("text", Dialog, 0f, 0);
                    break;
                }
                case "pin":
                {
                    Dialog = Panel("Map", _canvas, 1700f, 950f, 0f, 0f);
                    Dialog.gameObject.AddComponent<Minimap>().m_nameInput = AddField("pin", Dialog, -150f, 0);
                    break;
                }
                case "popup":
                {
                    Dialog = Panel("Popup", _canvas, 640f, 300f, 0f, 0f);
                    Dialog.gameObject.AddComponent<UnifiedPopup>().textEntryField = AddField("popup", Dialog, 0f, 0);
                    break;
                }
            }
            // For these cases the dialog itself is the screen root, so the next Open destroys it.
            _screen = Dialog.gameObject;
            return Opened();
        }

        // One frame: the pad as the player holds it, the plug-in's Update, then the game reading the same buttons,
        // and moving its selection between fields with the d-pad while navigation is on. Returns what the game saw.
        public List<string> Frame(IEnumerable<string> pressed, IEnumerable<string> held)
        {
            _submitted.Clear();
            // The buttons are set before the loop runs, so the plug-in's Update reads them in this
            // same frame.
            ZInput.SetButtons(pressed, held);
            PlayerLoop.RunFrame(FrameTime);
            // Read after the loop, so this is what ZInput still reports once the plug-in's Update
            // has run. Buttons it no longer reports are left out.
            var seen = pressed.Concat(held).Where(ZInput.GetButton).ToList();
            var system = EventSystem.current;
            // Down gives +1 and up gives -1; both together give 0, so nothing moves.
            var step = (seen.Contains("JoyDPadDown") ? 1 : 0) - (seen.Contains("JoyDPadUp") ? 1 : 0);
            if (step != 0 && system.sendNavigationEvents && _fields.Count > 0)
            {
                // With no field selected the index is -1: down then selects the first field, and
                // up clamps to it too. With two fields and the second selected, down clamps 2 to
                // 1, so the selection stays.
                var index = _fields.FindIndex(field => field.Field.gameObject == system.currentSelectedGameObject);
                _fields[Mathf.Clamp(index + step, 0, _fields.Count - 1)].Field.Select();
            }
            return seen;
        }

        public void Destroy()
        {
            // Removes the plug-in first, then every remaining live object, then resets the
            // language singleton and the gamepad flag, so no state outlives this host.
            Object.Destroy(Plugin.gameObject);
            foreach (var leftover in Resources.FindObjectsOfTypeAll<Object>())
            {
                Object.Destroy(leftover);
            }
            Localization.instance = null;
            ZInput.SetGamepadActive(false);
        }

        // The game selects a screen's first field when it opens.
        private bool Opened()
        {
            // Every screen that Open builds adds at least one field, so index 0 exists here.
            _fields[0].Field.Select();
            return true;
        }

        private static RectTransform Panel(string name, Transform parent, float width, float height, float x, float y)
        {
            // With the default centred anchors, sizeDelta is the panel's size and anchoredPosition
            // is its offset from the parent's centre.
            var panel = (RectTransform)new GameObject(name, typeof(RectTransform), typeof(Image)).transform;
            panel.SetParent(parent, false);
            panel.sizeDelta = new Vector2(width, height);
            panel.anchoredPosition = new Vector2(x, y);
            return panel;
        }

        private GuiInputField AddField(string name, RectTransform dialog, float y, int limit)
        {
            var field = new GameObject(name, typeof(RectTransform), typeof(GuiInputField)).GetComponent<GuiInputField>();
            var rect = (RectTransform)field.transform;
            rect.SetParent(dialog, false);
            // Every field is 400 by 50, centred horizontally and offset vertically by y.
            rect.sizeDelta = new Vector2(400f, 50f);
            rect.anchoredPosition = new Vector2(0f, y);
            field.characterLimit = limit;
            // Each submit from the field is recorded in _submitted, where Print shows it.
            field.onSubmit.AddListener(text => _submitted.Add(text));
            _fields.Add((name, field));
            return field;
        }
    }
}
