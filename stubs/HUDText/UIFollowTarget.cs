// Stands in for the HUD Text add-on's UIFollowTarget (cameras public, as in this game's copy): it keeps the
// target and the two cameras whose views would place this UI object over the target.
using UnityEngine;

public class UIFollowTarget : MonoBehaviour {
	public Transform target;
	public Camera mGameCamera;
	public Camera mUICamera;
}
