/*
 * Polls each frame until the tutorial set is passed, optionally also until controls change, then
 * eases the transform's local scale toward TargetScale, optionally moving it to x = -1000 when
 * done.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class ScaleOnPass : MonoBehaviour {
	public TutorialSet tutset;
	public Transform trans;
	public Vector3 TargetScale;
	public float delay;
	public float speed = 1f;
	public bool WaitForControlChange;
	public bool MoveOnComplete;
	
	void Start ()
	{
		StartCoroutine(Passed());
	}
	
	IEnumerator Passed () {
		while(!tutset.passed)
		{
			yield return null;
		}
		
		if(WaitForControlChange)
		{
			while(TutorialMgr.instance.ControlsChanged == false)
			{
				yield return null;
			}
			// After the control-change wait, the tween starts 1.3 seconds sooner, e.g. a delay of
			// 2 becomes 0.7.
			delay = delay - 1.3f;
		}
		
		print("Passed");
		HOTween.To(trans, speed, new TweenParms().Prop("localScale", TargetScale).Ease(EaseType.EaseInOutExpo).Delay(delay).OnComplete(Done));
	}
	
	void Done()
	{
		if(MoveOnComplete)
		{
			// Places the transform at world (-1000, 0, 0).
			trans.position = Vector3.left * 1000;
		}
	}
}
