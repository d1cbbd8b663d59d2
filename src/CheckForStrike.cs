/*
 * Passes a tutorial step once targetBody has been moving faster than 1 unit per second for enough
 * frames.
 */
using System.Collections;
using UnityEngine;

public class CheckForStrike : MonoBehaviour
{
	public TutorialSet tutSet;
	public Rigidbody targetBody;
	private float delta;
	private float target = 100f;
	
	private void Start()
	{
	}
	
	private void Update()
	{
		if (!tutSet._active) {
			return;
		}
		if (targetBody.velocity.magnitude > 1f) {
			// Adds a fixed 3.5 per moving frame. Passing needs more than 100, about 29 frames, and
			// the eased display needs the same amount to reach 1.
			delta += 3.5f;
		}
		if (delta > target) {
			StartCoroutine(waitForPass());
		}
		if (delta > 0.1f) {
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
