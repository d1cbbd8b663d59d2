// Stand-in for the Unity 4 engine's LightmapSettings: the scene's light maps and light probes.
namespace UnityEngine {
	public static class LightmapSettings {
		public static LightmapData[] lightmaps = new LightmapData[0];
		public static LightProbes lightProbes;
	}
}
