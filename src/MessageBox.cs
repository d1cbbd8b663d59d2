using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Match-scene message box with a title, a message and one button. It slides in from above when
/// shown; hidden turns true once the button has sent it back out.
/// </summary>
public class MessageBox : MonoBehaviour
{
	public float tempEnd;
	public state _state;
	public enum state {Closed, Moving, Open}
	
	Holoville.HOTween.Sequence sequence;
	
	public UILabel TitleText;
	public UILabel MessageText;
	public string Title;
	public string Message;
	
	public bool hidden = true;
	
	public void show (string title, string message)
	{
		Title = title;
		Message = message;
		hidden = false;
		updateInfo();
		// Built on first use: MatchGUIMgr creates the box and shows it in the same frame, after
		// placing it at its anchor.
		if (sequence == null)
		{
			transform.localPosition = Vector3.up * 1380f;
			sequence = new Holoville.HOTween.Sequence(new SequenceParms().AutoKill(false));
			sequence.Insert( 0f, HOTween.To(this, 0.01f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.Linear).OnRewinded( setClosed ) ));
			sequence.Insert( 0.005f, HOTween.To(transform, 0.85f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.Linear)));
			sequence.Insert( sequence.duration, HOTween.To(this, 0.1f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.Linear).OnComplete( setOpen ) ));
		}
		// While moving or open only the texts change.
		if (_state == state.Closed)
		{
			_state = state.Moving;
			sequence.PlayForward();
		}
	}
	
	void setOpen ()
	{
		_state = state.Open;
	}
	
	void setClosed ()
	{
		_state = state.Closed;
		hidden = true;
	}
	
	void updateInfo ()
	{
		TitleText.text = Title;
		MessageText.text = Message;
	}
	
	/// <summary>
	/// The button's message; ignored unless fully open.
	/// </summary>
	void Yes ()
	{
		if (_state != state.Open)
			return;
		_state = state.Moving;
		sequence.PlayBackwards();
	}
}
