using System;
using System.Globalization;
namespace Destiny.Framework
{
    /// <summary>
    /// Random draws from one shared generator (its seed can be read and set, so a battle can be
    /// replayed), clamping and number display.
    /// </summary>
    public static class MathHelper
    {
        private static int _seed = Environment.TickCount;
        private static System.Random _random = new System.Random(_seed);

        public static int GetSeed()
        {
            return _seed;
        }

        public static void SetSeed(int seed)
        {
            _seed = seed;
            _random = new System.Random(seed);
        }

        /// <summary>
        /// A fresh seed for a generator of its own.
        /// </summary>
        public static int GetRandomSeed()
        {
            return _random.Next();
        }

        /// <summary>
        /// From min up to, not including, max.
        /// </summary>
        public static int GetRandom(int min, int max, System.Random random = null)
        {
            return max <= min ? min : (random ?? _random).Next(min, max);
        }

        public static float GetRandom(float min, float max, System.Random random = null)
        {
            return min + (float)(random ?? _random).NextDouble() * (max - min);
        }

        /// <summary>
        /// True with a chance of chance in 10000.
        /// </summary>
        public static bool HasChance(int chance)
        {
            return _random.Next(10000) < chance;
        }

        public static int GetBetween(int value, int min, int max)
        {
            return Math.Max(min, Math.Min(max, value));
        }

        public static float GetBetween(float value, float min, float max)
        {
            return Math.Max(min, Math.Min(max, value));
        }

        /// <summary>
        /// The number with thousands separators, e.g. 1234567 gives "1,234,567".
        /// </summary>
        public static string ToDigital(this int value)
        {
            return ToDigital((double)value);
        }

        public static string ToDigital(this long value)
        {
            return ToDigital((double)value);
        }

        public static string ToDigital(this double value)
        {
            return value.ToString("#,0", CultureInfo.InvariantCulture);
        }
    }
}
