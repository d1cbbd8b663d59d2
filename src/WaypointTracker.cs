/*
 * Editor helper that runs in edit mode as well. Every Update it re-collects the objects tagged
 * "waypoint" in name order, the same order WaypointMgr uses. Its gizmos draw a line between each
 * consecutive pair.
 */
using UnityEngine;
using System.Linq;

[ExecuteInEditMode]
public class WaypointTracker : MonoBehaviour {

		public  GameObject[] waypoints;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		waypoints = (from go in GameObject.FindGameObjectsWithTag ("waypoint")
			orderby go.name
			select go).ToArray ();
	}

		void OnDrawGizmos ()
		{
				if (waypoints != null) {
			for (int i=0; i<waypoints.Length; i++) {
					if (i< waypoints.Length - 1) {
						// Uses local positions, so the lines match the world positions only for
						// unparented waypoints.
						Gizmos.DrawLine (waypoints[i].transform.localPosition, waypoints[i+1].transform.localPosition);
					}
			}
				}
		}
}
