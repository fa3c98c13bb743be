/*
 * Kinds of on-screen key: characters, choices, paging, modes, space, backspace and enter.
 */
namespace MellaLix.Features
{
    public enum KeyAction
    {
        Character,
        Choice,
        NextPage,
        Shift,
        Symbols,
        Language,
        Space,
        Backspace,
        Enter,
    }
}
