/*
 * Moves a gauge along local z to show car speed, smoothed each physics step, negating velocity
 * when gear is 0.
 */
using UnityEngine;

public class CarSpeedo : MonoBehaviour {

	public Transform gage;
	public CarDynamics _CarDynamics;
	public Drivetrain _Drivetrain;
	 public Rigidbody _Rigidbody;

	private float speed;
	private float speedVelo;
	private float damper = 0.5f;

	// Use this for initialization
	void Start () {
		_Rigidbody = GetComponent<Rigidbody>();
		_CarDynamics = GetComponent<CarDynamics>();
		_Drivetrain = GetComponent<Drivetrain>();
	}
	void FixedUpdate() {
		
		float targetSpeed;
		
		if(_Drivetrain.gear == 0) targetSpeed = -_CarDynamics.velo;
		else targetSpeed = _CarDynamics.velo;
		
		
		// SmoothDamp over 0.5 s stores speedVelo between steps.
		speed = Mathf.SmoothDamp(speed, targetSpeed, ref speedVelo, damper);
		
		// At smoothed speed 10 the gauge sits at z 12.
		gage.localPosition = Vector3.forward * 2 + Vector3.forward * speed;
	}
	
}
