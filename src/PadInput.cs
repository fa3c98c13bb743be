/*
 * Reads gamepad buttons through the game's input layer and adds key repeat: a held button fires on
 * press, again after 0.4 seconds, then every 0.05 seconds. It also decides when reads of buttons
 * whose names start with "Joy" count as blocked. Blocking also holds for the frame on which it is
 * turned off. Reads made through this class are never blocked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MellaLix.Infrastructure
{
    public sealed class PadInput : IPadInput
    {
        private const float RepeatDelay = 0.4f, RepeatRate = 0.05f;
        private readonly Dictionary<string, float> _nextRepeat = new Dictionary<string, float>();
        private bool _reading, _blocking;
        private int _releasedFrame = -1;
        internal static PadInput Instance { get; set; }
        public bool IsActive { get { return ZInput.IsGamepadActive(); } }

        public bool Blocking
        {
            get { return _blocking; }
            set
            {
                // Records the frame on which blocking turns off, so Blocks still reports true for
                // the rest of that frame.
                if (_blocking && !value) { _releasedFrame = Time.frameCount; }
                _blocking = value;
            }
        }

        public bool Pressed(string button) { return Read(() => ZInput.GetButtonDown(button)); }
        public bool Repeated(string button)
        {
            var now = Time.unscaledTime;
            if (Pressed(button))
            {
                _nextRepeat[button] = now + RepeatDelay;
                return true;
            }
            float next;
            // A release, or a hold whose press was not seen here, clears the timer, so repeating
            // needs a fresh press.
            if (!Read(() => ZInput.GetButton(button)) || !_nextRepeat.TryGetValue(button, out next))
            {
                _nextRepeat.Remove(button);
                return false;
            }
            if (now < next) { return false; }
            _nextRepeat[button] = now + RepeatRate;
            return true;
        }

        internal bool Blocks(string button) { return (_blocking || _releasedFrame == Time.frameCount) && !_reading && button.StartsWith("Joy"); }
        private bool Read(Func<bool> read)
        {
            // The flag tells Blocks that the query comes from this class, and finally clears it
            // even if the read throws.
            _reading = true;
            try { return read(); }
            finally { _reading = false; }
        }
    }
}
