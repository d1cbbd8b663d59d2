/*
 * Reveals a text label by turning it from 10° to 1° about the y axis and fading it from clear to
 * white. One reusable HOTween sequence does this: Show plays it forward and Hide plays it backward
 * at double speed. Callbacks on the two tempEnd tweens set Open at the end and Closed when
 * rewound. While the state is Moving, Show only resets timeScale.
 */
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

public class GarageCarInfo : MonoBehaviour
{
	public enum state
	{
		Closed,
		Moving,
		Open
	}
	public float tempEnd;
	public state _state;

	Sequence sequence;

	public Transform Transformlabel;
	public UILabel label;
	public string text;

	void Start()
	{
		// AutoKill(false) keeps the sequence after it completes, so it can be played backward and
		// replayed.
		sequence = new Sequence(new SequenceParms().AutoKill(false));

		Transformlabel.GetComponent<UIColorAnimator>().color = Color.clear;
		Transformlabel.localRotation = Quaternion.Euler(0, 10, 0);

		updateInfo();

		sequence.Insert(0, HOTween.To(this, 0.01f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.EaseInOutExpo).OnStart(updateInfo).OnRewinded(setClosed)));
		sequence.Insert(0.5f, HOTween.To(Transformlabel, 2.5f, new TweenParms().Prop("localRotation", Quaternion.Euler(0, 1f, 0)).Ease(EaseType.EaseOutExpo)));
		sequence.Insert(0.5f, HOTween.To(Transformlabel.GetComponent<UIColorAnimator>(), 2.5f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseOutExpo)));
		sequence.Insert(sequence.duration, HOTween.To(this, 0.1f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.EaseInOutExpo).OnComplete(setOpen)));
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
		sequence.timeScale = 1;

		if (_state == state.Closed)
		{
			_state = state.Moving;
			sequence.PlayForward();
		}
		
		if (_state == state.Open)
		{
			_state = state.Moving;
			// From Open, Start rebuilds the sequence and resets the label to clear and rotated, so
			// the reveal plays again from the beginning.
			Start();
			sequence.PlayForward();
		}

	}

	public void Hide()
	{
		sequence.timeScale = 2;

		sequence.PlayBackwards();
	}

	IEnumerator ReShow()
	{
		while (_state != state.Closed)
		{
			yield return null;
		}
		Show();
		
	}

	public void updateInfo()
	{
		label.text = text;
	}
}
