// Stand-in for UnityEngine.LayerMask (Unity 4 engine API)
namespace UnityEngine
{
	public struct LayerMask
	{
		public int value { get; set; }

		public static implicit operator int(LayerMask mask) { return mask.value; }
	}
}
