using UnityEngine;

public class RacePoint : MonoBehaviour {
	/// <summary>
	/// RaceMgr overwrites this in Awake with the waypoint's position in name order.
	/// </summary>
	public int waypointNumber;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
