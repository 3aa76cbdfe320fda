// Stand-in for UnityEngine.Time (Unity 4 engine API): simulated clocks advanced by Player.Step;
// deltaTime is the frame's real time times timeScale (fixedDeltaTime inside FixedUpdate).
namespace UnityEngine
{
	public sealed class Time
	{
		internal static float frameReal = 1f / 30f, delta, fixedStep = 0.02f, scale = 1f, now, fixedNow, real;
		internal static bool inFixed;
		internal static int frames;

		public static float deltaTime { get { return inFixed ? fixedStep : delta; } }
		public static float time { get { return inFixed ? fixedNow : now; } }
		public static float fixedDeltaTime { get { return fixedStep; } }
		public static float realtimeSinceStartup { get { return real; } }
		public static float timeScale { get { return scale; } set { scale = value < 0f ? 0f : value; } }
		public static int frameCount { get { return frames; } }

		internal static void Reset() { delta = now = fixedNow = real = 0f; scale = 1f; fixedStep = 0.02f; frames = 0; inFixed = false; }
		internal static void Advance()
		{
			frames++;
			real += frameReal;
			delta = frameReal * scale;
			now += delta;
		}
	}
}
