// Stand-in for the Unity 4 engine's LightmapData: the far and near light maps of one slot.
namespace UnityEngine {
	public sealed class LightmapData {
		public Texture2D lightmapFar;
		public Texture2D lightmapNear;
	}
}
