/*
 * Shifts its object 0.02 units along local z at Start, again after six seconds, and on any frame
 * that nudgeNow is set.
 */
using UnityEngine;
using System.Collections;

public class NudgeMe : MonoBehaviour {

	public bool nudgeNow;
	// Use this for initialization
	void Start () {
		Nudge();

		StartCoroutine(NudgeIn());

	
	}

	IEnumerator NudgeIn()
	{
		yield return new WaitForSeconds(6);
		Nudge();
	}
	
	void Nudge () {
		print("Nudge");
		transform.localPosition = transform.localPosition + Vector3.forward*0.02f;
	}
	void Update () {
	
		if (nudgeNow)
		{
			nudgeNow = false;
			Nudge();
		}
	}
}
