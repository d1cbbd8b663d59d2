/*
 * Editor helper that places the four wheel transforms from three numbers per axle: forward offset,
 * height and sideways depth. The left wheel mirrors the right by negating depth. Gizmos mark each
 * wheel centre with a small sphere and a translucent sphere of radius 0.46.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WheelSetup : MonoBehaviour {

		public Transform frontRight;
		public Transform frontLeft;
		public Transform rearRight;
		public Transform rearLeft;

		public float frontForwards;
		public float frontLift;
		public float frontDepth;

		public float RearForwards;
		public float RearLift;
		public float RearDepth;
		/// <summary>
		/// Used only for the gizmo spheres.
		/// </summary>
		float radius = 0.46f;

	// Use this for initialization
	void Start () {
		// Disables itself on start in play mode, so wheel positions are not rewritten there.
		if (Application.isPlaying)
			enabled = false;
	}
	
	// Update is called once per frame
	void Update () {

		
		frontRight.localPosition = new Vector3(frontDepth,frontLift,frontForwards);
		// Example: frontDepth 0.8 places the front-right wheel at x 0.8 and the front-left at x
		// -0.8, at the same height and forward offset.
		frontLeft.localPosition = new Vector3(-frontDepth,frontLift,frontForwards);

		// Rear wheels use the same mirroring with their own three values.
		rearRight.localPosition = new Vector3(RearDepth,RearLift,RearForwards);
		rearLeft.localPosition = new Vector3(-RearDepth,RearLift,RearForwards);

	}
		void OnDrawGizmos ()
		{
	Gizmos.DrawSphere (frontRight.position,0.1f);
	Gizmos.DrawSphere (frontLeft.position,0.1f);
	Gizmos.DrawSphere (rearRight.position,0.1f);
	Gizmos.DrawSphere (rearLeft.position,0.1f);
	// The colour is set after the first four spheres are drawn, so it affects only the large ones.
	Gizmos.color = new Color (1, 1, 1,0.5f);
	Gizmos.DrawSphere (frontRight.position, radius);
	Gizmos.DrawSphere (frontLeft.position, radius);
	Gizmos.DrawSphere (rearRight.position, radius);
	Gizmos.DrawSphere (rearLeft.position, radius);
		}
}
