namespace MellaLix.Features
{
    // Types each character as it is.
    public sealed class PlainInput : InputMethod
    {
        public override void Type(char character, ITextSurface text)
        {
            // No candidates to choose from, so each character goes straight in.
            text.Insert(character.ToString());
        }
    }
}
