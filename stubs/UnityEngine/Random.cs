// Stand-in for the Unity engine: Random, seeded (0 unless the game reseeds it).
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random generator = new System.Random(0);
        private static int currentSeed;

        // Obsolete in the engine but still used: setting it reseeds the generator.
        public static int seed
        {
            get { return currentSeed; }
            set { InitState(value); }
        }

        public static void InitState(int seed)
        {
            currentSeed = seed;
            generator = new System.Random(seed);
        }

        // 0..1, both ends included.
        public static float value
        {
            get { return (float)(generator.Next() / (double)(int.MaxValue - 1)); }
        }

        // min..max, both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // min..max-1; min when they are equal; (max, min] when they are reversed.
        public static int Range(int min, int max)
        {
            if (min <= max)
                return generator.Next(min, max);
            return min - generator.Next(0, min - max);
        }
    }
}
