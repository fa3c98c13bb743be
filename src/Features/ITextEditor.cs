/*
 * Extends a text surface with backspace, caret moves and submit.
 */
namespace MellaLix.Features
{
    public interface ITextEditor : ITextSurface
    {
        void Backspace();
        void MoveCaret(int step);
        void Submit();
    }
}
