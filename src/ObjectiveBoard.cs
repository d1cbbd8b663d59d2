/*
 * Shows an objective message panel with a timer clock and pass or fail markers. Show stores the
 * message, clears the extra text and replaces any running sequence. If the panel is visible, the
 * new sequence fades it out first, then fades it in. updateInfo writes the labels as the fade-in
 * starts. Update copies clockTarget into the clock fill while shouldUpdate is set, and showPassed
 * or showFail freeze the clock and fade their sprite in. ShowExtra only records text. That text
 * reaches the label the next time updateInfo runs, and Show empties it beforehand.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;



public class ObjectiveBoard : MonoBehaviour {

	public UIPanel panel;
	Sequence sequence;
	Sequence sequenceExtra;
	public GameObject MessageText;

	public GameObject FailSprite;
	public GameObject PassSprite;
	public GameObject TabBG;
	public Transform ExtraTab;
	public GameObject ExtraText;

	string _Message;
	public UISprite sprite1;
	public UISprite sprite2;
	public UIFilledSprite clock;

	public UISprite extraTabSprite;

	public state _state;
	public state _stateExtra;

	public float clockTarget;
	
	string _MessageExtra;

	Coroutine extraCoroutine;

	bool shouldUpdate;
	public bool hidden;
	public enum state
	{
		Closed,
		Moving,
		Open
	}

	// Use this for initialization
	void Awake () 
	{
		// The panel starts fully transparent, so the first Show skips the fade-out step and fades
		// straight in from zero.
		if (panel)
		{
			panel.alpha = 0;
		}
	}

	void Update()
	{
		if (clock && shouldUpdate)
		{
			clock.fillAmount = clockTarget;
		}
	}

	void setVisable()
	{

		OnOff(gameObject,true);
	}

	void setOpen()
	{
		OnOff(gameObject,true);
		_state = state.Open;
		shouldUpdate = true;
	}

	void setClosed()
	{
		OnOff(gameObject,false);
		_state = state.Closed;
		shouldUpdate = true;
	}



	void setOpenExtra()
	{
		_stateExtra = state.Open;
	}

	void setClosedExtra()
	{
		_stateExtra = state.Closed;
	}

	public void Show(string message)
	{
		DDebugger.LogError("Show");
		_Message = message;
		_MessageExtra = string.Empty;
		if (sequence != null)
			sequence.Kill();
		
		sequence = new Sequence(new SequenceParms().AutoKill(true));
		// A visible board fades out for 0.75 s before fading back in, so the text swap happens
		// while the panel is transparent.
		if (panel.alpha > 0.01f)
		{
			sequence.Append(HOTween.To(panel,0.75f,new TweenParms().Prop("alpha",0).Ease(EaseType.Linear)));
		}
		// OnStart makes updateInfo run only when the fade-in begins, after any fade-out has
		// finished.
		sequence.Append(HOTween.To(panel,0.75f,new TweenParms().Prop("alpha",1).Ease(EaseType.Linear).OnStart(updateInfo)));
		sequence.Play();
		
	}


	public void ShowExtra(string message,float delay)
	{
		DDebugger.LogError("ShowExtra");
		_MessageExtra  = message;
	}
	
	public void Hide()
	{
		DDebugger.Log("HIDE");

		if (sequence != null)
			sequence.Kill();
		
		sequence = new Sequence(new SequenceParms().AutoKill(true));
		if (panel.alpha > 0.01f)
		{
			sequence.Append(HOTween.To(panel,0.75f,new TweenParms().Prop("alpha",0).Ease(EaseType.Linear)));
		}
		sequence.Play();

		// Hide clears the extra label and the pass sprite; the fail sprite is reset to clear by
		// updateInfo on the next Show.
		HOTween.To(ExtraText.GetComponent<UILabel>(),0.5f,new TweenParms().Prop("color",Color.clear).Ease(EaseType.EaseInOutExpo));
		HOTween.To(PassSprite.GetComponent<UISprite>(),0.5f,new TweenParms().Prop("color",Color.clear).Ease(EaseType.EaseInOutExpo));

	}


	IEnumerator ReShow()
	{
		while (_state != state.Closed) yield return null;

		Show(_Message);
	}

	public void HideExtra()
	{
		DDebugger.Log("HideExtra");
	}

	IEnumerator ReShowExtra()
	{
		while (_stateExtra != state.Closed) yield return null;
		
		ShowExtra(_Message,0);
	}



	public void showPassed()
	{
		// Turning shouldUpdate off stops Update from writing clockTarget, so the clock stays at
		// its last fill.
		shouldUpdate = false;
		HOTween.To(PassSprite.GetComponent<UISprite>(),0.5f,new TweenParms().Prop("color",Color.white).Ease(EaseType.EaseInOutExpo));
	}
	public void showFail()
	{
		shouldUpdate = false;
		HOTween.To(FailSprite.GetComponent<UISprite>(),0.5f,new TweenParms().Prop("color",Color.white).Ease(EaseType.EaseInOutExpo));
	}
	void updateInfo()
	{
		shouldUpdate = true;
		FailSprite.GetComponent<UISprite>().color = Color.clear;
		PassSprite.GetComponent<UISprite>().color = Color.clear;
		ExtraText.GetComponent<UILabel>().text = _MessageExtra;
		MessageText.GetComponent<UILabel>().text = _Message;
		updateInfoExtra();
	}

	void updateInfoExtra()
	{
		// An empty extra message hides the extra tab by zeroing its alpha instead of deactivating
		// it.
		if (_MessageExtra == string.Empty)
		{
			extraTabSprite.alpha = 0;
		}else
		{
			extraTabSprite.alpha = 1;
		}
		ExtraText.GetComponent<UILabel>().text = _MessageExtra;

	}

	void OnOff(GameObject obj,bool active)
	{
		
		// Recurses before switching each child, so every descendant is set but obj itself keeps
		// its own active state.
		foreach(Transform child in obj.transform )
		{
			OnOff(child.gameObject,active);
			child.gameObject.SetActive(active);
		}
		
	}

	IEnumerator waitAndHide(float delay)
	{
		yield return new WaitForSeconds(delay);
		hidden = true;
	}
}
