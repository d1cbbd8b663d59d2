// Stand-in for the vehicle-physics asset's CarDynamics: it keeps the values the game tunes and drives the body
// through its Rigidbody each physics step, a flat model with no suspension or tyre slip:
// - input: the game feeds the car from its own CarInput component (CarThrottle, CarBreaking, CarSteering,
//   CarHandBreak, CarClutch, read by name);
// - engine: pedal x (1 - clutch) x maxPower x powerMultiplier kW, as a force of power over speed (the speed
//   counted as at least 10 m/s), along the heading, backwards in reverse;
// - brakes: a brake or handbrake pedal of 1 slows the car by 10 m/s per second, air drag by 0.0004 x speed^2;
// - steering: the body turns as a car of 2.5 m wheelbase with its front wheels at steering x maxSteeringAngle,
//   and the wheels hold it to its heading.
// velo is the signed speed along the heading, in m/s.
using System;
using System.Reflection;
using UnityEngine;

public class CarDynamics : MonoBehaviour {
	public enum Controller {
		axis
	}

	public Controller controller;
	public float velo;
	public float extraSideGrip;
	public float extraFrontGrip;
	public float extraFrontSideGrip;

	const float MinPowerSpeed = 10f;
	const float BrakeDeceleration = 10f;
	const float AirDrag = 0.0004f;
	const float WheelBase = 2.5f;

	void FixedUpdate() {
		Rigidbody body = rigidbody;
		Drivetrain drivetrain = GetComponent<Drivetrain>();
		Axles axles = GetComponent<Axles>();
		if (body == null || drivetrain == null || axles == null) {
			return;
		}
		float dt = Time.fixedDeltaTime;
		float throttle = GameInput(this, "CarThrottle");
		float brake = GameInput(this, "CarBreaking");
		float speed = Vector3.Dot(body.velocity, transform.forward);
		drivetrain.SelectGear(throttle, brake, speed);
		bool reverse = drivetrain.gear == 0;
		float pedal = (reverse ? brake : throttle) * (1f - Mathf.Clamp01(GameInput(this, "CarClutch")));
		if (drivetrain.gear == 1) {
			pedal = 0f;
		}
		float force = pedal * drivetrain.maxPower * drivetrain.powerMultiplier * 1000f / Mathf.Max(Mathf.Abs(speed), MinPowerSpeed);
		speed += (reverse ? -force : force) / body.mass * dt;
		float slowing = (Mathf.Max(reverse ? throttle : brake, GameInput(this, "CarHandBreak")) * BrakeDeceleration + AirDrag * speed * speed) * dt;
		speed = speed > 0f ? Mathf.Max(0f, speed - slowing) : Mathf.Min(0f, speed + slowing);
		float wheelAngle = GameInput(this, "CarSteering") * axles.frontAxle.maxSteeringAngle * Mathf.Deg2Rad;
		transform.Rotate(0f, speed * (float)Math.Tan(wheelAngle) / WheelBase * Mathf.Rad2Deg * dt, 0f);
		body.velocity = transform.forward * speed + Vector3.up * body.velocity.y;
		velo = speed;
		drivetrain.velo = speed;
	}

	// One of the game's CarInput values on the car (0 without a CarInput).
	internal static float GameInput(Component car, string field) {
		Component input = car.GetComponent("CarInput");
		if (input == null) {
			return 0f;
		}
		FieldInfo f = input.GetType().GetField(field);
		return f != null ? (float)f.GetValue(input) : 0f;
	}

	// The wheels take their grip and brake values from the axles at every step, so there is nothing to hand on.
	public void SetWheelsParams() {
	}

	// No wheel spins in this model.
	public void stopWheels() {
	}
}
