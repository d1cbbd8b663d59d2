using UnityEngine;

/// <summary>
/// Turns this object every frame to face a point half a unit above the target; target must be set
/// or Update throws.
/// </summary>
public class NewLookAt : MonoBehaviour {

	Transform thisTransform;

	public Transform target;

	// Use this for initialization
	void Start () {

		thisTransform = transform;

	
	}
	
	// Update is called once per frame
	void Update () {
	
		thisTransform.LookAt(target.position+ Vector3.up * 0.5f);

	}
}
