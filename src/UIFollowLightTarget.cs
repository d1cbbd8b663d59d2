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
		Vector3 pos = mGameCamera.WorldToScreenPoint(target.position);
		bool visible = pos.z > 0f && pos.x >= 0f && pos.x <= Screen.width && pos.y >= 0f && pos.y <= Screen.height;
		if (thisLight) {
			thisLight.enabled = visible || shouldNotDistCheck;
		}
		// The orthographic UI camera's ray through that pixel starts at the UI point.
		pos = mUICamera.ScreenPointToRay(pos).origin;
		pos.z = transform.position.z;
		transform.position = pos;
	}
}
