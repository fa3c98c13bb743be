/*
 * An immutable key: its action, the characters it types unshifted and shifted, and its horizontal
 * start X and Width.
 */
namespace MellaLix.Features
{
    public sealed class Key
    {
        /// <summary>
        /// This constructor uses the same character for both the unshifted and shifted states.
        /// </summary>
        public Key(KeyAction action, char character, float x, float width)
            : this(action, character, character, x, width) { }

        public Key(KeyAction action, char character, char shiftCharacter, float x, float width)
        {
            Action = action;
            Character = character;
            ShiftCharacter = shiftCharacter;
            X = x;
            Width = width;
        }

        public KeyAction Action { get; }
        public char Character { get; }
        public char ShiftCharacter { get; }
        public float X { get; }
        public float Width { get; }
        /// <summary>
        /// For example, X 2 and Width 1.5 give a centre of 2.75.
        /// </summary>
        public float Center => X + Width / 2f;
    }
}
