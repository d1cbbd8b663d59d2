/*
 * Tethers this object to a target. Whenever it drifts farther than maxDist, it is pulled straight
 * back along the line to the target, so that it sits exactly at maxDist.
 */
using UnityEngine;

public class Not2Far : MonoBehaviour
{
		private Transform thisTransform;

		public Transform target;

		public float maxDist;

		public float dist;

		// Use this for initialization
		void Start()
		{
			if (target == null) {
				// With no target assigned in the inspector, the object named "_Car_Team2" is used.
				target = GameObject.Find ("_Car_Team2").transform;
			}

			thisTransform = transform;
		}
		
		void FixedUpdate()
		{
			if (target == null) {
				return;
			}


			float dist = Vector3.Distance (thisTransform.position, target.position);

			if (dist > maxDist) {
					
			
			Vector3 dir = target.position-thisTransform.position;
			dir = dir.normalized;
			// Moves by only the excess distance. For example, dist 12 with maxDist 10 moves it 2
			// units toward the target.
			dir = dir * (dist-maxDist);
			thisTransform.position = thisTransform.position + dir;
				}
		}
}
