/*
 * Pushes any rigidbody staying inside this trigger horizontally away from the trigger's position.
 */
using Holoville.HOTween.Core;
using UnityEngine;

public class BallPushOut : MonoBehaviour {

    public Transform thisTrans;

	// Use this for initialization
	void Start () {
        thisTrans = transform;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerStay(Collider other)
	{
        if (!other.gameObject)
            return;

        // The direction runs from this object to the other object; dropping y keeps the push flat
        // on the ground plane.
        Vector3 outVec = other.gameObject.transform.position - thisTrans.position;
        outVec.y = 0;

        if (!other.attachedRigidbody)
            return;

        // The force grows with distance: an object 2 units away receives a push 200 units strong.
        other.attachedRigidbody.AddForce(outVec * 100);
	}
}
