// Stand-in for the virtual-controls package's analog joystick: it keeps the settings the game makes and the
// drag that the player's touch makes (delta, each axis from -1 to 1); the host or a test sets the drag.
using UnityEngine;

public class VCAnalogJoystickBase : MonoBehaviour {
	public bool positionAtTouchLocation;
	public bool measureDeltaRelativeToCenter;
	public Vector3 _movingPartOrigin;
	// How far the moving part is dragged from its origin; zero while nothing drags it.
	public Vector2 delta;
	// The angle the joystick rests at when it is not dragged.
	float restAngle;

	public float AxisX {
		get { return delta.x; }
	}

	// The direction of the drag, in degrees counter-clockwise from the right.
	public float AngleDegrees {
		get { return delta == Vector2.zero ? restAngle : (float)System.Math.Atan2(delta.y, delta.x) * Mathf.Rad2Deg; }
	}

	// Lets go of the joystick, which then rests at the given angle.
	public void StopDraggingSafe(float angle) {
		delta = Vector2.zero;
		restAngle = angle;
	}
}
