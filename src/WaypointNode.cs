/*
 * Marks one route point for WaypointMgr. It reports to the manager the first time an object on
 * layer 10 enters it while it is armed. It then disarms itself and turns its collider off.
 */
using UnityEngine;

public class WaypointNode : MonoBehaviour {

		public  WaypointMgr _WaypointMgr;
		public bool Active = false;
		public bool triggered = false;
		Rigidbody thisRigidBody;
		SphereCollider _collider;
		
		void Awake ()
		{
			_WaypointMgr = FindObjectOfType (typeof(WaypointMgr)) as WaypointMgr;
		}
		
		
		// Use this for initialization
		void Start ()
		{
			if (rigidbody) {
					// Removes any Rigidbody at start and moves the object to layer 2.
					Destroy (rigidbody);	
			}
		int l=2;
		gameObject.layer = l;
		_collider = gameObject.collider as SphereCollider;
		}



		void OnDrawGizmos ()
		{
	Gizmos.color = new Color (1, 1, 1,0.5f);
	// Editor preview sphere with a radius of half the x scale.
	Gizmos.DrawSphere (transform.position, transform.localScale.x*0.5f);
		}


		void OnTriggerEnter (Collider other)
		{
				// Fires at most once: triggered and the disabled collider both block repeats.
				if (!triggered &&  Active && other.gameObject.layer == 10) {
						triggered = true;
						Active = false;
						_WaypointMgr.WaypointTriggered ();
						_collider.enabled = false;
				}
		}
}
