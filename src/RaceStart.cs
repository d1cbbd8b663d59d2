using UnityEngine;

public class RaceStart : MonoBehaviour {
	public RaceMgr _RaceMgr;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Any collider leaving the line starts the clock, and entering it ends the lap.
	/// </summary>
	void OnTriggerExit(Collider other){
		_RaceMgr.StartRace();
	}
	void OnTriggerEnter(Collider other){
		_RaceMgr.EndRace();
	}
}
