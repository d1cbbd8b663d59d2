/*
 * Runs the stage panel of a challenge card, which slides out and back in while its contents are
 * refreshed in the middle of the move. ChangeStage highlights the chosen stage button; for an
 * unlocked stage it writes the stage into ChallengeMgr and replays one HOTween sequence, built the
 * first time it is needed. At that sequence's midpoint updateInfo refreshes the title and the
 * linked challenge panel. Marker tweens on tempEnd set _state to Closed on rewind and to Open on
 * completion, and Show, Hide and ReShow use that state.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class ChallengeCardInfo : MonoBehaviour 
{
	public float tempEnd;
	public state _state;
	Sequence sequence;
	
	public UILabel titleLable;
	public Transform CardTrans;
	public ChallengeCardInfo_Challenge _ChallengeCardInfo_Challenge;
	ChallengeCardStageButton tempButton;
	
	void Start()
	{
		_ChallengeCardInfo_Challenge = gameObject.GetComponent<ChallengeCardInfo_Challenge>();
	}

	void ReOpen()
	{
		if(sequence == null)
		{
			// AutoKill(false) keeps the sequence alive after it finishes, so later calls can
			// rewind and replay it instead of rebuilding it.
			sequence = new Sequence(new SequenceParms().AutoKill(false));
			sequence.Insert(0, HOTween.To(this,0.01f,new TweenParms().Prop("tempEnd",(1)).Ease(EaseType.EaseInOutExpo).OnRewinded(setClosed)));
			
			sequence.Insert(0,HOTween.To(transform,0.8f,new TweenParms().Prop( "localPosition", new Vector3(-600,0,0)).Ease(EaseType.EaseInOutExpo)));
			sequence.Insert(0,HOTween.To(CardTrans,0.8f,new TweenParms().Prop( "localPosition", new Vector3(-45,0,0)).Ease(EaseType.EaseInOutExpo).OnComplete(updateInfo)));
			
			// The slide back in lasts as long as the SwapMenu clip, which updateInfo starts at
			// 0.8s, so the motion and the sound end together.
			sequence.Insert(0.8f,HOTween.To( transform,MenuSounds.instance.SwapMenu.clip.length, new TweenParms().Prop( "localPosition", new Vector3(0,0,0)).Ease(EaseType.EaseOutExpo)));
			sequence.Insert(0.8f,HOTween.To( CardTrans,MenuSounds.instance.SwapMenu.clip.length, new TweenParms().Prop( "localPosition", new Vector3(-300,0,0)).Ease(EaseType.EaseOutExpo)));
			
			// Inserted at the current duration, so it runs after every other tween; e.g. with a
			// 1.2s clip it spans 2.0s to 2.1s and then marks the panel Open.
			sequence.Insert(sequence.duration,HOTween.To(this,0.1f,new TweenParms().Prop("tempEnd",(1)).Ease(EaseType.EaseInOutExpo).OnComplete(setOpen)));
			sequence.Play();
		}
		else
		{
			sequence.Rewind();
			sequence.PlayForward();
		}
	}
	
	
	void setOpen()
	{
		_state = ChallengeCardInfo.state.Open;
	}
	
	void setClosed()
	{
		_state = ChallengeCardInfo.state.Closed;
	}
	
	public void ChangeStage(GameObject go)
	{
		Debug.Log("ChangeStage");
		if(TournamentGarageMgr.instance.MenuBusy)
		{
			return;
		}
		tempButton = go.GetComponent<ChallengeCardStageButton>();
		if(tempButton.code == ChallengeMgr.instance.currentStageNumber)
			return;
		// Unhighlights each of the first four stage buttons that exists and is not disabled;
		// stageButtons must hold at least four entries or the indexing throws.
		if(ChallengeMgr.instance.currentCard.stageButtons[0] && ChallengeMgr.instance.currentCard.stageButtons[0].menuButton.Disabled == false)
		{
			ChallengeMgr.instance.currentCard.stageButtons[0].menuButton.UnHighLight();
		}
		if(ChallengeMgr.instance.currentCard.stageButtons[1] && ChallengeMgr.instance.currentCard.stageButtons[1].menuButton.Disabled == false)
		{
			ChallengeMgr.instance.currentCard.stageButtons[1].menuButton.UnHighLight();
		}
		if(ChallengeMgr.instance.currentCard.stageButtons[2] && ChallengeMgr.instance.currentCard.stageButtons[2].menuButton.Disabled == false)
		{
			ChallengeMgr.instance.currentCard.stageButtons[2].menuButton.UnHighLight();
		}
		if(ChallengeMgr.instance.currentCard.stageButtons[3] && ChallengeMgr.instance.currentCard.stageButtons[3].menuButton.Disabled == false)
		{
			ChallengeMgr.instance.currentCard.stageButtons[3].menuButton.UnHighLight();
		}
		tempButton.menuButton.HighLight();

		if(tempButton.unlocked)
		{
			ChallengeMgr.instance.currentStageNumber = tempButton.code;
			// A newly selected stage starts at its first challenge.
			ChallengeMgr.instance.currentChallengeNumber = 0;
			
			ChallengeMgr.instance.StagePlayed = ChallengeMgr.instance.currentStageNumber;
			
			MenuSounds.instance.SwapMenuBack.Play();
			ReOpen();
		}
		else
		{
			MenuSounds.instance.Padlock.Play();
			DDebugger.Log("Not UNlocked");
			ChallengeMgr.instance.StageLocked(tempButton.code,tempButton.medalTotal,tempButton.medalTarget);
		}
		
	}
	
	public void Show()
	{
		if(_state == ChallengeCardInfo.state.Closed)
		{
			_state = ChallengeCardInfo.state.Moving;
			if(sequence == null)
				ReOpen();
			else
				sequence.PlayForward();
		}
		// This check runs after the Closed branch has already set Moving, so one call never both
		// opens and closes; while Moving, Show does nothing.
		if(_state == ChallengeCardInfo.state.Open)
		{
			_state = ChallengeCardInfo.state.Moving;
			Hide();
			StartCoroutine(ReShow());
			
		}
	}
	
	public void Hide()
	{
		if(sequence != null)
			sequence.PlayBackwards();
	}
	
	IEnumerator ReShow()
	{
		// Polls once per frame until the rewind reaches the start and setClosed runs, then Show
		// plays the panel forward again.
		while(_state != ChallengeCardInfo.state.Closed)
		{
			yield return null;
		}
		Debug.Log("Show");
		Show();
	}
	
	public void updateInfo()
	{
		MenuSounds.instance.SwapMenu.Play();
		ChallengeMgr.instance.addChallengeButtons();
		_ChallengeCardInfo_Challenge.updateInfo();
		// Stage numbers are zero-based, so stage 0 is titled with 1.
		titleLable.text = (Language.Get("CHALLENGE_STAGE", "MAIN_MENU")) + " " + (ChallengeMgr.instance.currentStageNumber+1).ToString();
	}

	public enum state
	{
		Closed = 0,
		Moving = 1,
		Open = 2,
	}
}
