/*
 * Plays the keyboard end to end through GameHost, one frame at a time, with the pad buttons the
 * game reads. The tests cover typing and submitting, the editing keys, a field's limit and
 * validation with held-button repeat, and the accent row. They also cover layouts that follow
 * language and setting, Japanese and Korean input, placement beside a scaled dialog, and finding
 * assets by name and type.
 */
using MellaLix.Example;
using MellaLix.Infrastructure;
using UnityEngine;
using Xunit;

namespace MellaLix.Tests
{
    public sealed class KeyboardTests : GameTest
    {
        [Fact]
        public void TypesWithASubmitsWithStartAndBClosesKeepingTheText()
        {
            Focus("text");
            Type("hi");
            // Start submits the text and closes the keyboard. Clicking the stick reopens it on the
            // next frame. B then closes it without submitting, so the field loses focus but keeps
            // "hia".
            Press("JoyStart");
            Assert.Equal(new[] { "hi" }, Host.Submitted);
            Assert.Null(Host.Keyboard);
            Press("JoyLStick");
            Press();
            Type("a");
            Press("JoyButtonB");
            Assert.Null(Host.Keyboard);
            Assert.False(Host.Field("text").isFocused);
            Assert.Equal("hia", Text("text"));
        }

        [Fact]
        public void ShiftSymbolsEraseSpaceAndCaret()
        {
            Focus("text");
            Type("ab");
            // The left trigger makes the next letter a capital C, #+= switches to symbols, and Y
            // types a space.
            Press("JoyLTrigger");
            Type("C");
            MoveTo("#+=");
            Press("JoyButtonA");
            Type("!");
            Press("JoyButtonY");
            Assert.Equal("abC! ", Text("text"));
            // X erases the space, leaving the caret at 4. The bumpers move it left twice and right
            // once to 3, so the second X erases 'C' and leaves the caret at 2.
            Press("JoyButtonX");
            Press("JoyLBumper");
            Press("JoyLBumper");
            Press("JoyRBumper");
            Press("JoyButtonX");
            Assert.Equal("ab!", Text("text"));
            Assert.Equal(2, Host.Field("text").stringPosition);
        }

        [Fact]
        public void SeedFieldKeepsWhatItsLimitAndValidationAllow()
        {
            Host.Open("world");
            // Moving down before clicking the right stick puts focus on the seed field, whose text
            // is checked below.
            Press("JoyDPadDown");
            Press("JoyRStick");
            Press();
            Type("a1");
            // The seed field's validation refuses the space typed by Y and the comma, so neither
            // appears.
            Press("JoyButtonY");
            Type(",b");
            MoveTo("c");
            // A is pressed on one frame and then held for 60 frames. Held-button repeat types more
            // c's, and the field ends at ten characters.
            Host.Frame(new[] { "JoyButtonA" }, new string[0]);
            for (var frame = 0; frame < 60; frame++)
            {
                Host.Frame(new string[0], new[] { "JoyButtonA" });
            }
            Assert.Equal("a1bccccccc", Text("seed"));
        }

        [Fact]
        public void RightTriggerOpensAccentsAndBClosesTheRowFirst()
        {
            Focus("text");
            MoveTo("e");
            // The right trigger swaps the top row for the accented forms of the selected e. B
            // first closes that row and brings the digits back, and only a second B closes the
            // keyboard.
            Press("JoyRTrigger");
            Assert.Equal("èéêëēėęě", string.Concat(TopRow));
            Press("JoyDPadRight");
            Press("JoyButtonA");
            Assert.Equal("é", Text("text"));
            Press("JoyRTrigger");
            Press("JoyButtonB");
            Assert.Equal("1", TopRow[0]);
            Assert.NotNull(Host.Keyboard);
            Press("JoyButtonB");
            Assert.Null(Host.Keyboard);
        }

