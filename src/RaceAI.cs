using UnityEngine;

public class RaceAI : MonoBehaviour {
	public NavMeshAgent _NavMeshAgent;
	public int waypointCurrent;
	
	public RaceMgr _RaceMgr;
	// Use this for initialization
	void Start () {
		// The manager must be found first, because the destination is read from its waypoint list.
		_RaceMgr = GameObject.Find ("_RaceMgr").GetComponent<RaceMgr>();
		_NavMeshAgent = gameObject.GetComponent<NavMeshAgent>();
		_NavMeshAgent.destination = _RaceMgr.nextWaypointPos(waypointCurrent);
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider other){
	}	
}
