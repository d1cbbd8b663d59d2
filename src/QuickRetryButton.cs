/*
 * Slides a quick-retry button in from the left with a HOTween sequence. When it is pressed during
 * play while fully open, it covers the screen, removes the current challenge and restarts it. The
 * _state field gates the flow: Show plays the sequence forward from Closed, the sequence's final
 * callback sets Open, and rewinding it sets Closed, which ReShow waits for before showing again.
 */
using UnityEngine;
using System.Collections;

using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

public class QuickRetryButton : MonoBehaviour
{
    public MatchGUIMgr _MatchGUIMgr;
    public enum state {Closed, Moving, Open}
    public float          tempEnd;
    public state _state;
    Sequence          sequence;


    #region QuickRetry

    void QuickRetry()
    {
        // A press outside in-play matches is ignored, and so is a press while the button is Closed
        // or still Moving.
        if (MatchMgr.instance._state != MatchMgr.GameStateID.inPlay) return;

        
        if (_state == state.Open)
        {
            MatchSettings.quickRestart = true;
            print("QuickRetryButton");
            StartCoroutine(startQuickRetry());
        }
    }

    IEnumerator startQuickRetry()
    {
        HOTween.To(MatchGUIMgr.instance.ScreenCover, 0.2f, new TweenParms().Prop("alpha", 1).Ease(EaseType.Linear));
        // Waits just past the 0.2 s fade, so the cover is opaque before the challenge objects are
        // destroyed.
        yield return new WaitForSeconds(0.21f);
        Destroy(MatchMgr.instance._challenge.gameObject);
        // Destroy only takes effect at the end of the frame, so the challenge's name is still
        // readable here; the companion object is found by that name plus "_Setup".
        Destroy(GameObject.Find(MatchMgr.instance._challenge.gameObject.name + "_Setup"));
        yield return new WaitForEndOfFrame();
        _MatchGUIMgr.challengeRetryFast();
        yield return new WaitForEndOfFrame();
        HOTween.To(MatchGUIMgr.instance.ScreenCover, 0.6f, new TweenParms().Prop("alpha", 0).Ease(EaseType.Linear));
    }

    #endregion

    void Start ()
	{
		
		// AutoKill(false) keeps the finished sequence alive, so Show and Hide can replay it in
		// either direction.
		sequence = new Sequence(new SequenceParms().AutoKill(false));
		
        transform.localPosition = Vector3.left * 180;
		
		// The tempEnd tweens only carry callbacks. Rewinding past this one reports Closed, the
		// slide from x -180 runs from 0.75 s to 1.6 s, and the last tween, inserted at
		// sequence.duration (1.6 s), reports Open at 1.7 s.
		sequence.Insert(			0f		                    , HOTween.To(this, 0.01f, new TweenParms().Prop("tempEnd", 1  ).Ease(EaseType.EaseInOutExpo  ).OnStart(updateInfo ).OnRewinded(setClosed)));
		sequence.Insert(			0.75f		                , HOTween.To(transform, 0.85f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInOutExpo)));
		sequence.Insert(     		sequence.duration		    , HOTween.To(this, 0.1f, new TweenParms().Prop("tempEnd", 1  ).Ease(EaseType.EaseInOutExpo  ).OnComplete(setOpen  )));
	}

	void         setOpen     ()
	{
        MatchSettings.quickRestart = false;
        _state = state.Open;
	}
	void         setClosed   ()
	{
		_state = state.Closed;
	}

	public void         Show        ()
	{
		if(_state == state.Closed)
		{
			_state = state.Moving;
			sequence.PlayForward();
		}
		// This branch is reached only if the button was already Open, because the Closed branch
		// above sets Moving first.
		if(_state == state.Open)
		{
            _state = state.Moving;
            Hide();
			StartCoroutine(ReShow ());
		}
	}
	public void         Hide        ()
	{
		sequence.PlayBackwards ();
	}

	IEnumerator         ReShow       ()
	{
		while( _state != state.Closed )
		{
			yield return null;
		}
		
        Show();
    }

	public void 		updateInfo  ()
	{
	}
}