        [Fact]
        public void LayoutFollowsLanguageAndSettingAndTheLanguageKeySwitches()
        {
            Focus("text");
            // The layout follows a language change on the next frame. The QWE key switches to the
            // Latin rows, and the ЙЦУ key switches back.
            Localization.instance.SetLanguage("Russian");
            Press();
            Assert.Equal("й", Host.KeyRows[1][0].Caption);
            MoveTo("QWE");
            Press("JoyButtonA");
            Assert.Equal("q", Host.KeyRows[1][0].Caption);
            MoveTo("ЙЦУ");
            Press("JoyButtonA");
            Assert.Equal("й", Host.KeyRows[1][0].Caption);
            // With the Layout setting changed to Greek and the keyboard reopened, the first letter
            // key is ';' even though the language is now Turkish.
            Host.Plugin.Config["Layout"].SetSerializedValue("Greek");
            Press("JoyButtonB");
            Press("JoyLStick");
            Localization.instance.SetLanguage("Turkish");
            Press();
            Assert.Equal(";", Host.KeyRows[1][0].Caption);
        }

        [Fact]
        public void JapaneseTypesKanaMarksAndKanjiFromTheCandidates()
        {
            Localization.instance.SetLanguage("Japanese");
            Focus("text");
            // か followed by the dakuten key gives が. The left trigger shows the katakana keys for
            // ナ and the second press brings hiragana back. Y adds no space here, as the later やま
            // becoming 山 also shows.
            Type("か゛");
            Press("JoyLTrigger");
            Type("ナ");
            Press("JoyLTrigger");
            Press("JoyButtonY");
            Assert.Equal("がナ", Text("text"));
            Type("か");
            // Typing か shows its candidates as nine keys and a » key. The right trigger moves to
            // that row, » pages to the rest, and choosing 夏 replaces the reading.
            Assert.Equal("火日下化家花科価果»", string.Concat(TopRow));
            Press("JoyRTrigger");
            MoveTo("»");
            Press("JoyButtonA");
            MoveTo("夏");
            Press("JoyButtonA");
            Type("やま");
            Press("JoyButtonY");
            Assert.Equal("がナ夏山", Text("text"));
        }

        [Fact]
        public void KoreanComposesSyllablesAndErasesByJamo()
        {
            Localization.instance.SetLanguage("Korean");
            Focus("text");
            // The jamo compose into 한글. X erases only the last jamo ㄹ, leaving 한그.
            Type("ㅎㅏㄴㄱㅡㄹ");
            Assert.Equal("한글", Text("text"));
            Press("JoyButtonX");
            Assert.Equal("한그", Text("text"));
        }

        [Fact]
        public void KeyboardSitsBesideTheScaledDialogAndClosingPutsItBack()
        {
            // With the canvas scaled by 1.2, the keyboard's screen width is 956 times 1.2. The
            // dialog moves so the two do not overlap vertically, and the keyboard stays within the
            // 1080-high screen. Turning the pad off puts the dialog back where it was.
            Host.GameCanvas.scaleFactor = 1.2f;
            Host.Open("world");
            var before = GameHost.ScreenRect(Host.Dialog);
            Press("JoyRStick");
            Press();
            var keyboard = GameHost.ScreenRect(Host.Keyboard);
            var dialog = GameHost.ScreenRect(Host.Dialog);
            Assert.Equal(956f * 1.2f, keyboard.width, 2);
            Assert.NotEqual(before.position, dialog.position);
            Assert.True(keyboard.yMax <= dialog.yMin || keyboard.yMin >= dialog.yMax);
            Assert.True(keyboard.yMin >= 0f && keyboard.yMax <= 1080f);
            ZInput.SetGamepadActive(false);
            Press();
            Assert.Equal(before.position, GameHost.ScreenRect(Host.Dialog).position);
        }

        [Fact]
        public void AssetsOfOneNameAndTwoTypesAreEachFound()
        {
            // A sprite and a material share one name, and each lookup by type returns its own
            // object.
            var sprite = new Sprite { name = "shared" };
            var material = new Material { name = "shared" };
            var assets = new GameAssets();
            Assert.Same(sprite, assets.Sprite("shared"));
            Assert.Same(material, assets.Material("shared"));
        }
    }
}
