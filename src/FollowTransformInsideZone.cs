/*
 * Places this object at the target's position, as returned by the zone's keepInZoneVect3. When
 * withVel is set, the point is first led by 0.75 seconds of the ball's horizontal velocity.
 */
using UnityEngine;

public class FollowTransformInsideZone : MonoBehaviour
{
	public Zone inSideZone;
	public Transform targetTransform;
	public Rigidbody ball;
	public bool withVel = false;

	//private fields
	private Transform thisTransform;

	void Start ()
	{
		thisTransform = transform;
	}
	
	void Update ()
	{
		if (withVel && ball == null) {
				return;
		}

		if (!withVel) {
			thisTransform.position = inSideZone.keepInZoneVect3 (targetTransform.position);
		} else {
			// Vertical speed is zeroed, so only ground-plane motion shifts the point. For example,
			// a ball moving 10 units/s along x moves the point 7.5 units ahead.
			ver = ball.velocity;
			ver.y = 0;
			thisTransform.position = inSideZone.keepInZoneVect3 (targetTransform.position + ver * 0.75f);
		}
	}
	Vector3 ver;
}
