/*
 * Component whose Awake hook has an empty body.
 */
using UnityEngine;

public class CameraPos : MonoBehaviour {
	
	void Awake () {
	}
}
