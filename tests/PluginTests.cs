/*
 * Checks that the plug-in patches the game, hides pad buttons from the game while the keyboard is
 * open, and removes its patches when its object is destroyed.
 */
using HarmonyLib;
using UnityEngine;
using Xunit;

namespace MellaLix.Tests
{
    public sealed class PluginTests : GameTest
    {
        [Fact]
        public void HidesJoyButtonsWhileOpenAndUnpatchesOnDestroy()
        {
            Assert.True(Harmony.HasAnyPatches(Plugin.PluginGuid));
            Focus("text");
            Assert.NotNull(Host.Keyboard);
            // While the keyboard is open the game sees only the non-pad "Use". The B that closes
            // the keyboard is hidden too, and the next B reaches the game.
            Assert.Equal(new[] { "Use" }, Press("JoyButtonY", "Use"));
            Assert.Empty(Press("JoyButtonB"));
            Assert.Null(Host.Keyboard);
            Assert.Equal(new[] { "JoyButtonB" }, Press("JoyButtonB"));
            Object.Destroy(Host.Plugin.gameObject);
            Assert.False(Harmony.HasAnyPatches(Plugin.PluginGuid));
        }
    }
}
