// Stand-in for Unity (UnityEngine.Sprite): a named asset; nothing is drawn.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
    }
}
