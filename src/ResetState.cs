/*
 * Records the object's local position and rotation in Start. resetState zeroes the Rigidbody's
 * linear and angular velocity and restores that pose.
 */
using UnityEngine;

public class ResetState : MonoBehaviour {

    Vector3 pos;
    Quaternion rot;

	// Use this for initialization
	void Start () {
        pos = transform.localPosition;
        rot = transform.localRotation;
	}
	
    public void resetState () 
    {
        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = Vector3.zero;
        transform.localPosition = pos;
        transform.localRotation = rot;
    }
}
