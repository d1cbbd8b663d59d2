// Stand-in for the Unity 4 engine's Light: the settings the game changes (nothing is lit).
namespace UnityEngine {
	public class Light : Behaviour {
		public Color color = Color.white;
		public float intensity = 1f;
		public float range = 10f;
		public LightRenderMode renderMode;
	}

	public enum LightRenderMode {
		Auto = 0,
		ForcePixel = 1,
		ForceVertex = 2
	}
}
