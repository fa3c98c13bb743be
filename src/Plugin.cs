/*
 * BepInEx entry point: Awake builds the shared services, wires them into one onscreen keyboard
 * feature and several field focus features, enables them and applies every Harmony patch in the
 * assembly. Each frame it forwards Update to every feature; on destroy it removes its own patches,
 * disables the features and clears the shared PadInput.
 */
using MellaLix.Config;
using MellaLix.Features;
using MellaLix.Infrastructure;
using BepInEx;
using HarmonyLib;

namespace MellaLix
{
    [BepInPlugin(PluginGuid, PluginName, "1.0.0")]
    public sealed class Plugin : BaseUnityPlugin
    {
        public const string PluginGuid = "WelrobexMods.MellaLix";
        public const string PluginName = "MellaLix";
        private IFeature[] _features;
        private Harmony _harmony;

        private void Awake()
        {
            var input = new PadInput();
            // Set before patching so the button prefix can consult it as soon as the patches
            // apply.
            PadInput.Instance = input;
            var assets = new GameAssets();
            var language = new GameLanguage();
            var focus = new FocusedField();
            var hint = new FocusHint(assets, language);
            var noHint = new NoFocusHint();
            // Each field focus feature pairs a source of fields with an input name and either
            // FocusHint or NoFocusHint.
            _features = new IFeature[]
            {
                new OnscreenKeyboardFeature(input, focus, new KeyboardView(transform, assets, language), new ModSettings(Config), language, new LanguageLayouts(EmbeddedText.Read), new DialogPlacement(), new GameUiScale()),
                new FieldFocusFeature(new MainMenu(), "JoyRStick", focus, input, hint),
                new FieldFocusFeature(new ServerPassword(), "JoyRStick", focus, input, noHint),
                new FieldFocusFeature(new ServerFilter(), "JoyLStick", focus, input, noHint),
                new FieldFocusFeature(new TextDialog(), "JoyLStick", focus, input, hint),
                new FieldFocusFeature(new MapPin(), "JoyLStick", focus, input, hint),
                new FieldFocusFeature(new PopupEntry(), "JoyLStick", focus, input, hint),
            };
            foreach (var feature in _features) { feature.Enable(); }
            _harmony = new Harmony(PluginGuid);
            _harmony.PatchAll();
            Logger.LogInfo("Loaded");
        }

        private void Update()
        {
            foreach (var feature in _features) { feature.Update(); }
        }

        private void OnDestroy()
        {
            _harmony?.UnpatchAll(PluginGuid);
            // Falls back to an empty array when Awake stopped before the features were built.
            foreach (var feature in _features ?? System.Array.Empty<IFeature>())
            {
                feature.Disable();
            }
            PadInput.Instance = null;
        }
    }
}
