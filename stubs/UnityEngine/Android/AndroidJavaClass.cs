// Stand-in for Unity's AndroidJavaClass (a Java class reached from C#): "a.b.C" names the C# stand-in
// class of that full name, found in the loaded assemblies; its static members are called by name.
using System;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(Find(className)) { }

		internal static Type Find(string className)
		{
			Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null);
			if (type == null)
				throw new TypeLoadException("java.lang.ClassNotFoundException: " + className);
			return type;
		}
	}
}
