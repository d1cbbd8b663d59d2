/*
 * A hinged target board that reacts to one valid ball hit at a time. A hit counts when the ball is
 * on layer 9, has not already hit a goal, is not dissolving and strikes while the hinge spring is
 * on. The hit turns the spring off, flags the ball and starts a three-second tween whose
 * completion calls Reset, which turns the spring back on and accepts hits again.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class LauncherTargetBoard : MonoBehaviour {
	public LauncherMgr _LauncherMgr;
	public HingeJoint hinge;
	float resetTimer = 0f;
	bool isHit;
	public Sequence resetSequence;
	public float resetSequenceFloater;
	// Use this for initialization
	void Start () {
		LauncherMgr[] _LauncherMgrs = FindObjectsOfType(typeof(LauncherMgr)) as LauncherMgr[];
		// Takes the first LauncherMgr in the scene, so at least one must exist or the indexing
		// fails.
		_LauncherMgr = _LauncherMgrs[0];
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnCollisionEnter(Collision collision) {
    	if(!isHit){
			// Anything on layer 9 must carry a ballScript.
			if(collision.collider.gameObject.layer == 9){
				ballScript ball = collision.collider.gameObject.GetComponent<ballScript>();
				if(!ball.goalDefence_hitGoal && !ball.dissolving){
					print("HIT");
					if(hinge.useSpring){
						hinge.useSpring = false;
						isHit = true;
	    				// Flagging the ball makes the check above reject any further hit from the
	    				// same ball.
	    				collision.collider.gameObject.GetComponent<ballScript>().goalDefence_hitGoal = true;
						resetSequence = new Sequence(new SequenceParms());
						resetSequenceFloater = 0f;
						// The tween serves only as a timer: it moves resetSequenceFloater from 0
						// to 3 over three seconds and then calls Reset.
						resetSequence.Append( HOTween.To(this,3f , new TweenParms()
    					.Prop("resetSequenceFloater", 3)
    					.OnComplete(Reset)
						));
						resetSequence.Play();
					}
				}
			}
		}
	}
	
	void Reset(){
		print("reset");
		hinge.useSpring = true;
		isHit = false;
	}
	
	/// <summary>
	/// A coroutine that does the same reset as Reset after waitTime seconds.
	/// </summary>
	IEnumerator WaitAndReset(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		print("reset");
		hinge.useSpring = true;
		isHit = false;
	}
}
