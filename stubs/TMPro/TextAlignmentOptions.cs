// Stand-in for TextMeshPro (TMPro.TextAlignmentOptions).
namespace TMPro
{
    public enum TextAlignmentOptions
    {
        Center,
        Midline,
    }
}
