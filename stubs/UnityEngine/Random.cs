// stand-in for the Unity engine (written for this project, not the engine): Random
namespace UnityEngine
{
    /// <summary>random numbers from System.Random</summary>
    public static class Random
    {
        static System.Random random = new System.Random();

        /// <summary>reseeds the generator</summary>
        public static void InitState(int seed) => random = new System.Random(seed);

        /// <summary>an int from min to max, max excluded (min when max is not above it)</summary>
        public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;
    }
}
