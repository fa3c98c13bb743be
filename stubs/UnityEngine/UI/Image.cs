// Stand-in for Unity UI (UnityEngine.UI.Image): holds what it would draw.
namespace UnityEngine.UI
{
    public sealed class Image : MonoBehaviour
    {
        public enum Type
        {
            Simple,
            Sliced,
        }

        public Sprite sprite { get; set; }

        public Type type { get; set; }

        public Material material { get; set; }

        public bool raycastTarget { get; set; } = true;

        public RectTransform rectTransform => (RectTransform)transform;
    }
}
