using System.Collections.Generic;

namespace MellaLix.Features
{
    // One way of turning cursor presses into text.  The method owns whatever
    // composition state it needs; the layout owns the cursor and the view.
    public abstract class InputMethod : IInputMethod
    {
        public abstract void Type(char character, ITextSurface text);

        public virtual bool Choosing => false;

        public virtual IReadOnlyList<char> Candidates => System.Array.Empty<char>();

        public virtual bool Backspace(ITextSurface text)
        {
            return false;
        }

        public virtual bool Space(ITextSurface text)
        {
            return false;
        }

        public virtual void Choose(char candidate, ITextSurface text)
        {
            text.Insert(candidate.ToString());
        }

        public virtual void Cancel()
        {
        }
    }
}
