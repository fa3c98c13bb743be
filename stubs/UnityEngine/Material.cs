// Stand-in for Unity (UnityEngine.Material): a named asset; nothing is drawn.
namespace UnityEngine
{
    public sealed class Material : Object
    {
    }
}
