// Stands in for the engine's maths helpers and random numbers: Mathf and Random.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;
        /// <summary>
        /// Always float.Epsilon here, on every processor, whereas the engine uses a larger value on
        /// ARM processors.
        /// </summary>
        public static readonly float Epsilon = float.Epsilon;

        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Abs(int value) { return Math.Abs(value); }

        public static float Min(float a, float b) { return a < b ? a : b; }
        public static int Min(int a, int b) { return a < b ? a : b; }
        public static float Min(params float[] values)
        {
            if (values.Length == 0) return 0f;
            float least = values[0];
            for (int i = 1; i < values.Length; i++) if (values[i] < least) least = values[i];
            return least;
        }
        public static int Min(params int[] values)
        {
            if (values.Length == 0) return 0;
            int least = values[0];
            for (int i = 1; i < values.Length; i++) if (values[i] < least) least = values[i];
            return least;
        }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static int Max(int a, int b) { return a > b ? a : b; }
        public static float Max(params float[] values)
        {
            if (values.Length == 0) return 0f;
            float greatest = values[0];
            for (int i = 1; i < values.Length; i++) if (values[i] > greatest) greatest = values[i];
            return greatest;
        }
        public static int Max(params int[] values)
        {
            if (values.Length == 0) return 0;
            int greatest = values[0];
            for (int i = 1; i < values.Length; i++) if (values[i] > greatest) greatest = values[i];
            return greatest;
        }

        // Rounding goes to the even neighbour at .5, as the engine's does.
        public static float Round(float f) { return (float)Math.Round(f); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static float Ceil(float f) { return (float)Math.Ceiling(f); }
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }

        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
        public static float Clamp01(float value) { return value < 0f ? 0f : value > 1f ? 1f : value; }

        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
    }

    // The engine's random numbers, from one shared generator.
    public static class Random
    {
        /// <summary>
        /// One System.Random with the runtime's own seed; this stub has no InitState or state, so a
        /// run of numbers cannot be reseeded or replayed as the engine's Random allows.
        /// </summary>
        static System.Random generator = new System.Random();

        // Between 0 and 1, both included.
        public static float value { get { return (float)(generator.Next(0, 16777217) / 16777216.0); } }

        public static float Range(float min, float max) { return min + (max - min) * value; }

        // The maximum is excluded; an empty range gives min.
        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }

        public static Vector2 insideUnitCircle
        {
            get
            {
                float angle = Range(0f, 2f * Mathf.PI), radius = Mathf.Sqrt(value);
                return new Vector2(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius);
            }
        }

        public static Vector3 onUnitSphere
        {
            get
            {
                float z = Range(-1f, 1f), angle = Range(0f, 2f * Mathf.PI), ring = Mathf.Sqrt(1f - z * z);
                return new Vector3(ring * Mathf.Cos(angle), ring * Mathf.Sin(angle), z);
            }
        }

    }
}
