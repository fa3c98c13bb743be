/*
 * Text with a caret, where text can be inserted or a range replaced; both return a bool.
 */
namespace MellaLix.Features
{
    public interface ITextSurface
    {
        string Text { get; }
        int Caret { get; }
        bool HasSelection { get; }
        bool Insert(string text);
        bool Replace(int start, int length, string text);
    }
}
