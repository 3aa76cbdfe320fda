// Stand-in for UnityEngine.Rect (Unity 4 engine API)
namespace UnityEngine
{
	/// <summary>
	/// With no ToString override, a Rect prints its type name, unlike Unity's field listing.
	/// </summary>
	public struct Rect
	{
		public float x { get; set; }
		public float y { get; set; }
		public float width { get; set; }
		public float height { get; set; }

		public Rect(float left, float top, float width, float height) { x = left; y = top; this.width = width; this.height = height; }

		// Exact compare of the four numbers, as Unity does.
		public static bool operator ==(Rect a, Rect b) { return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height; }
		public static bool operator !=(Rect a, Rect b) { return !(a == b); }
		public override bool Equals(object o) { return o is Rect r && x.Equals(r.x) && y.Equals(r.y) && width.Equals(r.width) && height.Equals(r.height); }
		public override int GetHashCode() { return System.HashCode.Combine(x, y, width, height); }
	}
}
