/*
 * Slides an options panel and an optional title onto the screen with a reusable HOTween sequence
 * that plays forward to open and backward to close. _state follows it as Closed, Moving or Open,
 * and the sequence's own callbacks set the end states.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class MainOptions : MonoBehaviour {
	
	public enum state{
		Closed, Moving, Open
	}
	
	public float tempEnd;
	public state _state=state.Closed;
	private Sequence sequence;
	
	public Transform OptionsTitleTrans;

	
	
	
	// Use this for initialization
	void Start () {
		// AutoKill(false) keeps the sequence alive so it can be played forward and backward many
		// times.
		sequence = new Sequence(new SequenceParms().AutoKill(false));
		
		transform.localPosition=Vector3.right*2280;
		
		if(OptionsTitleTrans!=null){
			OptionsTitleTrans.localPosition=new Vector3(-2000,270,-48);
		}
		
		
		// This tiny tween exists for its callbacks: rewinding the sequence to its start fires
		// setClosed.
		sequence.Insert(	0		, HOTween.To(	this	, 	0.01f		, 	new TweenParms().Prop("tempEnd", 1).Ease(EaseType.EaseInOutExpo).OnStart(updateInfo).OnRewinded(setClosed)		)				);
		sequence.Insert(	0.05f	, HOTween.To(	transform, 	0.85f		, 	new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInOutExpo)		)				);
		if(OptionsTitleTrans!=null){
			sequence.Insert(	0.05f	, HOTween.To(	OptionsTitleTrans, 	0.85f		, 	new TweenParms().Prop("localPosition", new Vector3(352,270,-48)).Ease(EaseType.EaseInOutExpo)		)				);
		}
		// Inserted at the current duration, 0.05 + 0.85 = 0.9s, so it runs from 0.9s to 1.0s and
		// its completion sets Open.
		sequence.Insert(	sequence.duration,  	HOTween.To(	this	, 	0.1f		, 	new TweenParms().Prop("tempEnd", 1).Ease(EaseType.EaseInOutExpo).OnComplete(setOpen)		)				);
		
	}
	
	void setOpen(){
		_state=state.Open;
	}
	
	void setClosed(){
		_state=state.Closed;
	}
	
	/// <summary>
	/// From Open it hides and then replays once ReShow sees Closed; a call while Moving does
	/// nothing.
	/// </summary>
	public void Show(){
		if(_state==state.Closed){
			_state=state.Moving;
			sequence.PlayForward();
		}
		
		if(_state==state.Open){
			_state=state.Moving;
			Hide();
			StartCoroutine(ReShow());
		}
		
	}
	
	public void Hide(){
		sequence.PlayBackwards();
	}
	
	IEnumerator ReShow() {
		while(_state!=state.Closed){
			yield return null;
		}
		
		Show();
	}
	
	
	public void updateInfo(){
		
	}
	
	
}
