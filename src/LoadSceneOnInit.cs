/*
 * Loads "FirstScene" as soon as Start runs; waitAndLoad does the same after half a second.
 */
using UnityEngine;
using System.Collections;

public class LoadSceneOnInit : MonoBehaviour {

	// Use this for initialization
	void Start () {
		print("WAIT");
		Application.LoadLevel("FirstScene");
	}
	
	IEnumerator waitAndLoad(){
		yield return new WaitForSeconds(0.5f);
		print("LOADI IT");
		Application.LoadLevel("FirstScene");
	}
}
