/*
 * Re-enables this object's camera in every LateUpdate where something has disabled it.
 */
using UnityEngine;

public class DontDisableCamera : MonoBehaviour {

	private Camera cam;

	void Awake () 
	{
		cam = camera;
	}

	void LateUpdate()
	{
		if(!cam.enabled)
		{
			cam.enabled = true;
		}
	}
}
