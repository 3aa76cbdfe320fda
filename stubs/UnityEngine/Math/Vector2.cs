// Stand-in for UnityEngine.Vector2 (Unity 4 engine API)
namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
		/// <summary>
		/// A plain ToString() gives the type name in this stub, unlike Unity.
		/// </summary>
		public string ToString(string format) { return "(" + x.ToString(format) + ", " + y.ToString(format) + ")"; }
	}
}
