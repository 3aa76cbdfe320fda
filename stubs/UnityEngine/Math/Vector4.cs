// Stand-in for UnityEngine.Vector4 (Unity 4 engine API)
namespace UnityEngine
{
	public struct Vector4
	{
		public float x, y, z, w;

		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Vector4 zero { get { return new Vector4(0f, 0f, 0f, 0f); } }
		/// <summary>
		/// A plain ToString() gives the type name in this stub, unlike Unity.
		/// </summary>
		public string ToString(string format) { return "(" + x.ToString(format) + ", " + y.ToString(format) + ", " + z.ToString(format) + ", " + w.ToString(format) + ")"; }
	}
}
