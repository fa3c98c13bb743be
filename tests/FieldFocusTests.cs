/*
 * Checks that clicking the stick a screen's field is bound to focuses that field while the other
 * stick does not, and that a hint naming the button shows on some fields before focus, only while
 * the pad is active, and goes once the field is focused.
 */
using TMPro;
using Xunit;

namespace MellaLix.Tests
{
    public sealed class FieldFocusTests : GameTest
    {
        [Theory]
        [InlineData("world", "name", "JoyRStick", "JoyLStick", true)]
        [InlineData("password", "password", "JoyRStick", "JoyLStick", false)]
        [InlineData("filter", "filter", "JoyLStick", "JoyRStick", false)]
        [InlineData("text", "text", "JoyLStick", "JoyRStick", true)]
        [InlineData("pin", "pin", "JoyLStick", "JoyRStick", true)]
        [InlineData("popup", "popup", "JoyLStick", "JoyRStick", true)]
        public void StickClickFocusesTheScreensField(string screen, string field, string button, string other, bool hinted)
        {
            Host.Open(screen);
            // The other stick first, to show it leaves the field unfocused.
            Press(other);
            Assert.False(Host.Field(field).isFocused);
            // Hinted fields show KEY_ followed by the button name; the password and filter fields
            // show none.
            Assert.Equal(hinted ? "KEY_" + button : null, Hint(field));
            Press(button);
            Assert.True(Host.Field(field).isFocused);
            // A Press with no buttons, after which the focused field has lost its hint.
            Press();
            Assert.Null(Hint(field));
        }

        [Fact]
        public void HintShowsOnlyWhileThePadIsActive()
        {
            Host.Open("text");
            ZInput.SetGamepadActive(false);
            // With the pad inactive no hint appears; turning it back on brings the hint.
            Press();
            Assert.Null(Hint("text"));
            ZInput.SetGamepadActive(true);
            Press();
            Assert.Equal("KEY_JoyLStick", Hint("text"));
        }

        /// <summary>
        /// Text of the first TextMeshProUGUI under the field, or null when there is none.
        /// </summary>
        private string Hint(string field) => Host.Field(field).GetComponentInChildren<TextMeshProUGUI>()?.text;
    }
}
