// Stand-in for Unity (UnityEngine.Rect): y grows upwards, as on Unity's screen.
namespace UnityEngine
{
    public struct Rect
    {
        public Rect(Vector2 position, Vector2 size)
        {
            this.position = position;
            this.size = size;
        }

        public Vector2 position { get; set; }

        public Vector2 size { get; set; }

        public Vector2 min => position;

        public Vector2 center => new Vector2(position.x + size.x / 2f, position.y + size.y / 2f);

        public float xMin => position.x;

        public float yMin => position.y;

        public float xMax => position.x + size.x;

        public float yMax => position.y + size.y;

        public float width => size.x;

        public float height => size.y;

        public static Rect MinMaxRect(float xmin, float ymin, float xmax, float ymax)
        {
            return new Rect(new Vector2(xmin, ymin), new Vector2(xmax - xmin, ymax - ymin));
        }
    }
}
