/*
 * Slides a UI panel in from 465 units left and back out with one reusable HOTween sequence:
 * playing it forward opens the panel and playing it backward closes it. Tween callbacks drive a
 * Closed/Moving/Open state and switch every descendant object on or off. Showing while open hides
 * first, then a coroutine waits for Closed before showing again.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class CarInfoPanel : MonoBehaviour
{
	public enum state{Closed,Moving,Open}
	public state _state = state.Closed;
	
	public UILabel info;
	
	Sequence sequence;
	public bool hidden;
	
	void updateInfo()
	{
		
	}
	// Use this for initialization
	void Awake ()
	{
		// AutoKill(false) keeps the sequence after it finishes so it can be replayed in both
		// directions.
		sequence = new Sequence( 
            new SequenceParms()
                .AutoKill( false ) );
		
		
		transform.localPosition = Vector3.left * 465;
		sequence.Insert( 0, HOTween.To( transform, 0.75f, 
            new TweenParms()
                .Prop( "localPosition", Vector3.zero )
                .Ease( EaseType.EaseInOutExpo )
                .OnRewinded( setClosed ))); 
		
		// Targets the same position, so it only adds 0.2 s before setOpen fires at 0.95 s.
		sequence.Insert( 0.75f, HOTween.To( transform,0.2f, 
            new TweenParms()
                .Prop( "localPosition", Vector3.zero )
                .Ease( EaseType.EaseInOutExpo ) 
                .OnComplete( setOpen ))); 
	
		// Only children are switched off; the root stays active so coroutines and callbacks can
		// run.
		OnOff(gameObject,false);
	}
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	void setOpen ()
	{
		
		OnOff(gameObject,true);
		_state = state.Open;
		
	}
	void setClosed ()
	{
		OnOff(gameObject,false);
		_state = state.Closed;
		
	}
	/// <summary>
	/// title and message are not read; this behaves like Show().
	/// </summary>
	public void Show (string title, string message)
	{
	
		if(_state == state.Closed)
		{
			updateInfo();
			OnOff(gameObject,true);
			_state = state.Moving;
			sequence.PlayForward ();
		}
		
		// The Closed branch above sets Moving, so one call never runs both branches.
		if(_state == state.Open)
		{
			_state = state.Moving;
			Hide ();
			StartCoroutine(ReShow());
		}
		
	}
	
	public void Show ()
	{
		if(_state == state.Closed)
		{
			updateInfo();
			OnOff(gameObject,true);
			_state = state.Moving;
			sequence.PlayForward ();
		}
		
		if(_state == state.Open)
		{
			_state = state.Moving;
			Hide ();
			StartCoroutine(ReShow());
		}
		
	}
	
	public void Hide ()
	{
		if ( sequence != null ) 
        	sequence.PlayBackwards ();
	}
	
	/// <summary>
	/// Polls each frame until setClosed runs from the rewind, then opens again.
	/// </summary>
	IEnumerator ReShow ()
	{
		while(_state != state.Closed)
		{
			yield return null;
		}
		Show ();
	}
	
	/// <summary>
	/// Recurses before switching each child, covering the whole subtree below obj but never obj
	/// itself.
	/// </summary>
	void OnOff (GameObject obj, bool active)
	{
		
		foreach(Transform child in obj.transform)
		{
			OnOff(child.gameObject,active);
			child.gameObject.SetActive( active );
		}
	}
	
	
	IEnumerator waitAndHide ( float delay )
	{
		yield return new WaitForSeconds(delay);
		
		hidden = true;
	}
	
	public void ShowWithDelay (float delay)
	{
		StartCoroutine(waitAndShow( delay ));
	}
	
	IEnumerator waitAndShow ( float delay )
	{
		yield return new WaitForSeconds(delay);
		
		Show();
	}
	
	
	
}
