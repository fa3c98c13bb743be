/*
 * Checks PadInput's repeat timing for a held button. The test runs PlayerLoop frames of set
 * lengths and sets the ZInput buttons directly.
 */
using MellaLix.Infrastructure;
using UnityEngine;
using Xunit;

namespace MellaLix.Tests
{
    public sealed class PadInputTests
    {
        [Fact]
        public void RepeatsAfterTheDelayAtTheRateUntilReleased()
        {
            var pad = new PadInput();
            // The press counts at once. At 0.38 s there is no repeat yet, but at 0.42 s the first
            // one fires. After that, a further 0.03 s is not enough and 0.06 s is. Once the button
            // is released, repeats stop even after a long frame.
            Assert.True(Frame(pad, 0f, true));
            Assert.False(Frame(pad, 0.38f, false));
            Assert.True(Frame(pad, 0.04f, false));
            Assert.False(Frame(pad, 0.03f, false));
            Assert.True(Frame(pad, 0.03f, false));
            ZInput.SetButtons(new string[0], new string[0]);
            Assert.False(pad.Repeated("JoyButtonX"));
            Assert.False(Frame(pad, 0.5f, false));
        }

        private static bool Frame(PadInput pad, float seconds, bool pressed)
        {
            PlayerLoop.RunFrame(seconds);
            ZInput.SetButtons(pressed ? new[] { "JoyButtonX" } : new string[0], new[] { "JoyButtonX" });
            return pad.Repeated("JoyButtonX");
        }
    }
}
