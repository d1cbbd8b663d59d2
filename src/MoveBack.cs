/*
 * Teleports any car that collides with this object back to rest, upright five units above the
 * world origin, then resets its wheel parameters and drivetrain rpm.
 */
using UnityEngine;

public class MoveBack : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnCollisionEnter(Collision collision){
		collision.collider.attachedRigidbody.transform.position = Vector3.up * 5;
		collision.collider.attachedRigidbody.transform.rotation = Quaternion.Euler(Vector3.zero);
		// Both velocities are cleared so the car keeps none of its pre-collision motion after the
		// teleport.
		collision.collider.attachedRigidbody.angularVelocity = Vector3.zero;
		collision.collider.attachedRigidbody.velocity = Vector3.zero;
		
		collision.collider.attachedRigidbody.GetComponent<CarDynamics>().SetWheelsParams();
		collision.collider.attachedRigidbody.GetComponent<Drivetrain>().rpm = 1200;
	}
}
