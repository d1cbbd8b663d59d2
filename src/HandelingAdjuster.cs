/*
 * Each frame, eases the rear axle's sideways grip toward a target set by speed and yaw rate, then
 * calls SetWheelsParams.
 */
using UnityEngine;

public class HandelingAdjuster : MonoBehaviour {

	public CarDynamics _CarDynamics;
	public Axles _Axles;
	private Rigidbody thisRigidbody;
	private float GripVelocity;
	public float smoothTime =1.3f;
	private float targetGrip;

	// Use this for initialization
	
	void Start () {
		thisRigidbody = rigidbody;
		// Start overwrites any Inspector-assigned references with components on this GameObject.
		_CarDynamics = gameObject.GetComponent<CarDynamics>();
		_Axles = gameObject.GetComponent<Axles>();

	}
	
	// Update is called once per frame
	void Update () {

		if (_CarDynamics.velo > 15)
		{
			targetGrip = 1f;


		}else{
		
			targetGrip = 0.6f; 

		}
		float absAV = thisRigidbody.angularVelocity.y;
		if (absAV < 0){

			absAV *= -1;

		}
		// Yaw above 1.5 rad/s overrides the speed target, e.g. -2 becomes 2 and sets 1.2.
		if  ( absAV > 1.5)
		{
			print(thisRigidbody.angularVelocity.y);

			targetGrip = 1.2f;
		}
		float currentGrip;
		// GripVelocity must persist between frames for SmoothDamp's easing.
		currentGrip = Mathf.SmoothDamp(_Axles.rearAxle.sidewaysGripFactor, targetGrip, ref GripVelocity, smoothTime);
		_Axles.rearAxle.sidewaysGripFactor = currentGrip;
		_CarDynamics.SetWheelsParams(); 



		
	}
}
