/*
 * Passes a tutorial step after enough accumulated driving. Every frame with Speed above 1 adds 1%
 * of the current speed to a running total.
 */
using System.Collections;
using UnityEngine;

public class CheckForSpeed : MonoBehaviour
{
	public CarInput _CarInput;
	public TutorialSet tutSet;
	private float delta;
	private float target = 100f;
	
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
		if (_CarInput.Speed > 1f) {
			// This is added per frame, not scaled by time. At Speed 50 it adds 0.5 per frame, so
			// reaching 100 takes 200 frames.
			delta += _CarInput.Speed * 0.01f;
		}
		if (delta > target) {
			StartCoroutine(waitForPass());
		}
		if (delta > 0.1f) {
			// The shown progress eases toward total/100, so it reaches 1 only once the total
			// passes 100.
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
