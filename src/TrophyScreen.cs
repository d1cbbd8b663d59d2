/*
 * Drives a reward popup that fades in a title, ball and coin rows and a tap prompt, then waits for
 * a tap and banks the rewards. Start builds one reusable sequence, which Show rewinds and replays
 * only from the Closed state; its last tween sets Open. Tap works only while Open and not already
 * closing. Hide builds a fresh fade-out that ends in setClosed, which also clears the closing
 * flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins.Core;

public class TrophyScreen : MonoBehaviour
{
	
	public enum state
	{
		Closed,
		Moving,
		Open
	}
	
	/// <summary>
	/// Never read here; the tweens on it carry the OnStart, OnRewinded and OnComplete callbacks.
	/// </summary>
	public float tempEnd;
	public UILabel TitleText_Label;
	public UILabel ballText_Label;
	public UILabel coinText_Label;
	
	public UISprite ballSprite;
	public UISprite coinSprite;
	
	public UITable ballTable;
	public UITable coinTable;
	public UITable mainTable;
	public UITable TableTable;
	
	
	public UILabel TapContinue;
	
	public GameObject goExtra;
	public UILabel ExtraPrize;
	
	public CashMessage _CoinMessage;
	public CashMessage _BallMessage;
	
	public GameObject BallGo;
	
	public state _state = state.Closed;
	Sequence sequence;
	
	public bool trophyCollected;
	
	/// <summary>
	/// Set by Tap and cleared only by setClosed, so a second tap before the screen closes does
	/// nothing.
	/// </summary>
	bool closing;
	
	/// <summary>
	/// True when Show found no ball amount, so Tap skips banking the ball.
	/// </summary>
	bool DontUpdateBall;
	
	
	
	public BoxCollider boxCollider;
	public UIPanel panel;
	
	// Use this for initialization
	void Awake()
	{
		// Every label and sprite starts fully transparent and the tap collider starts off; the
		// Show sequence fades them in. ExtraPrize is cleared here but is not faded in by that
		// sequence.
		TitleText_Label.color = Color.clear;
		ballText_Label.color = Color.clear;
		coinText_Label.color = Color.clear;
		ExtraPrize.color = Color.clear;
		
		TapContinue.color = Color.clear;
		ballSprite.color = Color.clear;
		coinSprite.color = Color.clear;
		
		boxCollider.enabled = false;
	}
	
	
	void Start()
	{
		
		// AutoKill is off so the sequence survives completion, and Show can rewind and replay it.
		sequence = new Sequence(new SequenceParms().AutoKill(false));
		
		
		sequence.Insert(	0, HOTween.To(	this, 0.01f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.EaseInOutExpo).OnStart(updateInfo).OnRewinded(setClosed)));
		
		sequence.Insert(	0.01f, HOTween.To(	panel, 1f, new TweenParms().Prop("alpha", 1).Ease(EaseType.EaseOutExpo)));
		
		
		sequence.Insert(	1.75f, HOTween.To(	TitleText_Label, 2.85f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseOutExpo)));
		
		// Ball text, coin sprite, coin text and the prompt start at 1.95, 2.15, 2.35 and 2.55s,
		// each fading in over 2.85s.
		float delay = 0f;
		
		sequence.Insert(	1.75f, HOTween.To(	ballSprite, 2.85f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseOutExpo)));
		
		
		delay+=0.2f;
		sequence.Insert(	1.75f + delay, HOTween.To(	ballText_Label, 2.85f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseOutExpo)));
		
		delay+=0.2f;
		sequence.Insert(	1.75f + delay, HOTween.To(	coinSprite, 2.85f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseOutExpo)));
		
		delay+=0.2f;
		sequence.Insert(	1.75f + delay, HOTween.To(	coinText_Label, 2.85f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseOutExpo)));
		
		delay+=0.2f;
		sequence.Insert(1.75f + delay, HOTween.To(	TapContinue, 2.85f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseOutExpo)));
		
		
		// sequence.duration here is 2.55 + 2.85 = 5.4s, so setOpen runs about 5.5s after play, and
		// taps before then are ignored.
		sequence.Insert(	sequence.duration, HOTween.To(	this, 0.1f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.EaseInOutExpo).OnComplete(setOpen)));
	}
	
	void setOpen()
	{
		_state = state.Open;
	}
	
	
	// Update is called once per frame
	void Update()
	{
	
	}
	
	void Tap()
	{
		if(closing || _state != state.Open)
			return;
		
		closing = true;
		
		boxCollider.enabled = false;
		
		//if the ball is gone then we dont need to bank it first
		if(!DontUpdateBall)
			_BallMessage.Bank();
		
		_CoinMessage.Bank();
		
		TournamentGarageMgr.instance._CashButton.ChangeTotalCash(true, true, true, true, 0.5f);
		
		
		StartCoroutine(closeAfter());
		
		trophyCollected = true;
	} 
	
	IEnumerator closeAfter()
	{
		yield return new WaitForSeconds(2.5f);
		//we can open the shop now
		TournamentGarageMgr.instance.SelectButtonCallBack();
	}
	
	public void Show()
	{
		boxCollider.enabled = true;
		
		if(_state == state.Closed)
		{
			// State is set to Moving after Rewind, so a setClosed reached through the OnRewinded
			// callback cannot leave it Closed.
			sequence.Rewind();
			_state = state.Moving;
			sequence.PlayForward();
		}
		
		
		if(_BallMessage.amount > 0)
		{
			DontUpdateBall = false;
			BallGo.SetActive(true);
			ballTable.repositionNow = true;
		}
		else
		{
			DontUpdateBall = true;
			BallGo.SetActive(false);
			// With the ball row hidden, the outer table's padding is zeroed and it is repositioned
			// at the end of the frame.
			StartCoroutine(repoMain());
		}
		
		coinTable.repositionNow = true;
		
		mainTable.repositionNow = true;
	
	}
	
	IEnumerator repoMain()
	{
		yield return new WaitForEndOfFrame();
		
		TableTable.padding = Vector2.zero;
		TableTable.repositionNow = true;
	}
	
	public void Hide()
	{
		_state = state.Moving;
		
		Sequence sequence2 = new Sequence(new SequenceParms().AutoKill(false));
		
		sequence2.Insert(	0.05f, HOTween.To(	TitleText_Label, 0.85f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseOutExpo)));
		sequence2.Insert(	0.05f, HOTween.To(	ballText_Label, 0.85f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseOutExpo)));
		sequence2.Insert(	0.05f, HOTween.To(	coinText_Label, 0.85f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseOutExpo)));
		
		sequence2.Insert(	0.05f, HOTween.To(	ballSprite, 0.85f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseOutExpo)));
		sequence2.Insert(	0.05f, HOTween.To(	coinSprite, 0.85f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseOutExpo)));
		
		sequence2.Insert(	0.05f, HOTween.To(	TapContinue, 0.85f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseOutExpo)));
		sequence2.Insert(	0.05f, HOTween.To(	ExtraPrize, 0.85f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseOutExpo)));
		
		// sequence2.duration is 0.05 + 0.85 = 0.9s, so the panel fade starts then and setClosed
		// runs at 1.4s.
		sequence2.Insert(	sequence2.duration, HOTween.To(	panel, 0.5f, new TweenParms().Prop("alpha", 0).Ease(EaseType.EaseInOutExpo).OnStart(updateInfo).OnComplete(setClosed)));
		
		
		sequence2.Play();
		
		
	}
	
	void setClosed()
	{
		closing = false;
		_state = state.Closed;
		
	}
	
	public void updateInfo()
	{
	}
	
	
}
