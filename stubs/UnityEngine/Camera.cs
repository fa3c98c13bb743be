// Stand-in for Unity (UnityEngine.Camera): a renderer, which nothing here draws with.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
    }
}
