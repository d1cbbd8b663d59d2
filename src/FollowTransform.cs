/*
 * In LateUpdate, this eases the object toward targetTransform's position plus an offset using
 * Mathf.SmoothDamp, on each enabled axis only. It can also copy the target's rotation. If no
 * target is assigned, Start looks one up by targetName and takes its Rigidbody. withVer adds that
 * body's velocity so the object leads a moving target.
 */
using UnityEngine;


public class FollowTransform : MonoBehaviour {
	public Transform targetTransform;
	public Vector3 target;
	
	public bool X = true;
	public bool Y = true;
	public bool Z = true;
	
	public float smoothTime = 0.3F;
	private Transform thisTransform;
	
	public bool withOffset;
	private Vector3 offset;
	private float rotationY;
	public bool withRotation;
	
	public bool withVer;
	
	public Rigidbody body;
	private Vector3 velocity;
	
	public string targetName;
	
	void Start() {
		thisTransform = transform;
		if (withOffset) {
			// The offset is this object's own starting world position, not its distance from the
			// target. When withOffset is false, the offset stays zero.
			offset = transform.position;
		}
		
		if (!targetTransform) {
			if (GameObject.Find(targetName)) {
				targetTransform = GameObject.Find(targetName).transform;
				if (targetTransform.rigidbody) {
					body = targetTransform.rigidbody;
				}
			}
		}
		
		if (!targetTransform) {
			DDebugger.LogWarning("Missing Something " + gameObject.name);	
		}
	}
	
	void LateUpdate() {
		
		if(!targetTransform)
			return;
		
			
		if (withVer) {
			if (X) {
				// This branch reads body.velocity, so withVer needs body to be set, either by hand
				// or by the name lookup.
				target.x = targetTransform.position.x + offset.x + body.velocity.x;
			}
			if (Y) {
				target.y = targetTransform.position.y + offset.y + body.velocity.y;
			}
			if (Z) {
				target.z = targetTransform.position.z + offset.z + body.velocity.z;
			}
		}
		else {
			if (X) {
				target.x = targetTransform.position.x + offset.x;
			}
			if (Y) {
				target.y = targetTransform.position.y + offset.y;
			}
			if (Z) {
				target.z = targetTransform.position.z + offset.z;
			}
		}
		
		// Axes that are switched off keep the object's current coordinate, and their velocity
		// component is left unchanged.
		Vector3 temp = thisTransform.position;
			
			if (X) {
				temp.x = Mathf.SmoothDamp (thisTransform.position.x, target.x, ref velocity.x, smoothTime);
			}
			if (Y) {
				temp.y = Mathf.SmoothDamp (thisTransform.position.y, target.y, ref velocity.y, smoothTime);
			}
			if (Z) {
				temp.z = Mathf.SmoothDamp (thisTransform.position.z, target.z, ref velocity.z, smoothTime);
			}
		
		thisTransform.position = temp;
		
		if (withRotation) {
			thisTransform.rotation = targetTransform.rotation;
		}
	}
}
