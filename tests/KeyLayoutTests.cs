/*
 * Checks KeyRowBuilder's row widths and KeyLayout's symbol mode, cursor moves and choice row. The
 * LanguageLayouts used here has a loader that returns one candidate line for every name.
 */
using System.Linq;
using MellaLix.Features;
using Xunit;

namespace MellaLix.Tests
{
    public sealed class KeyLayoutTests
    {
        /// <summary>
        /// The loader ignores the name it is given, so every lookup sees the reading か with twelve
        /// candidates.
        /// </summary>
        private readonly LanguageLayouts _layouts = new LanguageLayouts(name => "か 火日下化家花科価果加歌夏");

        [Fact]
        public void WidthIsElevenAndGrowsToTheLongestRowOrTheLanguageKey()
        {
            // The out value is the width: 11 for English, 12 once the language key is added, and
            // 13 for Thai.
            KeyRowBuilder.Build(LanguageLayouts.English, false, false, out var english);
            KeyRowBuilder.Build(LanguageLayouts.English, false, true, out var switching);
            KeyRowBuilder.Build(_layouts.For("Thai"), false, true, out var thai);
            Assert.Equal(new[] { 11, 12, 13 }, new[] { english, switching, thai });
        }

        [Fact]
        public void SymbolsReplaceTheLettersAndTheLayoutsPunctuation()
        {
            var layout = new KeyLayout();
            layout.Reset(_layouts.For("Japanese"));
            layout.ShowSymbols = true;
            // In symbol mode the top row holds the shifted digits and the fourth row has
            // punctuation such as ','. That row's second key is labelled あかさ.
            Assert.Equal("!@#$%^&*()", string.Concat(layout.Rows[0].Select(key => key.Character)));
            Assert.Contains(layout.Rows[3], key => key.Character == ',');
            Assert.Equal("あかさ", layout.Label(layout.Rows[3][1]));
        }

        [Fact]
        public void VerticalMoveKeepsTheColumn()
        {
            // After the left move, the later vertical moves keep the cursor in one column. It ends
            // on 'm' and returns to 'p'.
            var layout = new KeyLayout();
            layout.MoveVertical(1);
            layout.MoveHorizontal(-1);
            layout.MoveVertical(1);
            layout.MoveVertical(1);
            Assert.Equal('m', layout.Selected.Character);
            layout.MoveVertical(-1);
            layout.MoveVertical(-1);
            Assert.Equal('p', layout.Selected.Character);
        }

        [Fact]
        public void ChoicesPageAndReturnTheCursor()
        {
            var layout = new KeyLayout();
            // Row 2 is where the cursor should come back to after leaving the choices.
            layout.MoveVertical(2);
            layout.ShowChoices("abcdefghijk".ToCharArray());
            layout.FocusChoices();
            // There are more choices than fit, so the row shows nine and a » key. Paging shows the
            // remaining two, and paging again goes back to the first page with the cursor on row
            // 0.
            Assert.Equal("abcdefghi»", string.Concat(layout.Rows[0].Select(key => key.Character)));
            layout.NextChoicePage();
            Assert.Equal("jk", string.Concat(layout.Rows[0].Take(2).Select(key => key.Character)));
            layout.NextChoicePage();
            Assert.Equal('a', layout.Rows[0][0].Character);
            Assert.Equal(0, layout.Row);
            // LeaveChoices(true) puts the cursor back on row 2, and ClearChoices brings the digit
            // row back.
            layout.LeaveChoices(true);
            Assert.Equal(2, layout.Row);
            layout.ClearChoices();
            Assert.Equal('1', layout.Rows[0][0].Character);
        }
    }
}
