using UnityEngine;

public class DisableCamera : MonoBehaviour {

	private int count;

	void Start () {
	
		camera.enabled =false;

	}
	
	// Update is called once per frame
	void Update () {

		// Update calls are counted from 0, so the camera object is destroyed on the third Update.
		if(count==2){
			Destroy(camera.gameObject);
		}
		count++;
	}
}
