/*
 * Drives a next-match panel that drops in from above and fills in tournament, opponent and pitch
 * details. Start builds one persistent sequence that moves the panel from y = 565 to the origin
 * and fades every label to white. UpdateNow runs when that movement starts. Show plays the
 * sequence forward and Hide plays the same sequence backwards, so Start must run before either is
 * called.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;


public class NextMatchInfo : MonoBehaviour {

	public Tournament _Tournament;
	public TournamentMatch _Match;

	public GameObject TickerTrans;

	public UILabel TournamentSubTitle;
	public GameObject[] Lables;
	Sequence sequence;

	public UILabel teamLable;
		
	public int skill;
	public Transform skillTrans;

	public UILabel PlayStyleLable;

	public UISprite CarSprite;
	public UISprite CarSpecSprite;

	public UISprite pitchSprite;
	public UILabel pitchTypeLable;

	// Use this for initialization
	void Start () 
	{
		// AutoKill is false so the sequence survives after it finishes and Hide can rewind it; an
		// auto-killed sequence could not be played backwards.
		sequence = new Sequence(new SequenceParms().AutoKill(false));
		transform.localPosition = Vector3.up * 565;

		sequence.Insert(0,HOTween.To(transform,0.75f,new TweenParms().Prop("localPosition",Vector3.zero).Ease(EaseType.EaseInOutExpo).OnStart(UpdateNow)));
		// This second tween targets the position the first one already reached, so it only holds
		// the panel still and stretches the sequence to 0.95 s.
		sequence.Insert(0.75f,HOTween.To(transform,0.2f,new TweenParms().Prop("localPosition",Vector3.zero).Ease(EaseType.EaseInOutExpo)));
		foreach(GameObject lable in Lables)
		{
			sequence.Insert(0.25f,HOTween.To(lable.GetComponent<UIColorAnimator>(),0.5f,new TweenParms().Prop("color",Color.white).Ease(EaseType.EaseInOutExpo)));
		}

	}
	
	// Update is called once per frame
	void Update () {
	}

	public void Show()
	{
		sequence.PlayForward();
	}

	public void Hide()
	{
		sequence.PlayBackwards();
	}

	public void UpdateNow()
	{

		// Stage is zero-based and the schedule length is reduced by one, so stage 0 with 5
		// scheduled entries reads "Round 1/4".
		TournamentSubTitle.text = _Tournament.Name +" - Round "+ (TournamentMgr.instance.TournamentStage+1) +"/" + (_Tournament._MatchSchedule.Length - 1);

		// Shows the opponent, which is whichever team of the match is not the player's team.
		if (_Match.Team1 == _Tournament.playersTeam)
		{
			teamLable.text = _Match.Team2.name_long;
		}else
		{
			teamLable.text = _Match.Team1.name_long;
		}
		DDebugger.Log("UPDATE PITCH PICTURE");
		switch(TournamentMgr.instance.SelectedTournament.getStadium())
		{
			// City pitch
		case 0:
			// Random.Range with integers returns 0 to 9, so values below 5 give an even day or
			// night choice; a stadium value outside 0 to 3 leaves the sprite unchanged.
			if (Random.Range(0,10)<5)
			{
				pitchSprite.spriteName = "Bottem_Bar_Button_Picture_Pitch_City";
			}
			else
			{
				pitchSprite.spriteName = "Bottem_Bar_Button_Picture_Pitch_City_Night";
			}
			break;
			// Outdoor dirt
		case 1:
			if (Random.Range(0,10)<5)
			{
				pitchSprite.spriteName = "Bottem_Bar_Button_Picture_Pitch_OutDoor_Dirt_Sunny";
			}
			else
			{
				pitchSprite.spriteName = "Bottem_Bar_Button_Picture_Pitch_OutDoor_Dirt_Night";
			}
			break;
			// Outdoor pitch
		case 2:
			if (Random.Range(0,10)<5)
			{
				pitchSprite.spriteName = "Bottem_Bar_Button_Picture_Pitch_OutDoor_Sunny";
			}
			else
			{
				pitchSprite.spriteName = "Bottem_Bar_Button_Picture_Pitch_OutDoor_Night";
			}
			break;
			// Stadium
		case 3:
			if (Random.Range(0,10)<5)
			{
				pitchSprite.spriteName = "Bottem_Bar_Button_Picture_Stadium_Sunny";
			}
			else
			{
				pitchSprite.spriteName = "Bottem_Bar_Button_Picture_Stadium_Night";
			}
			break;
		}
	}
}
