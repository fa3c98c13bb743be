/*
 * Harmony prefix on ZInput.TryGetButtonState: when PadInput blocks the named button, it skips the
 * original and returns false.
 */
using HarmonyLib;
using MellaLix.Infrastructure;

namespace MellaLix.Patches
{
    [HarmonyPatch(typeof(ZInput), nameof(ZInput.TryGetButtonState))]
    internal static class ZInputTryGetButtonStatePatch
    {
        private static bool Prefix(string name, ref bool __result)
        {
            if (PadInput.Instance == null || !PadInput.Instance.Blocks(name)) { return true; }
            __result = false;
            return false;
        }
    }
}
