// Stand-in for the Unity engine (UnityEngine.Random): a seedable random source with Unity's ranges
// (float Range is inclusive, int Range excludes the maximum).
using System;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_Random = new System.Random();
        static int s_Seed;

        public static int seed
        {
            get { return s_Seed; }
            set { s_Seed = value; s_Random = new System.Random(value); }
        }

        public static float value { get { return (float)s_Random.NextDouble(); } }

        public static float Range(float min, float max)
        {
            // NextDouble never returns 1, so scale to include the maximum as Unity does.
            double t = s_Random.Next(0, 16777217) / 16777216.0;
            return (float)(min + (max - min) * t);
        }

        public static int Range(int min, int max)
        {
            if (max <= min) return min;
            return s_Random.Next(min, max);
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v;
                do { v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); } while (v.sqrMagnitude > 1f);
                return v;
            }
        }

    }
}
