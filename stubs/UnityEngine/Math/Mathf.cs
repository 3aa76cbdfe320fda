// Stand-in for UnityEngine.Mathf (Unity 4 engine API)
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		/// <summary>
		/// PI is private in this stub, unlike Unity, where Mathf.PI is public.
		/// </summary>
		const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }

		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01(float v) { return v < 0f ? 0f : v > 1f ? 1f : v; }

		// t is clamped to [0, 1].
		public static float Lerp(float from, float to, float t) { return from + (to - from) * Clamp01(t); }

		// Hermite ease between from and to; t clamped to [0, 1].
		public static float SmoothStep(float from, float to, float t)
		{
			t = Clamp01(t);
			t = -2f * t * t * t + 3f * t * t;
			return to * t + from * (1f - t);
		}
	}
}
