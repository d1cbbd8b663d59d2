/*
 * Passes a tutorial step once steering has been held past 0.9 in each direction for more than 0.2
 * s.
 */
using System.Collections;
using UnityEngine;

public class CheckForSteer : MonoBehaviour
{
	public AxisCarController _AxisCarController;
	public TutorialSet tutSet;
	private float deltaLeft;
	private float deltaRight;
	public bool left;
	public bool right;
	private float progress;
	private float target = 0.2f;
	
	private void Start()
	{
	}
	
	private void Update()
	{
		if (_AxisCarController == null) {
			AxisCarController axisCarController = FindObjectOfType(typeof(AxisCarController)) as AxisCarController;
			if (axisCarController) {
				_AxisCarController = axisCarController;
			} else {
				return;
			}
		}
		if (!tutSet._active) {
			return;
		}
		// Positive steering feeds deltaLeft and negative steering feeds deltaRight. Time in each
		// direction accumulates and is never reduced.
		if (_AxisCarController.steering > 0.9f) {
			deltaLeft += Time.deltaTime;
		}
		if (_AxisCarController.steering < -0.9f) {
			deltaRight += Time.deltaTime;
		}
		if (deltaLeft > target) {
			if (!left) {
				// Each side adds 0.501 only the first time it qualifies. Both sides together give
				// 1.002, just over 1, so the eased display can reach 1 and waitForPass can end.
				progress += 0.501f;
			}
			left = true;
		}
		if (deltaRight > target) {
			if (!right) {
				progress += 0.501f;
			}
			right = true;
		}
		if (left && right) {
			StartCoroutine(waitForPass());
		}
		// A faster ease, rate 10, than the other checks use, so each half shows quickly.
		tutSet.progress = Mathf.Lerp(tutSet.progress, progress, Time.deltaTime * 10f);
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
