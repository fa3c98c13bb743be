// Stand-in for Unity (UnityEngine.Canvas): the topmost canvas of a hierarchy is its root.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }

        public int sortingOrder { get; set; }

        public Camera worldCamera { get; set; }

        public float scaleFactor { get; set; } = 1f;

        public Canvas rootCanvas
        {
            get
            {
                var root = this;
                for (var level = transform.parent; level != null; level = level.parent)
                {
                    root = level.GetComponent<Canvas>() ?? root;
                }
                return root;
            }
        }
    }
}
