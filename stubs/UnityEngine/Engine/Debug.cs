// Stand-in for UnityEngine.Debug (Unity 4 engine API): silent; exceptions thrown by scripts are
// reported on stderr by the player loop.
namespace UnityEngine
{
	public sealed class Debug
	{
		public static void Log(object message) { }
		public static void LogWarning(object message) { }
		public static void LogError(object message) { }
	}
}
