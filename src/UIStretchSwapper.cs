using UnityEngine;

public class UIStretchSwapper : MonoBehaviour {
	
	/// <summary>
	/// Name of the cameara we would like new UIStretch to refer too
	/// </summary>
	public string NewCameraName;
	
	 void Start () {
		// Looks the camera object up by name once, at Start.
		GameObject TestNameCameraObject = GameObject.Find(NewCameraName);
		gameObject.GetComponent<UIStretch>().uiCamera = TestNameCameraObject.camera;
	}
}
