using UnityEngine;

/// <summary>
/// A ball's velocities, kept while a challenge is paused.
/// </summary>
public class ballSpeedStorage : MonoBehaviour {
	public GameObject Ball;
	public Vector3 Velo;
	public Vector3 VeloAngle;
}
