// Stand-in for UnityEngine.Debug (Unity 4 engine API): silent unless Player.ShowLog is set;
// exceptions thrown by scripts are always reported on stderr by the player loop.
using System;

namespace UnityEngine
{
	public sealed class Debug
	{
		static void Write(string kind, object message)
		{
			if (Player.ShowLog) Console.Error.WriteLine(kind + (message == null ? "Null" : message.ToString()));
		}
		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
	}
}
