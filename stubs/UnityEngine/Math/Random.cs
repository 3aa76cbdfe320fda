// Stand-in for UnityEngine.Random (Unity 4 engine API), over System.Random
namespace UnityEngine
{
	public static class Random
	{
		static int sSeed = System.Environment.TickCount;
		static System.Random sRng = new System.Random(sSeed);

		// Setting the seed restarts the sequence: the same seed gives the same numbers.
		public static int seed
		{
			get { return sSeed; }
			set { sSeed = value; sRng = new System.Random(value); }
		}

		// In [0, 1], both ends included.
		public static float value { get { return (float)(sRng.Next() / (double)(int.MaxValue - 1)); } }

		// In [min, max], both ends included.
		public static float Range(float min, float max)
		{
			float r = min + (max - min) * value;
			return min <= max ? Mathf.Clamp(r, min, max) : Mathf.Clamp(r, max, min);
		}

		// In [min, max): max is never returned unless it equals min; for min > max, in (max, min].
		public static int Range(int min, int max)
		{
			if (min == max) return min;
			if (min < max) return (int)sRng.NextInt64(min, max);
			return (int)sRng.NextInt64((long)max + 1, (long)min + 1);
		}
	}
}
