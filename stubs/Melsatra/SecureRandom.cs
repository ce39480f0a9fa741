// Stand-in for Melsatra's random source, backed by System.Random (Seed makes it repeatable for tests).
using System;

namespace Melsatra
{
    public static class SecureRandom
    {
        static Random _random = new Random();

        public static void Seed(int seed) => _random = new Random(seed);

        /// <summary>A float in [0, 1).</summary>
        public static float value => (float)_random.NextDouble();

        /// <summary>max is exclusive.</summary>
        public static int Range(int min, int max) => _random.Next(min, max);
    }
}
