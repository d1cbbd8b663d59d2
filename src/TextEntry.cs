/*
 * Slides a text-entry panel in from the right and gives keyboard focus to its label once it is
 * open. It closes again when an entry of at least two characters is submitted. The HOTween
 * sequence is built in Awake and shared by Show, Hide and ReShow, and its callbacks are what set
 * _state to Open or Closed. WaitingForText stays true from Show until Hide.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class TextEntry : MonoBehaviour
{
	public float tempEnd;
	public UILabel textLabel;

	public state _state;
	public enum state {Closed, Moving, Open}
	private Sequence sequence;

	public bool WaitingForText;

	private void Awake ()
	{
		sequence = new Sequence(new SequenceParms().AutoKill(false));

		transform.localPosition = Vector3.right * 2080f;

		sequence.Insert( 0f, HOTween.To(this, 0.01f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.Linear).OnStart(updateInfo).OnRewinded( setClosed ) ));
		// The slide starts at 0.75 seconds and ends at 1.6, so setOpen fires at 1.7 seconds.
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

		// Entries shorter than two characters are cleared and focus is restored after 0.1 seconds
		// instead of closing the panel.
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
}
