// Stand-in for UnityEngine.Random (the Unity engine is not available here): seedable random numbers over System.Random.
using System;

namespace UnityEngine
{
    public static class Random
    {
        /// <summary>
        /// Until InitState is called, this stub always starts from seed 0, so every run gives the
        /// same numbers; Unity seeds its generator differently at each startup. Even with the same
        /// seed, System.Random's sequence is not Unity's.
        /// </summary>
        static System.Random _rng = new System.Random(0);

        public static void InitState(int seed) { _rng = new System.Random(seed); }

        // [0, 1] inclusive, as Unity's.
        public static float value => (float)(_rng.Next(0, 16777217) / 16777216.0);
        public static float Range(float min, float max) => min + (max - min) * value;
        public static int Range(int min, int max) => min < max ? _rng.Next(min, max) : min;

        public static Vector3 onUnitSphere
        {
            get
            {
                float z = Range(-1f, 1f), angle = Range(0f, 2f * Mathf.PI), r = Mathf.Sqrt(1f - z * z);
                return new Vector3(r * Mathf.Cos(angle), r * Mathf.Sin(angle), z);
            }
        }
        public static Vector3 insideUnitSphere => onUnitSphere * Mathf.Pow(value, 1f / 3f);
    }
}
