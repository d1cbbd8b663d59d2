/*
 * Each LateUpdate sets this object's rotation to a pure yaw toward target, with the yaw angle
 * scaled by Multi.
 */
using UnityEngine;

public class lookAt : MonoBehaviour {
	
	public bool X;
	public bool Y;
	public bool Z;
	public Transform target;
	public Transform thisTransform;
	public float Multi = 1.0f;
	
	// Use this for initialization
	void Start () {
		thisTransform = transform;
	}
	
	void LateUpdate () {
		Quaternion temp = Quaternion.LookRotation(this.target.position - this.thisTransform.position, Vector3.forward); 
				
		Vector3 eulerTemp = temp.eulerAngles; 
		eulerTemp.x = 0;
		// Euler angles range from 0 to 360, so a Multi other than 1 scales that value.
		eulerTemp.y = temp.eulerAngles.y * Multi;
		eulerTemp.z = 0; 
				
		thisTransform.rotation = Quaternion.Euler(eulerTemp); 
		
	}
}
