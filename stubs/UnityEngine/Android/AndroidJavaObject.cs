// Stand-in for Unity's AndroidJavaObject (a Java object reached from C#): here it wraps a C# object of
// a stand-in class and invokes its members by name with the given arguments, by reflection.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		const BindingFlags Static = BindingFlags.Public | BindingFlags.Static;

		readonly object target;	// null for a class
		readonly Type type;

		internal AndroidJavaObject(object target)
		{
			this.target = target;
			type = target.GetType();
		}

		protected AndroidJavaObject(Type type)
		{
			this.type = type;
		}

		public void CallStatic(string methodName, params object[] args) { Invoke(Static, null, methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return Wrap<T>(Invoke(Static, null, methodName, args)); }

		public T GetStatic<T>(string fieldName)
		{
			FieldInfo field = type.GetField(fieldName, Static);
			if (field != null)
				return Wrap<T>(field.GetValue(null));
			PropertyInfo property = type.GetProperty(fieldName, Static);
			if (property == null)
				throw new MissingFieldException(type.FullName, fieldName);
			return Wrap<T>(property.GetValue(null));
		}

		public void Dispose() { }

		// the method of that name whose parameters take the arguments, as Java picks an overload
		object Invoke(BindingFlags flags, object self, string methodName, object[] args)
		{
			args = args ?? new object[0];
			MethodInfo method = type.GetMethods(flags).FirstOrDefault(m => m.Name == methodName && Fits(m.GetParameters(), args));
			if (method == null)
				throw new MissingMethodException(type.FullName, methodName);
			return method.Invoke(self, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		static bool Fits(ParameterInfo[] parameters, object[] args)
		{
			if (parameters.Length != args.Length)
				return false;
			for (int i = 0; i < args.Length; i++)
				if (args[i] == null ? parameters[i].ParameterType.IsValueType : !parameters[i].ParameterType.IsInstanceOfType(args[i]))
					return false;
			return true;
		}

		// a Java object handed back to C# comes as an AndroidJavaObject
		static T Wrap<T>(object value)
		{
			if (typeof(T) == typeof(AndroidJavaObject) && value != null && !(value is AndroidJavaObject))
				value = new AndroidJavaObject(value);
			return (T)value;
		}
	}
}
