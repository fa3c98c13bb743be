// Stand-in for TextMeshPro (TMPro.TextWrappingModes).
namespace TMPro
{
    public enum TextWrappingModes
    {
        Normal,
        NoWrap,
    }
}
