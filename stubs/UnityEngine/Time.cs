// Stand-in for Unity (UnityEngine.Time): advanced by the PlayerLoop.
namespace UnityEngine
{
    public static class Time
    {
        public static int frameCount { get; internal set; }

        public static float unscaledTime { get; internal set; }
    }
}
