// Part of the stand-in for the game engine's scripting API: Random, the engine's shared random numbers.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        // Restarts the sequence, so a run can be repeated.
        public static int seed { set { rng = new System.Random(value); } }

        // 0 to 1, both included.
        public static float value { get { return (float)(rng.Next(0, 16777217) / 16777216.0); } }

        // min to max, both included.
        public static float Range(float min, float max) { return min + (max - min) * value; }

        // min included, max left out (min when they are equal).
        public static int Range(int min, int max)
        {
            if (min < max) return min + rng.Next(max - min);
            if (min > max) return min - rng.Next(min - max);
            return min;
        }

        // A point inside the ball of radius 1.
        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (p.sqrMagnitude <= 1f) return p;
                }
            }
        }
    }
}
