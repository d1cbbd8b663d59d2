/*
 * Done turns true at the end of the frame in which Start runs, for other code to poll.
 */
using UnityEngine;
using System.Collections;

public class DoneLoading : MonoBehaviour {

	public bool Done;

	// Use this for initialization
	void Start () {
	
		StartCoroutine(isDone());

	}
	
	IEnumerator isDone(){
		
		yield return new WaitForEndOfFrame();
		Done = true;

	}
}
