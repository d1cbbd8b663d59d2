/*
 * Drives a challenge-info panel that drops in from above and fills its labels and sprites from a
 * Challenge. Start builds one reusable HOTween sequence that slides the panel from y 565 to rest
 * while labels, title and sliders fade to white; it ends in setOpen, and playing it backwards ends
 * in setClosed. Show, Hide and the ReShow coroutine use _state (Closed, Moving, Open) to play
 * forward, or to close first and reopen once closed, refreshing the content in between. updateInfo
 * loads the challenge and maps its stadium and mode numbers to sprites, texts and formatted
 * targets, and floatToTime formats seconds as mm:ss:mmm.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class ChallengeGarageInfo : MonoBehaviour {
	
	public GameObject TickerTrans;
	public GameObject[] Lables;
	/// <summary>
	/// Built in Start with AutoKill off, so it survives completion and can be played forwards and
	/// backwards repeatedly.
	/// </summary>
	Sequence sequence;
	
	public UISprite Pitch;
	public UISprite Type;
	public UILabel Description;
	public UILabel Title;
	public UILabel Surface;
	
	public UILabel BestScore;
	public UILabel BestScoreDescription;
	public Transform BestLablesTrans;
	
	public UILabel Target_Gold;
	public UILabel Target_Silver;
	public UILabel Target_Bronze;
	
	public UILabel Prize_Gold;
	public UILabel Prize_Silver;
	public UILabel Prize_Bronze;
	
	public UIColorAnimator slider_Top;
	public UIColorAnimator slider_BG;
	
	public UISprite GoldPass;
	public UISprite SilverPass;
	public UISprite BronzePass;
	
	public state _state;
	
	/// <summary>
	/// Serves only as the target of a 0.75 s tween whose callbacks refresh the info at the start
	/// and mark the panel closed when it is rewound.
	/// </summary>
	public float tempFloat;
	
	public Challenge _challenge;
	
	void Start () {   
		
		sequence = new Sequence(new SequenceParms().AutoKill(false));
		
		
		// Starts 565 units above rest, so the sequence slides the panel down into view.
		transform.localPosition = Vector3.up * 565;
		
		sequence.Insert(0, HOTween.To(this, 0.75f, new TweenParms().Prop ("tempFloat", 23).Ease(EaseType.EaseInOutExpo)	.OnStart(updateInfo)
		                         																										.OnRewinded(setClosed)));
		
		sequence.Insert (0, HOTween.To(transform, 0.75f, new TweenParms().Prop ("localPosition", Vector3.zero).Ease(EaseType.EaseInOutExpo)
			                                                                                          .OnRewinded(updateInfo)));
		// Tweens toward the position already reached, adding 0.2 s of hold that extends the
		// sequence to 0.95 s.
		sequence.Insert (0.75f, HOTween.To(transform, 0.2f, new TweenParms().Prop ("localPosition", Vector3.zero).Ease(EaseType.EaseInOutExpo)));
		
		
		foreach(GameObject k in Lables)
		{
			if (k != null)
			{
				// Null entries are skipped; each label must carry a UIColorAnimator.
				sequence.Insert (0.25f, HOTween.To (k.GetComponent <UIColorAnimator>(), 0.5f, new TweenParms ().Prop ("color", Color.white).Ease(EaseType.EaseInOutExpo)));
			}
		}
		sequence.Insert (0.25f, HOTween.To (Title.GetComponent <UIColorAnimator>(), 0.5f, new TweenParms ().Prop ("color", Color.white).Ease(EaseType.EaseInOutExpo)));
	
		sequence.Insert (0.35f, HOTween.To (slider_BG, 0.5f, new TweenParms ().Prop ("color", Color.white).Ease(EaseType.EaseInOutExpo)));
		// setOpen runs when this fade completes at 0.35 + 0.5 = 0.85 s, a little before the 0.95 s
		// end of the sequence.
		sequence.Insert (0.35f, HOTween.To (slider_Top, 0.5f, new TweenParms ().Prop ("color", Color.white).Ease(EaseType.EaseInOutExpo)
																										   .OnComplete (setOpen)));
		
	
		
	}
	
	void setOpen()
	{
		_state = state.Open;
	}
	
	void setClosed()
	{
		updateInfo ();
		_state = state.Closed;
		
	}
	
	/// <summary>
	/// Closed switches to Moving and plays forward. Because the state is already Moving, the second
	/// check cannot fire in the same call, and calls made while Moving are ignored.
	/// </summary>
	public void Show()
	{
		if(_state == state.Closed)
		{
			_state = state.Moving;
			sequence.PlayForward();
			
		}
		
		if (_state == state.Open)
		{
			_state = state.Moving;
			Hide();
			StartCoroutine(ReShow());
			
		}
	}
	
	/// <summary>
	/// Leaves _state unchanged; it becomes Closed only when the rewind reaches setClosed.
	/// </summary>
	public void Hide()
	{
		sequence.PlayBackwards();
	}
	
	/// <summary>
	/// Polls once per frame until the rewind has set Closed, then calls Show again, so an open
	/// panel closes and reopens with refreshed content.
	/// </summary>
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
		// Loads the challenge before any of its values are read.
		_challenge.LOAD();
		
		
		// Stadiums 1 to 9 are mapped; any other value leaves the previous sprite and surface text
		// in place.
		switch (_challenge.getStadium())
		{
			case 1:
				Pitch.spriteName = "Bottem_Bar_Button_Picture_Pitch_City";
			break;
			case 2:
				Pitch.spriteName = "Bottem_Bar_Button_Picture_Pitch_City_Night";
			break;
			case 3:
				Pitch.spriteName = "Bottem_Bar_Button_Picture_Pitch_OutDoor_Dirt_Sunny";
			break;
			case 4:
			Pitch.spriteName = "Bottem_Bar_Button_Picture_Pitch_OutDoor_Dirt_Night";
			break;
			case 5:
				Pitch.spriteName = "Bottem_Bar_Button_Picture_Pitch_OutDoor_Sunny";
			break;
			case 6:
				Pitch.spriteName = "Bottem_Bar_Button_Picture_Pitch_OutDoor_Night";
			break;
			case 7:
				Pitch.spriteName = "Bottem_Bar_Button_Picture_Stadium_Sunny";
			break;
			case 8:
				Pitch.spriteName = "Bottem_Bar_Button_Picture_Stadium_Night";
			break;
			case 9:
				Pitch.spriteName = "Bottem_Bar_Button_Picture_Dock";
			break;
		}
		
		switch (_challenge.getStadium())
		{
		case 1:
			Surface.text = "Asphalt";
			break;
		case 2:
			Surface.text = "Asphalt";
			break;
		case 3:
			Surface.text = "Dirt";
			break;
		case 4:
			Surface.text = "Dirt";
			break;
		case 5:
			Surface.text = "Grass";
			break;
		case 6:
			Surface.text = "Grass";
			break;
		case 7:
			Surface.text = "Grass";
			break;
		case 8:
			Surface.text = "Grass";
			break;
		case 9:
			Surface.text = "Concrete";
			break;
		}
		
		// Type sprites cover modes 1 to 4 only, while the title and best-score texts below cover
		// modes 1 to 6.
		switch (_challenge.getChallengeMode())
		{
			case 1:
				Type.spriteName = "Bottem_Bar_Button_ChallengeType_Time";
			break;
			case 2:
			Type.spriteName = "Bottem_Bar_Button_ChallengeType_Attack";
			break;
			case 3:
			Type.spriteName = "Bottem_Bar_Button_ChallengeType_Defence";
			break;
			case 4:
			Type.spriteName = "Bottem_Bar_Button_ChallengeType_Match";
			break;
		}
		
		switch (_challenge.getChallengeMode())
		{
		case 1:
			Title.text = Language.Get ("TIME_ATTACK_CHALLENGE", "MAIN_MENU");
			break;
		case 2:
			Title.text = Language.Get ("GOAL_ATTACK_CHALLENGE", "MAIN_MENU");
			break;
		case 3:
			Title.text = Language.Get ("CANNON_DEFENCE_CHALLENGE", "MAIN_MENU");
			break;
		case 4:
			Title.text = Language.Get ("H2H_CHALLENGE", "MAIN_MENU");
			break;
		case 5:
			Title.text = Language.Get ("MULTI_BALL_CHALLENGE", "MAIN_MENU");
			break;
		case 6:
			Title.text = Language.Get ("BALL_SORTER_CHALLENGE", "MAIN_MENU");
			break;
		}
		
		
		// For a mode outside 1 to 6 this stays empty.
		string BestDes = string.Empty;
		switch (_challenge.getChallengeMode())
		{
		case 1:
			BestDes = Language.Get ("YOUR_BEST_TIME", "MAIN_MENU")+" : ";
			break;
		case 2:
			BestDes = Language.Get ("MOST_GOALS_SCORED", "MAIN_MENU")+" : ";
			break;
		case 3:
			BestDes = Language.Get ("MOST_BALLS_SAVED", "MAIN_MENU")+" : ";
			break;
		case 4:
			BestDes = Language.Get ("BEST_GOAL_DIFFERENCE", "MAIN_MENU")+" : ";
			break;
		case 5:
			BestDes = Language.Get ("YOUR_BEST_TIME", "MAIN_MENU")+" : ";
			break;
		case 6:
			BestDes = Language.Get ("YOUR_BEST_TIME", "MAIN_MENU")+" : ";
			break;
		}
		Type.MakePixelPerfect();
		Description.text = _challenge.Description;
		
		string tempScore = string.Empty;
		// Mode 1 is shown as a time and modes 2 to 4 are truncated to integers. Modes 5 and 6 get
		// no score text and keep the old target labels.
		switch (_challenge.getChallengeMode())
		{
			case 1:
				tempScore = floatToTime(_challenge.BestScore);
			break;
			case 2:
				tempScore = ((int)_challenge.BestScore).ToString();
			break;
			case 3:
				tempScore = ((int)_challenge.BestScore).ToString();
			break;
			case 4:
				tempScore = ((int)_challenge.BestScore).ToString();
			break;
		}
		
		BestScoreDescription.text = BestDes+(tempScore);
		
		//Prize Banks
		Prize_Gold.text = "$"+_challenge._CashPrizes.Gold;
		Prize_Silver.text = "$"+_challenge._CashPrizes.Silver;
		Prize_Bronze.text = "$"+_challenge._CashPrizes.Bronze;
		
		// A passed medal is shown in white; one not yet passed is made fully transparent.
		if(_challenge.passedGold == false)
		{
			GoldPass.color = Color.clear;
		}
		else
		{
			GoldPass.color = Color.white;
		}
		
		if (_challenge.passedSilver == false)
		{
			SilverPass.color = Color.clear;
		}
		else
		{
			SilverPass.color = Color.white;
		}
		
		if (_challenge.passedBronze == false)
		{
			BronzePass.color = Color.clear;
		}
		else
		{
			BronzePass.color = Color.white;
		}
		
		
		
		
		switch (_challenge.getChallengeMode())
		{
		case 1:
			Target_Gold.text = floatToTime(_challenge._PrizeTargets.Gold);
			Target_Silver.text = floatToTime(_challenge._PrizeTargets.Silver);
			Target_Bronze.text = floatToTime(_challenge._PrizeTargets.Bronze);
			break;
		case 2:
			Target_Gold.text = (_challenge._PrizeTargets.Gold).ToString();
			Target_Silver.text = (_challenge._PrizeTargets.Silver).ToString();
			Target_Bronze.text = (_challenge._PrizeTargets.Bronze).ToString();
			break;
		case 3:
			Target_Gold.text = (_challenge._PrizeTargets.Gold).ToString();
			Target_Silver.text = (_challenge._PrizeTargets.Silver).ToString();
			Target_Bronze.text = (_challenge._PrizeTargets.Bronze).ToString();
			break;
		case 4:
			Target_Gold.text = (_challenge._PrizeTargets.Gold).ToString();
			Target_Silver.text = (_challenge._PrizeTargets.Silver).ToString();
			Target_Bronze.text = (_challenge._PrizeTargets.Bronze).ToString();
			break;
		}
	}

	
	/// <summary>
	/// Negative times return all zeros. For 75.5: minutes = floor(75.5/60) = 1, seconds =
	/// floor(15.5) = 15, Ms = floor(15500 - 15000) = 500, giving "01:15:500".
	/// </summary>
	string floatToTime(float time)
	{
		if (time < 0)
		{
			return ("00:00:000");
		}
		
		int minutes = Mathf.FloorToInt (time* 0.01666666666666666666666f);
		
		int seconds = Mathf.FloorToInt(time - (minutes*60));
		int Ms = Mathf.FloorToInt((time - (minutes*60))*1000 - (seconds * 1000));
		
		string minutesSTR;
		string secondsSTR;
		string msSTR;
		
		if (minutes < 10)
		{
			minutesSTR = "0"+minutes.ToString();
		}
		else
		{
			minutesSTR = minutes.ToString();
		}
		
		if (seconds < 10)
		{
			secondsSTR = "0"+seconds.ToString();
		}
		else
		{
			secondsSTR = seconds.ToString();
		}
		
		// Pads milliseconds to three digits, so 7 becomes "007" and 42 becomes "042".
		if (Ms < 100)
		{
			if (Ms < 10)
			{
				msSTR = "00"+Ms.ToString();
			}
			else
			{
				msSTR = "0"+Ms.ToString();
			}
		}
		else
		{
			msSTR = Ms.ToString();
		}
		
		return minutesSTR+":"+secondsSTR+":"+msSTR;
		
	}
	
	public enum state {Closed, Moving, Open}
}
