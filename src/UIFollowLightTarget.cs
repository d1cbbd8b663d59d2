using UnityEngine;

/// <summary>
/// Keeps a lens-dirt light over its target on screen, like UIFollowTarget does for HUD text. The
/// light is off while the target is behind the game camera or off screen, unless
/// shouldNotDistCheck is set.
/// </summary>
public class UIFollowLightTarget : MonoBehaviour {

	public Transform target;
	public Camera mGameCamera;
	public Camera mUICamera;
	public Light thisLight;
	public bool shouldNotDistCheck;

	void LateUpdate() {
		if (target == null || mGameCamera == null || mUICamera == null) {
			return;
		}
		Vector3 pos = mGameCamera.WorldToViewportPoint(target.position);
		bool visible = pos.z > 0f && pos.x >= 0f && pos.x <= 1f && pos.y >= 0f && pos.y <= 1f;
		if (thisLight) {
			thisLight.enabled = visible || shouldNotDistCheck;
		}
		pos = mUICamera.ViewportToWorldPoint(pos);
		pos.z = transform.position.z;
		transform.position = pos;
	}
}
