// Stand-in for the Unity 4 engine's immediate-mode GUI: nothing is drawn and no button is ever pressed.
namespace UnityEngine {
	public static class GUI {
		public static bool Button(Rect position, string text) {
			return false;
		}
	}
}
