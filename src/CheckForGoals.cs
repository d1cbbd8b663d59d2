/*
 * Passes a tutorial step once GoalScorerMgr reports that targetTotal goals have been scored,
 * easing the shown progress toward the goal ratio.
 */
using System.Collections;
using UnityEngine;

public class CheckForGoals : MonoBehaviour
{
	public TutorialSet tutSet;
	public int targetTotal;
	public int currentTotal;
	public bool done;
	public GoalScorerMgr _GoalScorerMgr;
	private float progress;
	
	private void Start()
	{
		// A GoalScorerMgr must exist in the scene when Start runs, because Update reads it every
		// frame.
		_GoalScorerMgr = FindObjectOfType(typeof(GoalScorerMgr)) as GoalScorerMgr;
	}
	
	private void Update()
	{
		if (done) {
			return;
		}
		currentTotal = _GoalScorerMgr.goalsScored;
		// A target of 0 skips the division; since the goal count then matches at 0, the step
		// completes at once.
		if (targetTotal != 0) {
			// Example: 2 of 3 goals gives a progress of about 0.667.
			progress = (float)currentTotal / (float)targetTotal;
		}
		if (targetTotal == currentTotal) {
			// Set above 1 because the Lerp only approaches its target, so the shown progress can
			// cross 1 and let waitForPass end.
			progress = 1.1f;
			StartCoroutine(waitForPass());
		}
		tutSet.progress = Mathf.Lerp(tutSet.progress, progress, Time.deltaTime * 8f);
	}
	
	private IEnumerator waitForPass()
	{
		while (tutSet.progress < 1f) {
			yield return null;
		}
		// done stops Update from starting further coroutines or overwriting progress.
		done = true;
		tutSet.Pass();
		yield break;
	}
}
