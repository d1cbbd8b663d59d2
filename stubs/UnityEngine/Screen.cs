// Stand-in for the Unity 4 engine's Screen: a size that the host or a test sets.
namespace UnityEngine {
	public static class Screen {
		public static int width;
		public static int height;
		public static float dpi;
		public static int sleepTimeout;
		public static ScreenOrientation orientation;

		internal static void Reset() {
			width = 1280;
			height = 720;
			dpi = 160f;
			orientation = ScreenOrientation.LandscapeLeft;
		}
	}

	public enum ScreenOrientation {
		Unknown = 0,
		Portrait = 1,
		PortraitUpsideDown = 2,
		LandscapeLeft = 3,
		LandscapeRight = 4,
		AutoRotation = 5
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
}
