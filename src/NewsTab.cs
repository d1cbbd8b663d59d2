/*
 * Slides a news tab in from 180 units right, using a reusable HOTween sequence built in Start, so
 * Show and Hide need Start to have run first. Short tweens of the tempEnd field around the slide
 * carry the callbacks that run updateInfo and set the state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


using Holoville.HOTween;
using Holoville.HOTween.Plugins;

	
public class NewsTab : MonoBehaviour
{
	public enum state {Closed, Moving, Open};
	public float tempEnd = 0.0f;

	public state _state = state.Closed;
	private Sequence sequence;

	public MenuButton menuButton;

	void Start()
	{
		sequence = new Sequence(new SequenceParms().AutoKill(false));
		
		transform.localPosition = Vector3.right * 180;
		
		sequence.Insert(0, HOTween.To(this, 0.01f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.Linear).OnStart(updateInfo).OnRewinded(setClosed)));
		sequence.Insert(0.75f, HOTween.To(transform, 0.85f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.Linear)));
		// This tween is placed at the current duration, 0.75 + 0.85 = 1.6 seconds, so Open is set
		// at 1.7 seconds.
		sequence.Insert(sequence.duration, HOTween.To(this, 0.1f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.Linear).OnComplete(setOpen)));
	}
	
	private void setOpen()
	{
		_state = state.Open;
	}
	
	private void setClosed()
	{
		_state = state.Closed;
	}

	//PUBLIC: to show
	public void Show()
	{
		sequence.PlayForward();
	}
	
	
	//PUBLIC: to hide
	public void Hide()
	{
		sequence.PlayBackwards(); 
	}
	
	private IEnumerator ReShow()
	{
		while(_state != state.Closed) { yield return null; }
		Show();
	}

	public void updateInfo()
	{
		
	}
}
