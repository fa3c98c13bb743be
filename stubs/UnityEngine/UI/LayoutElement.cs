// Stand-in for Unity UI (UnityEngine.UI.LayoutElement): nothing lays out here.
namespace UnityEngine.UI
{
    public sealed class LayoutElement : MonoBehaviour
    {
        public bool ignoreLayout { get; set; }
    }
}
