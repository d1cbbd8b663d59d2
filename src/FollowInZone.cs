/*
 * Each frame, after other updates, eases this object toward a goal point: the mean position of
 * several transforms, or else a single transform's position. When a zone is set, the goal is first
 * passed through its keepInZoneVect3. Awake caches the transform, and Start switches to the
 * multi-target branch when the array has entries. The velocity field persists across frames to
 * keep the motion smooth.
 */
using UnityEngine;

public class FollowInZone : MonoBehaviour
{
	public Transform				targetTransform;
    public Transform[]              targetTranforms;
	public bool						multiMode = false;
	/// <summary>
	/// Holds per-axis speed between frames; SmoothDamp reads and rewrites it through ref, so
	/// damping continues smoothly.
	/// </summary>
	private Vector3 					velocity;
	private Vector3 					temp;
	private Transform				thisTransform;
    public Zone                     zone;
    public float smoothTime = 0.5f;

	void Awake()
	{
		thisTransform = transform;
	}

    void Start()
    {
        if (targetTranforms.Length > 0)
        {
            // A non-empty array takes precedence, so targetTransform is then ignored.
            multiMode = true;
        }

    }

	void LateUpdate()
	{
        Vector3 position = Vector3.zero;

        if (multiMode)
        {
            for (int i = 0; i < targetTranforms.Length; i++)
            {
                if (targetTranforms[i] != null)
                    position += targetTranforms[i].position;
            }
            // Example: targets at x=0 and x=4 give a goal of x=2.
            position /= targetTranforms.Length;
            // The zone acts on the averaged point, not on each target.
            if (zone)
                position = zone.keepInZoneVect3(position);

            // smoothTime is roughly how long SmoothDamp takes to reach the goal.
            temp.x = Mathf.SmoothDamp(thisTransform.position.x, position.x, ref velocity.x, smoothTime);
            temp.y = Mathf.SmoothDamp(thisTransform.position.y, position.y, ref velocity.y, smoothTime);
            temp.z = Mathf.SmoothDamp(thisTransform.position.z, position.z, ref velocity.z, smoothTime);

            thisTransform.position = temp;
        }
        else
        {
            // With no target, the object stays where it is.
            if (targetTransform != null)
            {
                if (zone)
                    position = zone.keepInZoneVect3(targetTransform.position);
                else
                    position = targetTransform.position;
                temp.x = Mathf.SmoothDamp(thisTransform.position.x, position.x, ref velocity.x, smoothTime);
                temp.y = Mathf.SmoothDamp(thisTransform.position.y, position.y, ref velocity.y, smoothTime);
                temp.z = Mathf.SmoothDamp(thisTransform.position.z, position.z, ref velocity.z, smoothTime);

                thisTransform.position = temp;
            }
        }
    }
}
