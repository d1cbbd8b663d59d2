/*
 * Each physics step resets drag to 0, then sets 0.1 when in gear, faster than 1 and braking above
 * 0.2.
 */
using UnityEngine;

public class CarExtraBraking : MonoBehaviour {

	Drivetrain _Drivetrain;

	CarInput _CarInput;
	CarDynamics _CarDynamics;

	private Rigidbody body;

	void Awake(){
		_Drivetrain = gameObject.GetComponent<Drivetrain>();
		_CarInput = gameObject.GetComponent<CarInput>();
		_CarDynamics = gameObject.GetComponent<CarDynamics>();

		body = rigidbody;
	}

	void FixedUpdate(){

		float velocity;

		// Gear 0 counts as stopped, so no extra drag applies.
		if(_Drivetrain.gear == 0){
			velocity = 0;
		}else{
			velocity = _CarDynamics.velo;
		}

		body.drag = 0;

		if(velocity > 1 && _CarInput.CarBreaking > 0.2f){
			body.drag = 0.1f;
		}
	}
}
