// Stand-in of Unity's UnityEngine.Random.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_Random = new System.Random();


        // In [0, 1], both ends included.
        public static float value
        {
            get { return s_Random.Next(0, 0x1000001) / (float)0x1000000; }
        }

        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // min included, max excluded; if max < min the range is (max, min]; equal ends give min.
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            if (min < max) return s_Random.Next(min, max);
            return min - s_Random.Next(0, min - max);
        }
    }
}
