// Stand-in for Unity (UnityEngine.Screen): the size that the host sets.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; private set; }

        public static int height { get; private set; }

        public static void SetResolution(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }
}
