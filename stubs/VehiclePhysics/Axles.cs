// Stand-in for the vehicle-physics asset's Axles, Axle and Wheel: the axle values the game tunes (CarDynamics
// steers with the front axle's maxSteeringAngle), and the wheels, which stay on the ground in this flat model.
using System;
using UnityEngine;

public class Axles : MonoBehaviour {
	public Axle frontAxle = new Axle();
	public Axle rearAxle = new Axle();

	// Each car keeps its own axles: the engine's copy of an object shares plain data of this library.
	void Awake() {
		frontAxle = frontAxle.Copy();
		rearAxle = rearAxle.Copy();
	}

	public bool OnGround {
		get {
			foreach (Wheel wheel in GetComponentsInChildren<Wheel>()) {
				if (wheel.onGroundDown) {
					return true;
				}
			}
			return false;
		}
	}
}

[Serializable]
public class Axle {
	public float maxSteeringAngle = 45f;
	public float forwardGripFactor = 1f;
	public float sidewaysGripFactor = 1f;
	public float brakeFrictionTorque;
	public float suspensionTravel;
	public float suspensionRate;
	public float antiRollBarRate;

	internal Axle Copy() {
		return (Axle)MemberwiseClone();
	}
}

public class Wheel : MonoBehaviour {
	public float radius = 0.3f;
	public bool onGroundDown = true;
	public float slipVelo;

	public Vector3 pos {
		get { return transform.position; }
	}
}
