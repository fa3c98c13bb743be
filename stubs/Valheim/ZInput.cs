// Stand-in for Valheim's ZInput: the pad's buttons, as the host sets them each frame.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

public static class ZInput
{
    private static HashSet<string> _held = new HashSet<string>();
    private static HashSet<string> _down = new HashSet<string>();
    private static bool _gamepadActive;

    public static bool IsGamepadActive()
    {
        return _gamepadActive;
    }

    public static bool GetButtonDown(string name)
    {
        return TryGetButtonState(name, true);
    }

    public static bool GetButton(string name)
    {
        return TryGetButtonState(name, false);
    }

    // Every button read goes through here, so that one patch sees them all.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool TryGetButtonState(string name, bool down)
    {
        return (down ? _down : _held).Contains(name);
    }

    public static void SetGamepadActive(bool active)
    {
        _gamepadActive = active;
    }

    // Pressed buttons went down this frame; held ones were already down.
    public static void SetButtons(IEnumerable<string> pressed, IEnumerable<string> held)
    {
        _down = new HashSet<string>(pressed);
        _held = new HashSet<string>(_down.Concat(held));
    }
}
