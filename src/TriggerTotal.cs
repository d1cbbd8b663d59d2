using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shows tutorial progress as currentTotal over targetTotal and passes the set when the two are
/// equal.
/// </summary>
public class TriggerTotal : MonoBehaviour 
{
	public TutorialSet tutSet;
	public int targetTotal;
	public int currentTotal;
	public bool done;
	
	public bool GoalScorerOverride;
	public GoalScorerMgr goalScorerMgr;
	
	IEnumerator Start () 
	{
		// Waits one frame so the GoalScorerMgr in the scene can exist before it is looked up.
		yield return new WaitForEndOfFrame();
		
		//if we are using the Goalscorergui auto sahre toggle this to true 
		//so when the team scores, this script catches that
		if(GoalScorerOverride)
			goalScorerMgr = FindObjectOfType(typeof(GoalScorerMgr)) as GoalScorerMgr;
	}
	
	private float progress;
	
	void Update()
	{
		if(done)
			return;
		
		if(goalScorerMgr)
			currentTotal = goalScorerMgr.goalsScored;
		
		// Skips the division when the target is zero; progress then holds its last value.
		if(targetTotal != 0)
			progress = (float)((float)currentTotal / (float)targetTotal);
		
		// Only an exact match counts, so a total that jumps past the target never passes.
		if(targetTotal == currentTotal)
		{
			// Aiming past 1 lets the eased value cross 1 in finite time; lerping toward exactly 1
			// would only get closer.
			progress = 1.1f;
			// This runs on every frame until done is set, so several waitForPass coroutines can be
			// running at once.
			StartCoroutine(waitForPass());
		}
		
		// Eases the value shown toward the real progress, at about 8 times per second of the
		// remaining gap.
		tutSet.progress = Mathf.Lerp(tutSet.progress, progress, Time.deltaTime * 8);//prog with lerp!
	}
	
	
	IEnumerator waitForPass()
	{
		while(tutSet.progress  < 1 )
		{
			yield return null;
		}
		
		
		
		done = true;
		tutSet.Pass();
	}
	
}
