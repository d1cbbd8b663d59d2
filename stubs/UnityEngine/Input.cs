// Stand-in for the Unity 4 engine's Input: keys, axes, buttons, touches and the mouse are what the host or a
// test sets (SetKey, SetAxis, SetButton, touches, mousePosition); key presses and releases last one frame.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Input {
		static readonly HashSet<string> held = new HashSet<string>();
		static readonly HashSet<string> pressed = new HashSet<string>();
		static readonly HashSet<string> released = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> buttons = new HashSet<string>();
		public static readonly List<Touch> touchList = new List<Touch>();
		public static Vector3 mousePosition;
		public static bool[] mouseButtons = new bool[3];
		static bool[] lastMouseButtons = new bool[3];
		public static string[] joystickNames = new string[0];

		internal static void Reset() {
			held.Clear();
			pressed.Clear();
			released.Clear();
			axes.Clear();
			buttons.Clear();
			touchList.Clear();
			mousePosition = Vector3.zero;
			mouseButtons = new bool[3];
			lastMouseButtons = new bool[3];
			joystickNames = new string[0];
		}

		internal static void EndFrame() {
			pressed.Clear();
			released.Clear();
			lastMouseButtons = (bool[])mouseButtons.Clone();
		}

		static string Name(KeyCode key) {
			return key.ToString().ToLowerInvariant();
		}

		// Holds or releases a key by its name ("w", "space", "left") for the frames that follow.
		public static void SetKey(string name, bool down) {
			if (down && held.Add(name)) {
				pressed.Add(name);
			} else if (!down && held.Remove(name)) {
				released.Add(name);
			}
		}

		public static void SetKey(KeyCode key, bool down) {
			SetKey(Name(key), down);
		}

		public static void SetAxis(string axisName, float value) {
			axes[axisName] = value;
		}

		public static void SetButton(string buttonName, bool down) {
			if (down) {
				buttons.Add(buttonName);
			} else {
				buttons.Remove(buttonName);
			}
		}

		/// <summary>
		/// An unknown key name gives false here; Unity throws an ArgumentException.
		/// </summary>
		public static bool GetKey(string name) {
			return held.Contains(name);
		}

		public static bool GetKey(KeyCode key) {
			return held.Contains(Name(key));
		}

		public static bool GetKeyDown(string name) {
			return pressed.Contains(name);
		}

		public static bool GetKeyDown(KeyCode key) {
			return pressed.Contains(Name(key));
		}

		public static bool GetKeyUp(string name) {
			return released.Contains(name);
		}

		public static bool GetKeyUp(KeyCode key) {
			return released.Contains(Name(key));
		}

		/// <summary>
		/// An axis never set gives 0 here, where Unity throws; the set value comes back at once,
		/// with no smoothing.
		/// </summary>
		public static float GetAxis(string axisName) {
			float v;
			return axes.TryGetValue(axisName, out v) ? v : 0f;
		}

		/// <summary>
		/// Only the sign comes back (0.4 gives 1), where Unity gives a joystick or mouse axis its
		/// unsmoothed value.
		/// </summary>
		public static float GetAxisRaw(string axisName) {
			float v = GetAxis(axisName);
			return v > 0f ? 1f : v < 0f ? -1f : 0f;
		}

		/// <summary>
		/// An unknown button gives false here; Unity throws for a button not set up.
		/// </summary>
		public static bool GetButton(string buttonName) {
			return buttons.Contains(buttonName);
		}

		public static bool GetMouseButton(int button) {
			return mouseButtons[button];
		}

		// Released in this frame: held at the end of the last one and no longer.
		public static bool GetMouseButtonUp(int button) {
			return lastMouseButtons[button] && !mouseButtons[button];
		}

		public static bool anyKey {
			get { return held.Count > 0 || buttons.Count > 0 || touchList.Count > 0 || mouseButtons[0]; }
		}

		public static bool anyKeyDown {
			get { return pressed.Count > 0; }
		}

		public static int touchCount {
			get { return touchList.Count; }
		}

		public static Touch[] touches {
			get { return touchList.ToArray(); }
		}

		public static Touch GetTouch(int index) {
			return touchList[index];
		}

		public static string[] GetJoystickNames() {
			return joystickNames;
		}
	}

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
		public int tapCount;
		public TouchPhase phase;
	}

	public enum TouchPhase {
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public enum KeyCode {
		None = 0,
		Backspace = 8,
		Return = 13,
		Escape = 27,
		Space = 32,
		Joystick1Button17 = 367,
		Joystick2Button17 = 387
	}
}
