/*
 * Checks where the keyboard lands in screen coordinates once a field is focused: below and centred
 * on a dialog, to the right of a side panel, or just above the field of a large dialog.
 */
using MellaLix.Example;
using Xunit;

namespace MellaLix.Tests
{
    public sealed class DialogPlacementTests : GameTest
    {
        [Fact]
        public void BelowTheDialogWhereItFits()
        {
            Focus("text");
            var dialog = GameHost.ScreenRect(Host.Dialog);
            var keyboard = GameHost.ScreenRect(Host.Keyboard);
            // Screen y grows upwards, so the keyboard's top 8 below the dialog's bottom puts it
            // underneath; the last argument compares to two decimal places.
            Assert.Equal(dialog.yMin - 8f, keyboard.yMax, 2);
            Assert.Equal(dialog.center.x, keyboard.center.x, 2);
        }

        [Fact]
        public void RightOfASidePanel()
        {
            Focus("filter");
            var dialog = GameHost.ScreenRect(Host.Dialog);
            var keyboard = GameHost.ScreenRect(Host.Keyboard);
            Assert.Equal(dialog.xMax + 8f, keyboard.xMin, 2);
            // Bottoms aligned, with an 8-unit gap right of the panel.
            Assert.Equal(dialog.yMin, keyboard.yMin, 2);
        }

        [Fact]
        public void BesideTheFieldOfALargeDialog()
        {
            Focus("pin");
            var field = GameHost.ScreenRect((UnityEngine.RectTransform)Host.Field("pin").transform);
            var keyboard = GameHost.ScreenRect(Host.Keyboard);
            // The keyboard's bottom lies 8 above the field's top, so it sits over the field
            // itself.
            Assert.Equal(field.yMax + 8f, keyboard.yMin, 2);
            Assert.Equal(field.center.x, keyboard.center.x, 2);
        }
    }
}
