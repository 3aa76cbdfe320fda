// Stand-in for UnityEngine.Ray (Unity 4 engine API)
namespace UnityEngine
{
	public struct Ray
	{
		Vector3 mDirection;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; mDirection = direction.normalized; }

		public Vector3 origin { get; set; }
		// Always of length one (or zero for a zero direction).
		public Vector3 direction { get { return mDirection; } }

		public Vector3 GetPoint(float distance) { return origin + mDirection * distance; }
	}
}
