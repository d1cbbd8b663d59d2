/*
 * Keeps a UIPanel's clip size in step with another transform's scale, which is useful when that
 * transform is being animated.
 */
using UnityEngine;

public class ClipFromScale : MonoBehaviour
{
	public Transform CopyScaleTarget;
	private Vector4 clip;
	public UIPanel panel;
	public string FindOnLoad;
	public bool Y;
	
	private void Awake()
	{
		if (CopyScaleTarget == null) {
			// When no target is assigned, it is looked up by the object name in FindOnLoad, which
			// must then exist in the scene.
			CopyScaleTarget = GameObject.Find(FindOnLoad).transform;
		}
		panel = base.gameObject.GetComponent<UIPanel>();
	}
	
	private void Update()
	{
		clip = panel.clipRange;
		// The clip range's z component takes the target's x scale, and w takes its y scale when Y
		// is set; the clip centre is left untouched.
		clip.z = CopyScaleTarget.localScale.x;
		if (Y) {
			clip.w = CopyScaleTarget.localScale.y;
		}
		panel.clipRange = clip;
	}
}
