// Stand-in for Unity (UnityEngine.Mathf).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Min and Max give NaN whenever a is NaN, where Unity's return b.
    /// </summary>
    public static class Mathf
    {
        public static float Min(float a, float b) => Math.Min(a, b);

        public static int Min(int a, int b) => Math.Min(a, b);

        public static float Max(float a, float b) => Math.Max(a, b);

        public static int Abs(int value) => Math.Abs(value);

        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
    }
}
