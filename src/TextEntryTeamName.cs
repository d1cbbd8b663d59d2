/*
 * Works like the plain text-entry panel: it slides in from the right and focuses its label once
 * open. Here, closing is handled by Enter, while OnSubmit only clears entries shorter than two
 * characters. RandomName fills the label with a random pairing of a Start word and an End word.
 * The sequence is built in Awake, and _state changes only through Show and the sequence callbacks.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class TextEntryTeamName : MonoBehaviour
{
	public float tempEnd;
	public UILabel textLabel;

	public state _state;
	public enum state {Closed, Moving, Open}
	private Sequence sequence;

	public bool WaitingForText;
	
	/// <summary>
	/// Word pools for RandomName; both must be non-empty, because Random.Range(0, 0) yields index
	/// 0.
	/// </summary>
	public string[] Start;
	public string[] End;

	private void Awake ()
	{
		sequence = new Sequence(new SequenceParms().AutoKill(false));

		transform.localPosition = Vector3.right * 2080f;

		sequence.Insert( 0f, HOTween.To(this, 0.01f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.Linear).OnStart(updateInfo).OnRewinded( setClosed ) ));
		sequence.Insert( 0.75f, HOTween.To(transform, 0.85f, new TweenParms().Prop("localPosition",Vector3.zero).Ease(EaseType.Linear)));
		sequence.Insert( sequence.duration, HOTween.To(this, 0.1f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.Linear).OnComplete( setOpen )  ));
  }

	private void setOpen ()
	{
		print("SetOPen");
		_state = state.Open;
		UICamera.selectedObject = textLabel.gameObject;
	}

	private void setClosed ()
	{
		_state = state.Closed;
	}
	private void OnSubmit ()
	{
		print("textLabel.text.Length" + textLabel.text.Length);

		if(textLabel.text.Length < 2)
		{
			textLabel.text = string.Empty;
		}
	}
	
	private void Enter ()
	{
		print("textLabel.text.Length" + textLabel.text.Length);

		if(textLabel.text.Length < 2)
		{
			textLabel.text = string.Empty;
			StartCoroutine( ReSelect() );
		}
		else
		{
			Hide();
		}

	}

	IEnumerator ReSelect ()
	{
		yield return new WaitForSeconds(0.1f);
		UICamera.selectedObject = textLabel.gameObject;
	}

	public void Show ()
	{
		WaitingForText = true;

		if (_state ==  state.Closed)
		{
			_state = state.Moving;
			sequence.PlayForward();
		}

		if(_state == state.Open)
		{
			_state = state.Moving;
			Hide();
			StartCoroutine( ReShow() );
		}
	}

	public void Hide ()
	{
			WaitingForText = false;
		
		sequence.PlayBackwards();
	}

	IEnumerator ReShow ()
	{
		while(_state != state.Closed)
			yield return null;

		Show();
	}
	
	public void updateInfo()
	{
	}

	public void RandomName()
	{
		// Clearing the selection takes focus off the label before the new name is written at the
		// end of the frame.
		UICamera.selectedObject = null;
		StartCoroutine( RandomNameNow() );
	}

	IEnumerator RandomNameNow()
	{
		yield return new WaitForEndOfFrame();
		
		string name = Start[ Random.Range(0, Start.Length ) ] + " " + End[ Random.Range(0, End.Length ) ];
		
		// Redraws until the name is at most 14 characters; for example, Red plus Rockets gives 11
		// and is kept. At least one pairing must fit, or this loop never ends.
		while(name.Length > 14)
		{
			name = Start[ Random.Range(0, Start.Length ) ] + " " + End[ Random.Range(0, End.Length ) ];
		}
		
		textLabel.text = name;
	}
}
