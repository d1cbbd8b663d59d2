/*
 * Writes a log line when inviteRequestWasReceived is called; its other methods have empty bodies.
 */
using UnityEngine;

public class InviteChecker : MonoBehaviour {

	void Start () {
	}
	
	void OnDisable () {
	}
	
	public void inviteRequestWasReceived()
	{
		Debug.Log("inviteRequestWasReceived");
	}
	
	void matchmakerFoundMatch( int count ) 
	{
	}
}
