/*
 * Watches this object's rigidbody during play and, the first time its horizontal speed passes a
 * threshold, reports its transform once to the shared WaypointMgr instance.
 */
using UnityEngine;

public class ConeNode : MonoBehaviour {

	public WaypointMgr _WaypointMgr;
	public bool triggered;
	public bool Active = true;
	private Transform thisTrans;
	private Rigidbody thisRigidbody;

	private void Awake(){
		thisTrans = transform;
		thisRigidbody = rigidbody;
		GameObject thisSceneSettings = GameObject.FindGameObjectWithTag("SceneSettings");
		// Needs an object tagged SceneSettings in the scene, whose transform anchors light probe
		// sampling.
		renderer.lightProbeAnchor = thisSceneSettings.transform;
	}
	
	void Start () {
		_WaypointMgr = WaypointMgr.instance;
	}

	void OnDrawGizmos(){
		
		Gizmos.color = new Color(1.0f,1.0f,1.0f,0.5f);
		Gizmos.DrawSphere(transform.position, transform.localScale.x*0.5f);
		
	}

	void Update () {
		if(MatchMgr.instance._state == MatchMgr.GameStateID.inPlay){
			if(_WaypointMgr){
				if(triggered == false && Active == true){
					float radialDistanceFromStart = 0;
					// Sums absolute x and z velocity and ignores y, so velocity (0.6, 5, -0.5)
					// gives 1.1 and triggers.
					radialDistanceFromStart += Mathf.Abs(thisRigidbody.velocity.x);
					radialDistanceFromStart += Mathf.Abs(thisRigidbody.velocity.z);
					if(radialDistanceFromStart > 1f){
						triggered = true;
						Active = false;
						if(_WaypointMgr){
							_WaypointMgr.coneHit(thisTrans);
						}
					}
				}
			}
		}
	}
	
}
