// Stand-in for UnityEngine.Random (engine random numbers): Range over one shared generator.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        internal static void ResetStandIn() { rng = new System.Random(); }

        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }
}
