using UnityEngine;

/// <summary>
/// An area of the pitch: the box of this object's transform (position, yaw and scale), seen from
/// above, so height does not count.
/// </summary>
public class Zone : MonoBehaviour {

	public bool isInside(Transform other) {
		Vector3 d = other.position - transform.position;
		Vector3 half = transform.lossyScale * 0.5f;
		return Mathf.Abs(Vector3.Dot(d, transform.right)) <= Mathf.Abs(half.x) && Mathf.Abs(Vector3.Dot(d, transform.forward)) <= Mathf.Abs(half.z);
	}

	/// <summary>
	/// The nearest point inside the zone, at the same height.
	/// </summary>
	public Vector3 keepInZoneVect3(Vector3 point) {
		Vector3 d = point - transform.position;
		Vector3 half = transform.lossyScale * 0.5f;
		float x = Vector3.Dot(d, transform.right);
		float z = Vector3.Dot(d, transform.forward);
		float hx = Mathf.Abs(half.x);
		float hz = Mathf.Abs(half.z);
		return point + transform.right * (Mathf.Clamp(x, -hx, hx) - x) + transform.forward * (Mathf.Clamp(z, -hz, hz) - z);
	}
}
