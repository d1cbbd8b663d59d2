/*
 * Sets this object's local x to a target transform's local x scale, finding the target by name
 * when none is assigned.
 */
using UnityEngine;

public class StartXoffSet : MonoBehaviour {

	public Transform targetTrans;
	public string FindOnLoad;

	// Use this for initialization
	void Start () {
	         if (targetTrans == null){
		targetTrans =  GameObject.Find(FindOnLoad).transform;
		     }
		transform.localPosition = Vector3.right * targetTrans.localScale.x;

	}
}
