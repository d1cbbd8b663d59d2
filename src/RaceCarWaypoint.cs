/*
 * Spawns a copy of the RaceAI object whose NavMeshAgent pathfinds toward the current waypoint; the
 * car's input steers toward that copy. Each correct waypoint trigger advances the agent's
 * destination.
 */
using UnityEngine;

public class RaceCarWaypoint : MonoBehaviour {
	public GameObject RaceAI ;
	public NavMeshAgent _NavMeshAgent;
	public int waypointCurrent;
	
	public RaceMgr _RaceMgr;
	// Use this for initialization
	void Start () {
		_RaceMgr = GameObject.Find ("_RaceMgr").GetComponent<RaceMgr>();
		RaceAI = Instantiate(RaceAI) as GameObject;
		_NavMeshAgent = RaceAI.GetComponent<NavMeshAgent>();
		_NavMeshAgent.destination = _RaceMgr.nextWaypointPos(waypointCurrent);
		gameObject.GetComponent<CarInput>().AiTarget = RaceAI.transform;
		RaceAI.GetComponent<Not2Far>().target = transform;
	}
	
	void OnTriggerEnter(Collider other){
		// Only the waypoint being sought counts. With 4 waypoints, hitting point 3 makes the index
		// 4, which wraps to 0.
		if(other.GetComponent<RacePoint>().waypointNumber == waypointCurrent){
			waypointCurrent++;
			if(waypointCurrent >= _RaceMgr.waypoints.Length){
				waypointCurrent = 0;
			}
			_NavMeshAgent.destination = _RaceMgr.nextWaypointPos(waypointCurrent);
		}
	}	
}
