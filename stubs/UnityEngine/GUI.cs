// Stand-in for the Unity 4 engine's immediate-mode GUI: nothing is drawn; a button is clicked when the left mouse
// button is released over it (GUI rectangles count y down from the top of the screen).
namespace UnityEngine {
	public static class GUI {
		public static bool Button(Rect position, string text) {
			Vector3 mouse = Input.mousePosition;
			return Input.GetMouseButtonUp(0) && position.Contains(new Vector2(mouse.x, Screen.height - mouse.y));
		}
	}
}
