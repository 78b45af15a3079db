// Stand-in for Unity's engine type Random: one shared pseudo-random source.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random source = new System.Random();

        /// <summary>A float in 0..1, both ends included.</summary>
        public static float value
        {
            get { lock (source) return (float)(source.Next(0, 16777217) / 16777216.0); }
        }

        /// <summary>An int from min up to but not including max; min when max is not above min.</summary>
        public static int Range(int min, int max)
        {
            if (max <= min) return min;
            lock (source) return source.Next(min, max);
        }

        /// <summary>A float between the two bounds (in either order), both ends included.</summary>
        public static float Range(float min, float max) { return min + (max - min) * value; }
    }
}
