// Stand-in for UnityEngine.Input, Touch, TouchPhase and KeyCode (Unity 4 engine API): keys and
// touches as the host queued them for this frame (Player.KeyUp, Player.Touch).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None = 0, Escape = 27, S = 115 }

	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public sealed class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static Touch[] frameTouches = new Touch[0];

		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static int touchCount { get { return frameTouches.Length; } }
		public static Touch[] touches { get { return (Touch[])frameTouches.Clone(); } }

		internal static void Reset()
		{
			held.Clear(); down.Clear(); up.Clear();
			frameTouches = new Touch[0];
		}
	}
}
