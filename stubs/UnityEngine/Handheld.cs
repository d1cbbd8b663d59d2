// Stand-in for the Unity 4 engine's Handheld: the device's activity indicator; activityIndicatorShown is what
// the host or a test reads in place of the screen.
namespace UnityEngine {
	public static class Handheld {
		static AndroidActivityIndicatorStyle activityIndicatorStyle = AndroidActivityIndicatorStyle.DontShow;
		public static bool activityIndicatorShown;

		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) {
			activityIndicatorStyle = style;
		}

		public static void StartActivityIndicator() {
			activityIndicatorShown = activityIndicatorStyle != AndroidActivityIndicatorStyle.DontShow;
		}

		public static void StopActivityIndicator() {
			activityIndicatorShown = false;
		}
	}

	public enum AndroidActivityIndicatorStyle {
		DontShow = -1,
		Large = 0,
		InversedLarge = 1,
		Small = 2,
		InversedSmall = 3
	}
}
