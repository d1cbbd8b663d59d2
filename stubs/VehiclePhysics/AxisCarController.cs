// Stand-in for the vehicle-physics asset's AxisCarController: the driving aids the game switches on, and the
// steering the car is given (the game's CarInput.CarSteering, as CarDynamics reads it).
using UnityEngine;

public class AxisCarController : MonoBehaviour {
	public bool TCS;
	public float TCSAllowedSlip;
	public float TCSMinVelocity;
	public bool ESP;
	public bool ABS;

	public float steering {
		get { return CarDynamics.GameInput(this, "CarSteering"); }
	}
}
