using System;
using System.Collections.Generic;
using System.Linq;
using MellaLix.Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MellaLix.Tests
{
    // A game with the plug-in loaded and the pad active, played one frame at a time.
    public abstract class GameTest : IDisposable
    {
        /// <summary>
        /// Tests run one at a time, per the assembly attribute, because ZInput and Localization are
        /// static.
        /// </summary>
        protected GameTest(string language = "English")
        {
            Host = new GameHost(language);
            // The pad is active by default so hints show; tests that need it off turn it off.
            ZInput.SetGamepadActive(true);
        }

        protected GameHost Host { get; }

        protected string Text(string field) => Host.Field(field).text;

        protected List<string> TopRow => Host.KeyRows[0].Select(key => key.Caption).ToList();

        /// <summary>
        /// Plays one frame with these buttons going down and none held.
        /// </summary>
        protected List<string> Press(params string[] buttons) => Host.Frame(buttons, Array.Empty<string>());

        // Opens a screen and clicks its stick; the keyboard opens on the next frame.
        protected void Focus(string screen)
        {
            Host.Open(screen);
            // The main-menu world and password fields use the right stick, the others the left, as
            // Plugin sets them.
            Press(screen == "world" || screen == "password" ? "JoyRStick" : "JoyLStick");
            Press();
        }

        protected void Type(string captions)
        {
            foreach (var caption in captions)
            {
                MoveTo(caption.ToString());
                Press("JoyButtonA");
            }
        }

        // Moves the cursor as a player does: to the key's row, then along it.
        protected void MoveTo(string caption)
        {
            // 40 steps bound the search, so a missing caption throws instead of looping forever.
            for (var step = 0; step < 40; step++)
            {
                var rows = Host.KeyRows;
                var target = rows.FindIndex(row => row.Any(key => key.Caption == caption));
                var current = rows.FindIndex(row => row.Any(key => key.Selected));
                // Done once the selected key in the current row carries the caption.
                if (rows[current].Contains((caption, true)))
                {
                    return;
                }
                // Up or down until on the target row, then right until the key is selected.
                Press(target < current ? "JoyDPadUp" : target > current ? "JoyDPadDown" : "JoyDPadRight");
            }
            throw new InvalidOperationException("No key " + caption);
        }

        public void Dispose()
        {
            // Destroys the host so no game object outlives the test.
            Host.Destroy();
        }
    }
}
