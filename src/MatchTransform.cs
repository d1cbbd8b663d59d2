using UnityEngine;

public class MatchTransform : MonoBehaviour {
	public Transform targetTransform;
	
	Transform thisTrans;
	
	// Use this for initialization
	void Start () {
		thisTrans = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Follows position only; rotation and scale are not copied.
		thisTrans.position=targetTransform.position;
	}
}
