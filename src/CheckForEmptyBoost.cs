/*
 * Passes a tutorial step once the boost gauge has been reported empty for enough frames. Each such
 * frame adds a fixed 3.5, regardless of frame time.
 */
using System.Collections;
using UnityEngine;

public class CheckForEmptyBoost : MonoBehaviour
{
	public CarInput _CarInput;
	public TutorialSet tutSet;
	private float delta;
	private float target = 1.1f;
	
	private void Start()
	{
	}
	
	private void Update()
	{
		if (_CarInput == null) {
			CarInput carInput = FindObjectOfType(typeof(CarInput)) as CarInput;
			if (carInput) {
				_CarInput = carInput;
			} else {
				return;
			}
		}
		if (!tutSet._active) {
			return;
		}
		if (BoostGauge.instance.boostEmpty) {
			delta += 3.5f;
		}
		// The coroutine only finishes once the displayed progress reaches 1, which needs delta
		// above 100: about 29 empty-boost frames, since 3.5 × 29 = 101.5.
		if (delta > target) {
			StartCoroutine(waitForPass());
		}
		if (delta > 0.1f) {
			// The shown progress eases toward delta/100 instead of jumping to it.
			tutSet.progress = Mathf.Lerp(tutSet.progress, delta * 0.01f, Time.deltaTime * 5f);
		}
	}
	
	private IEnumerator waitForPass()
	{
		while (tutSet.progress < 1f) {
			yield return null;
		}
		tutSet.Pass();
		yield break;
	}
}
