// Stand-in for the Unity 4 engine's QualitySettings: the settings the game sets and reads back.
namespace UnityEngine {
	public static class QualitySettings {
		public static int antiAliasing;
		public static int vSyncCount = 1;
	}
}
