/*
 * Calls HOTween.Init in Awake, which runs before the Start methods of objects loaded with it.
 */
using UnityEngine;
using Holoville.HOTween;

public class HOTweenStarter : MonoBehaviour {

	void Awake () {
		HOTween.Init();
	}
	
	void Update () {
	
	}
}
