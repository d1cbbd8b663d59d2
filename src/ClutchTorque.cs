/*
 * While the clutch is fully pressed, twists the car's rigidbody in proportion to its mass and the
 * throttle.
 */
using System;
using UnityEngine;

public class ClutchTorque : MonoBehaviour
{
	private Rigidbody thisRigidbody;
	private CarInput _carInput;
	
	private void Start()
	{
		_carInput = (gameObject.GetComponent(typeof(CarInput)) as CarInput);
		thisRigidbody = rigidbody;
	}
	
	private void FixedUpdate()
	{
		if (_carInput.CarClutch == 1f) {
			// The integer Random.Range(-1, 1) excludes its upper bound, so the z torque is either
			// -mass×throttle or 0, picked at random on each physics step.
			thisRigidbody.AddRelativeTorque(0.9f * thisRigidbody.mass * _carInput.CarThrottle, 0f, (float)UnityEngine.Random.Range(-1, 1) * thisRigidbody.mass * _carInput.CarThrottle);
		}
	}
}
