/*
 * Drives the challenge detail panel, which fades every label and sprite out, rewrites their
 * content while they are invisible, then fades them back in one after another. ChangeChallenge
 * stores the chosen button's code in ChallengeMgr and replays the fade. updateInfo reads the
 * current challenge from ChallengeMgr and fills in the title, best result, medal targets, coin
 * prizes and tick sprites according to the challenge mode. As in the stage panel, marker tweens on
 * tempEnd set _state to Closed on rewind and to Open on completion, and Show, Hide and ReShow use
 * that state.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class ChallengeCardInfo_Challenge : MonoBehaviour 
{
	/// <summary>
	/// Animated only so the marker tweens have a target.
	/// </summary>
	public float tempEnd;
	public state _state;
	Sequence sequence;
	
	public UILabel titleLable;
	public UILabel bestLable;
	public UILabel bestScoreLable;
	
	public UILabel GoldTargetLable;
	public UILabel SilverTargetLable;
	public UILabel BronzeTargetLable;
	
	public UILabel GoldPrizeLable;
	public UILabel SilverPrizeLable;
	public UILabel BronzePrizeLable;
	
	public UISprite GoldMedal;
	public UISprite SilverMedal;
	public UISprite BronzeMedal;
	
	public UISprite GoldTick;
	public UISprite SilverTick;
	public UISprite BronzeTick;

	public UISprite GoldCoin;
	public UISprite SilverCoin;
	public UISprite BronzeCoin;
	
	public UITable GoldTable;
	public UITable SilverTable;
	public UITable BronzeTable;
	
	public Transform CardTrans;

	ChallengeCardChallengeButton tempButton;

	void Awake()
	{
		// Looks up the object tagged ChallengeMgr and, when it is found, points the static
		// ChallengeMgr.instance at its component; when nothing is found the instance is left
		// unchanged.
		GameObject searchGO = (GameObject)GameObject.FindGameObjectWithTag("ChallengeMgr");
		if(searchGO)
		{
			ChallengeMgr.instance = (ChallengeMgr)(searchGO.GetComponent<ChallengeMgr>());
		}
		searchGO = null;
	}
	
	void ReOpen()
	{
		if(sequence == null)
		{
			sequence = new Sequence(new SequenceParms().AutoKill(false));
			// A near-instant marker tween whose OnRewinded callback marks the panel Closed once
			// Hide has played the sequence all the way back.
			sequence.Insert(0, HOTween.To(this,0.01f,new TweenParms().Prop("tempEnd",(1)).Ease(EaseType.EaseInOutExpo).OnRewinded(setClosed)));
			
			// Each fade-out starts at 0 and lasts title_fade_time; each fade-in lasts
			// title_target_time and starts at title_fade_time plus a delay that grows by
			// delay_inbetween, which gives a staggered reveal.
			float title_target_time = 0.5f;
			float title_fade_time = 0.4f;
			
			float seq_pos = 0;
			float delay = 0.05f;
			float delay_inbetween = 0.02f;
			
			// Only the title's fade-out triggers updateInfo, at 0.4s, when all elements have
			// become fully clear, so the new text appears without a visible jump.
			sequence.Insert(seq_pos,HOTween.To(titleLable,title_fade_time,new TweenParms().Prop("color",Color.clear).Ease(EaseType.Linear).OnComplete(updateInfo)));
			// The title fades in at 0.45s; later elements follow at 0.47s, 0.49s, 0.51s and so on.
			sequence.Insert(title_fade_time+delay,HOTween.To(titleLable,title_target_time,new TweenParms().Prop("color",Color.white).Ease(EaseType.Linear)));
			delay += delay_inbetween;
			
			sequence.Insert(seq_pos,HOTween.To(bestLable,title_fade_time,new TweenParms().Prop("color",Color.clear).Ease(EaseType.Linear)));
			sequence.Insert(title_fade_time+delay,HOTween.To(bestLable,title_target_time,new TweenParms().Prop("color",Color.white).Ease(EaseType.Linear)));
			delay += delay_inbetween;
			sequence.Insert(seq_pos,HOTween.To(bestScoreLable,title_fade_time,new TweenParms().Prop("color",Color.clear).Ease(EaseType.Linear)));
			sequence.Insert(title_fade_time+delay,HOTween.To(bestScoreLable,title_target_time,new TweenParms().Prop("color",Color.white).Ease(EaseType.Linear)));
			delay += delay_inbetween;
			
			sequence.Insert(seq_pos,HOTween.To(GoldTargetLable,title_fade_time,new TweenParms().Prop("color",Color.clear).Ease(EaseType.Linear)));
			sequence.Insert(title_fade_time+delay,HOTween.To(GoldTargetLable,title_target_time,new TweenParms().Prop("color",Color.white).Ease(EaseType.Linear)));
			delay += delay_inbetween;
			sequence.Insert(seq_pos,HOTween.To(GoldPrizeLable,title_fade_time,new TweenParms().Prop("color",Color.clear).Ease(EaseType.Linear)));
			// There is no delay step between the prize label and the coin, so both fade in
			// together at 0.53s; the same pairing repeats for silver at 0.61s and bronze at 0.69s.
			sequence.Insert(title_fade_time+delay,HOTween.To(GoldPrizeLable,title_target_time,new TweenParms().Prop("color",Color.white).Ease(EaseType.Linear)));
			
			sequence.Insert(seq_pos,HOTween.To(GoldCoin,title_fade_time,new TweenParms().Prop("color",Color.clear).Ease(EaseType.Linear)));
			sequence.Insert(title_fade_time+delay,HOTween.To(GoldCoin,title_target_time,new TweenParms().Prop("color",Color.white).Ease(EaseType.Linear)));
			
			
			delay += delay_inbetween;
			sequence.Insert(seq_pos,HOTween.To(GoldMedal,title_fade_time,new TweenParms().Prop("color",Color.clear).Ease(EaseType.Linear)));
			sequence.Insert(title_fade_time+delay,HOTween.To(GoldMedal,title_target_time,new TweenParms().Prop("color",Color.white).Ease(EaseType.Linear)));
			delay += delay_inbetween;
			sequence.Insert(seq_pos,HOTween.To(GoldTick,title_fade_time,new TweenParms().Prop("color",Color.clear).Ease(EaseType.Linear)));
			sequence.Insert(title_fade_time+delay,HOTween.To(GoldTick,title_target_time,new TweenParms().Prop("color",Color.white).Ease(EaseType.Linear)));
			
			delay += delay_inbetween;
			sequence.Insert(seq_pos,HOTween.To(SilverTargetLable,title_fade_time,new TweenParms().Prop("color",Color.clear).Ease(EaseType.Linear)));
			sequence.Insert(title_fade_time+delay,HOTween.To(SilverTargetLable,title_target_time,new TweenParms().Prop("color",Color.white).Ease(EaseType.Linear)));
			delay += delay_inbetween;
			sequence.Insert(seq_pos,HOTween.To(SilverPrizeLable,title_fade_time,new TweenParms().Prop("color",Color.clear).Ease(EaseType.Linear)));
			sequence.Insert(title_fade_time+delay,HOTween.To(SilverPrizeLable,title_target_time,new TweenParms().Prop("color",Color.white).Ease(EaseType.Linear)));
			
			sequence.Insert(seq_pos,HOTween.To(SilverCoin,title_fade_time,new TweenParms().Prop("color",Color.clear).Ease(EaseType.Linear)));
			sequence.Insert(title_fade_time+delay,HOTween.To(SilverCoin,title_target_time,new TweenParms().Prop("color",Color.white).Ease(EaseType.Linear)));
			
			delay += delay_inbetween;
			sequence.Insert(seq_pos,HOTween.To(SilverMedal,title_fade_time,new TweenParms().Prop("color",Color.clear).Ease(EaseType.Linear)));
			sequence.Insert(title_fade_time+delay,HOTween.To(SilverMedal,title_target_time,new TweenParms().Prop("color",Color.white).Ease(EaseType.Linear)));
			delay += delay_inbetween;
			sequence.Insert(seq_pos,HOTween.To(SilverTick,title_fade_time,new TweenParms().Prop("color",Color.clear).Ease(EaseType.Linear)));
			sequence.Insert(title_fade_time+delay,HOTween.To(SilverTick,title_target_time,new TweenParms().Prop("color",Color.white).Ease(EaseType.Linear)));
			
			delay += delay_inbetween;
			sequence.Insert(seq_pos,HOTween.To(BronzeTargetLable,title_fade_time,new TweenParms().Prop("color",Color.clear).Ease(EaseType.Linear)));
			sequence.Insert(title_fade_time+delay,HOTween.To(BronzeTargetLable,title_target_time,new TweenParms().Prop("color",Color.white).Ease(EaseType.Linear)));
			delay += delay_inbetween;
			sequence.Insert(seq_pos,HOTween.To(BronzePrizeLable,title_fade_time,new TweenParms().Prop("color",Color.clear).Ease(EaseType.Linear)));
			sequence.Insert(title_fade_time+delay,HOTween.To(BronzePrizeLable,title_target_time,new TweenParms().Prop("color",Color.white).Ease(EaseType.Linear)));
			
			sequence.Insert(seq_pos,HOTween.To(BronzeCoin,title_fade_time,new TweenParms().Prop("color",Color.clear).Ease(EaseType.Linear)));
			sequence.Insert(title_fade_time+delay,HOTween.To(BronzeCoin,title_target_time,new TweenParms().Prop("color",Color.white).Ease(EaseType.Linear)));
			
			delay += delay_inbetween;
			sequence.Insert(seq_pos,HOTween.To(BronzeMedal,title_fade_time,new TweenParms().Prop("color",Color.clear).Ease(EaseType.Linear)));
			sequence.Insert(title_fade_time+delay,HOTween.To(BronzeMedal,title_target_time,new TweenParms().Prop("color",Color.white).Ease(EaseType.Linear)));
			delay += delay_inbetween;
			sequence.Insert(seq_pos,HOTween.To(BronzeTick,title_fade_time,new TweenParms().Prop("color",Color.clear).Ease(EaseType.Linear)));
			// The last fade-in starts at 0.73s and ends at 1.23s.
			sequence.Insert(title_fade_time+delay,HOTween.To(BronzeTick,title_target_time,new TweenParms().Prop("color",Color.white).Ease(EaseType.Linear)));
			
			// Appended after the last fade-in, so setOpen fires at about 1.33s.
			sequence.Insert(sequence.duration,HOTween.To(this,0.1f,new TweenParms().Prop("tempEnd",(1)).Ease(EaseType.Linear).OnComplete(setOpen)));
			sequence.Play();
		}
		else
		{
			// Replaying from the start reruns the fade-out and, with it, updateInfo for the newly
			// chosen challenge.
			sequence.Rewind();
			sequence.Play();
		}
	}
	
	void setOpen()
	{
		_state = ChallengeCardInfo_Challenge.state.Open;
	}
	
	void setClosed()
	{
		_state = ChallengeCardInfo_Challenge.state.Closed;
	}
	
	
	
	public void ChangeChallenge(GameObject go)
	{
		tempButton = go.GetComponent<ChallengeCardChallengeButton>();
		
		if(ChallengeMgr.instance.currentChallengeNumber != tempButton.code)
		{
			// Unlike the stage buttons, these are unhighlighted without checking Disabled;
			// challengeButtons needs at least four entries.
			if(ChallengeMgr.instance.currentCard.challengeButtons[0])
			{
				ChallengeMgr.instance.currentCard.challengeButtons[0].menuButton.UnHighLight();
			}
			if(ChallengeMgr.instance.currentCard.challengeButtons[1])
			{
				ChallengeMgr.instance.currentCard.challengeButtons[1].menuButton.UnHighLight();
			}
			if(ChallengeMgr.instance.currentCard.challengeButtons[2])
			{
				ChallengeMgr.instance.currentCard.challengeButtons[2].menuButton.UnHighLight();
			}
			if(ChallengeMgr.instance.currentCard.challengeButtons[3])
			{
				ChallengeMgr.instance.currentCard.challengeButtons[3].menuButton.UnHighLight();
			}
			tempButton.menuButton.HighLight();
			// Stored before ReOpen, so updateInfo, which fires in the middle of the sequence,
			// reads the new challenge.
			ChallengeMgr.instance.currentChallengeNumber = tempButton.code;
			ReOpen();
		}
	}
	
	public void Show()
	{
		if(_state == ChallengeCardInfo_Challenge.state.Closed)
		{
			_state = ChallengeCardInfo_Challenge.state.Moving;
			sequence.PlayForward();
		}
		// Checked after the Closed branch has switched _state to Moving, so a Closed panel only
		// opens; a Moving panel ignores Show.
		if(_state == ChallengeCardInfo_Challenge.state.Open)
		{
			_state = ChallengeCardInfo_Challenge.state.Moving;
			Hide();
			StartCoroutine(ReShow());
			
		}
	}
	
	public void Hide()
	{
		// Playing backwards reaches the start, where the first tween's OnRewinded sets Closed.
		sequence.PlayBackwards();
	}
	
	IEnumerator ReShow()
	{
		// Waits frame by frame for the reverse play to finish, then calls Show, which now finds
		// Closed and plays forward.
		while(_state != ChallengeCardInfo_Challenge.state.Closed){
			yield return null;
		}
		Show();
	}
	
	/// <summary>
	/// Also called directly from ChallengeCardInfo.updateInfo after a stage change. Modes 1 to 6
	/// are handled; any other mode leaves the title text unchanged and the best caption empty.
	/// </summary>
	public void updateInfo()
	{
		Challenge newChallenge = ChallengeMgr.instance.GetChallenge();
		switch(newChallenge.getChallengeMode())
		{
			case(1):
			{
				titleLable.text = (Language.Get("TIME_ATTACK_CHALLENGE", "MAIN_MENU"));
				break;
			}
			case(2):
			{
				titleLable.text = (Language.Get("GOAL_ATTACK_CHALLENGE", "MAIN_MENU"));
				break;
			}
			case(3):
			{
				titleLable.text = (Language.Get("CANNON_DEFENCE_CHALLENGE", "MAIN_MENU"));
				break;
			}
			case(4):
			{
				titleLable.text = (Language.Get("H2H_CHALLENGE", "MAIN_MENU"));
				break;
			}
			case(5):
			{
				titleLable.text = (Language.Get("MULTI_BALL_CHALLENGE", "MAIN_MENU"));
				break;
			}
			case(6):
			{
				titleLable.text = (Language.Get("BALL_SORTER_CHALLENGE", "MAIN_MENU"));
				break;
			}
		}
		
		string best_text = string.Empty;

		// Modes 1, 5 and 6 share the same best-time caption.
		switch(newChallenge.getChallengeMode())
		{
		case(1):
		{
			best_text = Language.Get("YOUR_BEST_TIME", "MAIN_MENU") + " : ";
			break;
		}
		case(2):
		{
			best_text = Language.Get("MOST_GOALS_SCORED", "MAIN_MENU") + " : ";
			break;
		}
		case(3):
		{
			best_text = Language.Get("MOST_BALLS_SAVED", "MAIN_MENU") + " : ";
			break;
		}
		case(4):
		{
			best_text = Language.Get("BEST_GOAL_DIFFERENCE", "MAIN_MENU") + " : ";
			break;
		}
		case(5):
		{
			best_text = Language.Get("YOUR_BEST_TIME", "MAIN_MENU") + " : ";
			break;
		}
		case(6):
		{
			best_text = Language.Get("YOUR_BEST_TIME", "MAIN_MENU") + " : ";
			break;
		}
		}

		bestLable.text = best_text;
		
		// An unplayed challenge shows "--" instead of a score.
		if(newChallenge.getPlayed() == false)
		{
			bestScoreLable.text = "--";
		}
		else
		{
			// Modes 1, 5 and 6 are formatted by floatToTime; modes 2, 3 and 4 show the best value
			// rounded down, e.g. 7.9 shows 7.
			switch(newChallenge.getChallengeMode())
			{
				case(1):
				{
					bestScoreLable.text = floatToTime(newChallenge.getBest());
					break;
				}
				case(2):
				{
					bestScoreLable.text = Mathf.FloorToInt(newChallenge.getBest()).ToString();
					break;
				}
				case(3):
				{
					bestScoreLable.text = Mathf.FloorToInt(newChallenge.getBest()).ToString();
					break;
				}
				case(4):
				{
					bestScoreLable.text = Mathf.FloorToInt(newChallenge.getBest()).ToString();
					break;
				}
				case(5):
				{
					bestScoreLable.text = floatToTime(newChallenge.getBest());
					break;
				}
				case(6):
				{
					bestScoreLable.text = floatToTime(newChallenge.getBest());
					break;
				}
			}
		}
		
		// The best score's text width changes, so its parent's UITable, which must exist, is told
		// to lay out again.
		bestScoreLable.gameObject.transform.parent.gameObject.GetComponent<UITable>().repositionNow = true;
		
		switch(newChallenge.getChallengeMode())
		{
			case(1):
			{
				GoldTargetLable.text = floatToTime(newChallenge._PrizeTargets.Gold);
				SilverTargetLable.text = floatToTime(newChallenge._PrizeTargets.Silver);
				BronzeTargetLable.text = floatToTime(newChallenge._PrizeTargets.Bronze);
				break;
			}
			case(2):
			{
				GoldTargetLable.text = Mathf.FloorToInt(newChallenge._PrizeTargets.Gold).ToString();
				SilverTargetLable.text = Mathf.FloorToInt(newChallenge._PrizeTargets.Silver).ToString();
				BronzeTargetLable.text = Mathf.FloorToInt(newChallenge._PrizeTargets.Bronze).ToString();
				break;
			}
			case(3):
			{
				GoldTargetLable.text = Mathf.FloorToInt(newChallenge._PrizeTargets.Gold).ToString();
				SilverTargetLable.text = Mathf.FloorToInt(newChallenge._PrizeTargets.Silver).ToString();
				BronzeTargetLable.text = Mathf.FloorToInt(newChallenge._PrizeTargets.Bronze).ToString();
				break;
			}
			case(4):
			{
				// Mode 4 shows a win margin for gold, e.g. a gold target of 2 reads "WIN +2",
				// while silver and bronze show fixed text.
				GoldTargetLable.text = ("WIN +")+newChallenge._PrizeTargets.Gold.ToString();
				SilverTargetLable.text = ("WIN");
				BronzeTargetLable.text = ("DRAW");
				break;
			}
			case(5):
			{
				GoldTargetLable.text = floatToTime(newChallenge._PrizeTargets.Gold);
				SilverTargetLable.text = floatToTime(newChallenge._PrizeTargets.Silver);
				BronzeTargetLable.text = floatToTime(newChallenge._PrizeTargets.Bronze);
				break;
			}
			case(6):
			{
				GoldTargetLable.text = floatToTime(newChallenge._PrizeTargets.Gold);
				SilverTargetLable.text = floatToTime(newChallenge._PrizeTargets.Silver);
				BronzeTargetLable.text = floatToTime(newChallenge._PrizeTargets.Bronze);
				break;
			}
		}

		// Each cash prize is prefixed with x, e.g. 500 becomes "x500".
		GoldPrizeLable.text = "x"+newChallenge._CashPrizes.Gold.ToString();
		SilverPrizeLable.text = "x"+newChallenge._CashPrizes.Silver.ToString();
		BronzePrizeLable.text = "x"+newChallenge._CashPrizes.Bronze.ToString();

		// For a played challenge each medal gets a tick or a cross depending on whether it was
		// passed; an unplayed challenge uses the sprite name "NOTHING".
		if(newChallenge.getPlayed())
		{
			if(newChallenge.getPassedGold())
			{
				GoldTick.spriteName = "tick";
			}
			else
			{
				GoldTick.spriteName = "cross";
			}
			
			if(newChallenge.getPassedSilver())
			{
				SilverTick.spriteName = "tick";
			}
			else
			{
				SilverTick.spriteName = "cross";
			}
			if(newChallenge.getPassedBronze())
			{
				BronzeTick.spriteName = "tick";
			}
			else
			{
				BronzeTick.spriteName = "cross";
			}
		}
		else
		{
			GoldTick.spriteName = "NOTHING";
			SilverTick.spriteName = "NOTHING";
			BronzeTick.spriteName = "NOTHING";
		}
		
		// Reposition the medal rows because their label and sprite contents have just changed.
		GoldTable.repositionNow = true;
		SilverTable.repositionNow = true;
		BronzeTable.repositionNow = true;
	}

	/// <summary>
	/// Formats seconds as minutes:seconds:milliseconds, with seconds padded to two digits,
	/// milliseconds to three and minutes unpadded; e.g. 75.25 gives minutes 1, seconds 15 and
	/// milliseconds 250, and returns "1:15:250".
	/// </summary>
	string floatToTime(float time)
	{
		// Negative times return a fixed zero string with a leading space.
		if(time < 0)
		{
			return " 0:00:000";
		}
		int minutes = Mathf.FloorToInt(time*(1f/60f));
		int seconds = Mathf.FloorToInt(time-(minutes*60));
		// Subtracting seconds*1000 from the scaled remainder keeps only the fractional part,
		// floored to whole milliseconds.
		int miliseconds = Mathf.FloorToInt(((time-(minutes*60))*1000)-seconds*1000);

		string minutesString = string.Empty;
		string secondsString = string.Empty;
		string milisecondsString = string.Empty;
		
		minutesString = minutes.ToString();
		if(seconds < 10)
		{
			secondsString = "0"+seconds.ToString();
		}
		else
		{
			secondsString = seconds.ToString();
		}
		// Pads to three digits: 7 becomes "007" and 42 becomes "042".
		if(miliseconds < 100)
		{
			if(miliseconds < 10)
			{
				milisecondsString = "00"+miliseconds.ToString();
			}
			else
			{
				milisecondsString = "0"+miliseconds.ToString();
			}
		}
		else
		{
			milisecondsString = miliseconds.ToString();
		}
		return minutesString+":"+secondsString+":"+milisecondsString;
	}

	/// <summary>
	/// Closed means fully rewound, Moving lasts from a Show call until setOpen or setClosed runs,
	/// and Open follows the final marker.
	/// </summary>
	public enum state
	{
		Closed = 0,
		Moving = 1,
		Open = 2,
	}
}
