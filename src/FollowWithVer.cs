/*
 * Every Update, this eases the object toward targetTransform's position plus 0.1 s of boatBody's
 * velocity, using per-axis SmoothDamp velocities. It can optionally turn the object to face
 * RotationTarget. boatBody must be set whenever targetTransform is.
 */
using UnityEngine;

public class FollowWithVer : MonoBehaviour {
	
	public Rigidbody boatBody;
	
	public Transform targetTransform;
	public float offsetAmount;
	
	float lastX;
	float lastY;
	float lastZ;
	
	float currentX;
	float currentY;
	float currentZ;
	
	float deltaX;
	float deltaY;
	float deltaZ;
	
	public float smoothTime = 0.5f;
	
	Transform thisTransform;
	
	Vector3 velocity;
	
	Vector3 temp = new Vector3();
	public bool rotation;
	public Transform RotationTarget;

	void Start () {
		thisTransform = transform;
	}
	
	void Update () {
		if (targetTransform != null) {
			Vector3 localSpace = transform.InverseTransformDirection(boatBody.velocity);
			float gearAmount = localSpace.z * 0.8f;
			
			if (boatBody.velocity.z > -5) {
				gearAmount = Mathf.Clamp (gearAmount, -15, 0);
			}
			else {
				gearAmount *= 1.5f;
				gearAmount = Mathf.Clamp (gearAmount, -20, 0);
			}
			
			if (gearAmount > 0) {
				gearAmount *= -1;
			}
			// The position leads the target by a tenth of the velocity. For example, a velocity of
			// (0, 0, 20) puts the aim point 2 units ahead of the target along z.
			Vector3 finalTargetPos = targetTransform.position + boatBody.velocity * 0.1f ;
			temp.x = Mathf.SmoothDamp (thisTransform.position.x, finalTargetPos.x, ref velocity.x, smoothTime);
			temp.y = Mathf.SmoothDamp (thisTransform.position.y, finalTargetPos.y, ref velocity.y, smoothTime);
			temp.z = Mathf.SmoothDamp (thisTransform.position.z, finalTargetPos.z, ref velocity.z, smoothTime);
			
			thisTransform.position = temp;
			
			if (rotation) {
				// The rotation target is read only when rotation is true, so RotationTarget is
				// needed only in that case.
				thisTransform.LookAt(RotationTarget);
			}
		}
		
	}
}
