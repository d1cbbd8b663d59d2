/*
 * In LateUpdate, after every Update of the frame, copies the target's world rotation into this
 * object's local rotation.
 */
using UnityEngine;

public class CopyRotationValue : MonoBehaviour 
{
    public Transform target;
    private Transform thisTrans;
	// Use this for initialization
	void Start () 
    {
        thisTrans = transform;
	}
	
	void LateUpdate()
    {
        thisTrans.localRotation = target.rotation;
    }
}
