using UnityEngine;

public class parentTransform : MonoBehaviour {

	Transform thisTransform;
	
	public Transform ParentTransform;
	
	// Use this for initialization
	void Start () {
		thisTransform = transform;
		// Overwrites any inspector value with the actual parent at start.
		ParentTransform = thisTransform.parent;
		
	}
	
	// Update is called once per frame
	void Update () {
		// Copies the parent's world pose each frame, so local offsets set in the editor are
		// overwritten.
		thisTransform.position = ParentTransform.position;
		thisTransform.rotation = ParentTransform.rotation;
	}
}
