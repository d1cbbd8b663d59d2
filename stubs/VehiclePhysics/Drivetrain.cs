// Stand-in for the vehicle-physics asset's Drivetrain: the engine and gearbox values the game tunes and reads.
// CarDynamics drives with maxPower x powerMultiplier; the gearbox is automatic with gear 0 reverse, 1 neutral and 2
// forward: at a standstill the throttle selects forward and the brake alone selects reverse, where the brake
// drives backwards and the throttle brakes.
using UnityEngine;

public class Drivetrain : MonoBehaviour {
	public float maxPower = 100f;
	public float powerMultiplier = 1f;
	public float powerMultiplierTemp = 1f;
	public float shiftTime;
	public float engineInertia;
	public float finalDriveRatio;
	public float differentialLockCoefficient;
	public int gear = 1;
	public float rpm;
	public bool changingGear;
	public bool canStall;
	public float velo;

	internal void SelectGear(float throttle, float brake, float speed) {
		if (Mathf.Abs(speed) > 0.5f) {
			return;
		}
		if (throttle > 0.1f) {
			gear = 2;
		} else if (brake > 0.1f) {
			gear = 0;
		}
	}

	// The idle throttle and clutch torque belong to an engine model that this stand-in does not have.
	public void CalcIdleThrottle() {
	}

	public void CalcClutchTorque() {
	}
}
