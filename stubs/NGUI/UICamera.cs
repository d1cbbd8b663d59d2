// Stands in for NGUI 2.x's UICamera: no input is read here; it holds the event state that the game reads and sets.
using UnityEngine;

public class UICamera : MonoBehaviour {
	public enum ClickNotification { None, Always, BasedOnDelta }

	public class MouseOrTouch {
		public Vector2 pos;
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	public static Camera currentCamera;
	public static MouseOrTouch currentTouch;
	public static RaycastHit lastHit;
	public static GameObject selectedObject;
	public static GameObject hoveredObject;

	public bool stickyPress = true;
	public bool allowMultiTouch = true;

	public static bool IsHighlighted(GameObject go) {
		return go != null && hoveredObject == go;
	}
}
