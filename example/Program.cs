/*
 * Each line of standard input is one command for GameHost. After it at least one frame runs, and
 * the program prints the dialog, the fields, the keyboard, any submitted texts and the buttons the
 * game saw. A command that matches no case prints the usage line and runs no frame. The optional
 * first argument names the game language, English by default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

namespace MellaLix.Example
{
    // Reads one command a line, runs a frame for it, and prints what a player would see.
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var host = new GameHost(args.Length > 0 ? args[0] : "English");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                // Extra spaces are dropped, so a blank line gives no words, reaches the null case
                // and runs one empty frame.
                var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                var pressed = new List<string>();
                // One frame unless hold sets more; TryParse writes into this variable.
                var frames = 1;
                switch (words.FirstOrDefault())
                {
                    case null:
                        break;
                    // The when clauses send a malformed or failed command to default. For screen,
                    // the Open call itself runs inside the clause.
                    case "screen" when words.Length == 2 && host.Open(words[1]):
                        break;
                    case "language" when words.Length == 2:
                        Localization.instance.SetLanguage(words[1]);
                        break;
                    case "setting" when words.Length >= 2 && host.Plugin.Config.ContainsKey(words[1]):
                        // A setting given without a value is set to the empty string.
                        host.Plugin.Config[words[1]].SetSerializedValue(words.Length > 2 ? words[2] : string.Empty);
                        break;
                    case "gamepad" when words.Length == 2 && (words[1] == "on" || words[1] == "off"):
                        ZInput.SetGamepadActive(words[1] == "on");
                        break;
                    case "press":
                        pressed.AddRange(words.Skip(1));
                        break;
                    // Example: "hold JoyButtonX 3" sets frames to 3. The button counts as pressed
                    // in the first frame and as held in frames 2 and 3.
                    case "hold" when words.Length == 3 && int.TryParse(words[2], out frames) && frames > 0:
                        pressed.Add(words[1]);
                        break;
                    default:
                        Console.WriteLine("commands: screen " + string.Join("|", GameHost.Screens) + ", language NAME, setting NAME [VALUE], gamepad on|off, press BUTTON..., hold BUTTON N, or an empty line");
                        continue;
                }
                // Only the last frame's buttons reach Print.
                var seen = host.Frame(pressed, Array.Empty<string>());
                for (var frame = 1; frame < frames; frame++)
                {
                    seen = host.Frame(Array.Empty<string>(), pressed);
                }
                Print(host, seen);
            }
        }

        private static void Print(GameHost host, List<string> seen)
        {
            // Dialog stays null until the first screen opens.
            if (host.Dialog != null)
            {
                Console.WriteLine($"dialog {host.Dialog.name}: {Describe(GameHost.ScreenRect(host.Dialog))}");
            }
            foreach (var (name, field) in host.Fields)
            {
                Console.WriteLine($"field {name}: \"{field.text}\" caret {field.stringPosition}{(field.isFocused ? " focused" : string.Empty)}");
                // The first text component under the field, the field's own object included;
                // inactive objects are skipped.
                var hint = field.GetComponentInChildren<TextMeshProUGUI>();
                if (hint != null)
                {
                    Console.WriteLine($"hint {name}: {hint.text}");
                }
            }
            var keyboard = host.Keyboard;
            // Checked before KeyRows, which needs the keyboard to exist.
            if (keyboard != null)
            {
                Console.WriteLine($"keyboard: {Describe(GameHost.ScreenRect(keyboard))}");
                foreach (var row in host.KeyRows)
                {
                    Console.WriteLine("  " + string.Join(" ", row.Select(key => Caption(key.Caption, key.Selected))));
                }
            }
            foreach (var text in host.Submitted)
            {
                Console.WriteLine("submitted: " + text);
            }
            if (seen.Count > 0)
            {
                Console.WriteLine("game saw: " + string.Join(" ", seen));
            }
        }

        private static string Caption(string caption, bool selected)
        {
            // An empty caption prints as a dot and the selected key is shown in brackets, so a row
            // may read q w [e] r.
            caption = caption.Length == 0 ? "·" : caption;
            return selected ? $"[{caption}]" : caption;
        }

        private static string Describe(Rect rect)
        {
            // Coordinates and size are rounded to whole units.
            return $"({rect.xMin:0}, {rect.yMin:0}) {rect.width:0}x{rect.height:0}";
        }
    }
}
