/*
 * Holds static tuning values written by the debug sliders and runs a panel that slides down from
 * local y 2280. Show plays the HOTween sequence forward from Closed, rewinds and replays it once
 * Closed when Open, and does nothing while Moving. Start must run before Show or Hide.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class DebugOptions : MonoBehaviour {

	public float tempEnd;

	public static float ExtraPower;
	public static float ExtraTurnIn;
	public static float ExtraLessMass;
	public static float ExtraFWDGrip;
	public static float ExtraBallDrag;
	
	public state _state = state.Closed;
	
	private Sequence sequence;
	
	// Tweener
	// Closed
	// Moving
	// Open
	
	// Show
	// Hide
	
	// Use this for initialization
	void Start () {
		
		sequence = new Sequence( new SequenceParms().AutoKill(false));
		
		transform.localPosition = Vector3.up*2280;
		
		// Short tempEnd tweens only carry callbacks: updateInfo on start, setClosed on rewind, and
		// setOpen when the last 0.10s tween, placed at 0.9s, ends at 1.0s.
		sequence.Insert( 0.0f, HOTween.To (this, 0.01f, new TweenParms().Prop("tempEnd",1).Ease (EaseType.EaseInOutCirc ).OnStart(updateInfo).OnRewinded(setClosed)));
		sequence.Insert(0.05f, HOTween.To( transform, 0.85f, new TweenParms().Prop ("localPosition", Vector3.zero).Ease (EaseType.EaseInOutCirc)));
		sequence.Insert( sequence.duration, HOTween.To (this, 0.10f, new TweenParms().Prop("tempEnd",1).Ease (EaseType.EaseInOutCirc ).OnComplete(setOpen)));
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
		if( _state == state.Closed )
		{
			
			_state = state.Moving;
			sequence.PlayForward();
		}
		
		if( _state == state.Open )
		{
			_state = state.Moving;
			Hide();
			StartCoroutine(ReShow());

		}

	}
	
	/// <summary>
	/// Leaves _state unchanged; setClosed runs when the rewind completes.
	/// </summary>
	public void Hide()
	{
		sequence.PlayBackwards();
	}
	
	IEnumerator ReShow()
	{
		while( _state != state.Closed )
		{
			yield return null;
		}
		
		Show();
	}
    public void updateInfo()
    {
    }

    public enum state
	{
		Closed = 0 ,
		Moving = 1,
		Open = 2,

	}
}
