// Stand-in for UnityEngine.ScriptableObject (Unity 4 engine API): a data asset; Resources.Load
// fills one from a JSON file naming its class.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			var s = (ScriptableObject)Activator.CreateInstance(type, true);
			s.name = "";
			Serializer.Defaults(s);
			Runtime.Call(s, "Awake", null);
			Runtime.Call(s, "OnEnable", null);
			return s;
		}
	}
}
