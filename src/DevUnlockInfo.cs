/*
 * Info popup that fades its panel in and tracks Closed, Moving and Open through a HOTween sequence
 * built in Start. The latest instance stays reachable through the static instance field until it
 * is destroyed. updateInfo copies infoString into infoLabel when the sequence starts forward and
 * again from ReShow.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class DevUnlockInfo : MonoBehaviour {
	
	public static DevUnlockInfo instance;

public float tempEnd;
	
public state _state = state.Closed;
	
private Sequence sequence;

public UILabel infoLabel;
public string infoString;
public UIPanel panel;

	void Awake()
	{
		instance = this;
		transform.localPosition = Vector3.zero;
	}

	void OnDestroy(){
		instance = null;
	}

	// Use this for initialization
	void Start () {

		
		sequence = new Sequence( new SequenceParms().AutoKill(false));
		
		panel.alpha = 0;
		
		// The 0.55s alpha fade sets the sequence length, so the last callback tween runs from
		// 0.55s to 0.56s and then marks the state Open.
		sequence.Insert( 0.0f, HOTween.To (this, 0.01f, new TweenParms().Prop("tempEnd",1).Ease (EaseType.EaseInOutCirc ).OnStart(updateInfo).OnRewinded(setClosed)));
		sequence.Insert( 0.0f, HOTween.To( panel, 0.55f, new TweenParms().Prop ("alpha", 1.0f).Ease (EaseType.EaseInOutCirc)));
		sequence.Insert( sequence.duration, HOTween.To (this, 0.01f, new TweenParms().Prop("tempEnd",1).Ease (EaseType.EaseInOutCirc ).OnComplete(setOpen)));

	}

	void setOpen()
	{

		_state = state.Open;
	}
	
	void setClosed()
	{

		_state = state.Closed;
	}
	
	public void Show()
	{
	}
	
	public void Hide()
	{
	}
	
	IEnumerator ReShow()
	{
		while( _state != state.Closed )
		{
			yield return null;
		}
		
		updateInfo();
		
		Show();
	}

	public void updateInfo()
	{
		infoLabel.text = infoString;
	}

	public void Press(){
		DDebugger.LogError("Pressed");
	}

	public enum state
	{
		Closed = 0 ,
		Moving = 1,
		Open = 2,
		
	}
}
