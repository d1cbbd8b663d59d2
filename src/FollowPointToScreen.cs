/*
 * Every frame, this moves the object to the target's screen position as seen by the parent's
 * camera. x and y are divided by the screen size to give a 0 to 1 range, and z is fixed at 4. The
 * parent must have a Camera.
 */
using UnityEngine;

public class FollowPointToScreen : MonoBehaviour {
	
	public Transform target;
	
	Transform thisTrans;
	Camera cam;

	void Start () {
		thisTrans = transform;
		cam = thisTrans.parent.camera;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 screenPosition = cam.WorldToScreenPoint(target.position);
		screenPosition.z = 4;
		
		screenPosition.x = screenPosition.x / Screen.width;
		screenPosition.y = screenPosition.y / Screen.height;
		
		thisTrans.localPosition = screenPosition;
	}
}
