/*
 * Contract for typing characters into an ITextSurface, with a list of candidate characters and
 * members to pick one or cancel.
 */
using System.Collections.Generic;

namespace MellaLix.Features
{
    public interface IInputMethod
    {
        void Type(char character, ITextSurface text);
        bool Choosing { get; }
        IReadOnlyList<char> Candidates { get; }
        bool Backspace(ITextSurface text);
        bool Space(ITextSurface text);
        void Choose(char candidate, ITextSurface text);
        void Cancel();
    }
}
