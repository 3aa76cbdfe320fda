// Stand-in for the Java class com.unity3d.player.UnityPlayer of Unity's Android player: the current
// activity, and UnitySendMessage, which calls back into the scene as Unity does.
using UnityEngine;

namespace com.unity3d.player
{
	public class UnityPlayer
	{
		// the activity the player runs in (its player object stands for it here)
		public static AndroidJavaObject currentActivity = new AndroidJavaObject(new UnityPlayer());

		// SendMessage(method, text) on the active object of that name
		public static void UnitySendMessage(string objectName, string methodName, string message)
		{
			GameObject target = GameObject.Find(objectName);
			if (target == null)
				Debug.LogError("UnitySendMessage: object " + objectName + " not found");
			else
				target.SendMessage(methodName, message);
		}
	}
}
