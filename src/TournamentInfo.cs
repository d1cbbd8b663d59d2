/*
 * Slides a tournament info panel in and out with one reusable HOTween sequence, and fills it with
 * the tournament's teams, difficulty, pitch, surface, match count, match length and prize. From
 * Closed, Show plays the sequence forward. From Open, Show rewinds it and waits in ReShow until
 * the rewind callback marks it Closed, then plays it forward again. While the state is Moving,
 * Show does nothing. The content is refreshed when forward play starts and again when the slide is
 * rewound.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class TournamentInfo : MonoBehaviour {

	/// <summary>
	/// Closed and Open are set only by sequence callbacks, and Show sets Moving, so further Show
	/// calls are ignored until the animation ends.
	/// </summary>
	public enum state
	{
		Closed,
		Moving,
		Open,

	}

	/// <summary>
	/// Has no visual use; its tweens carry the sequence's start, rewind and completion callbacks.
	/// </summary>
	[HideInInspector]
	public float tempFloat;
	public GameObject TickerTrans;
	public GameObject[] Lables;
	
	/// <summary>
	/// Built once in Start with AutoKill off, so it survives completion and can be played backwards
	/// and forwards repeatedly.
	/// </summary>
	private Sequence sequence;

	public UISprite Pitch;

	public UILabel Title;
	public UILabel SubTitle;
	public UILabel Surface;

	public Transform TeamsHookTrans;
	public GameObject TeamBar_Prefab;

	public UILabel NumberOfGames;
	public UILabel MatchLenght;
	public UILabel PrizeMoney;

	public UIScrollBar bar;

	public state _state;

	public Tournament tournament;

	public UIScrollBar scroller;

	public Transform DifficultyList;



	void Start()
	{
		this.sequence = new Sequence(new SequenceParms().AutoKill(false));
		
		GameObject gameObject = base.gameObject;
		// The panel starts 565 units above its rest position, and the slide brings it down to the
		// origin.
		this.transform.localPosition = Vector3.up * 565f;
		
		
		// Spans 0 to 0.75s. OnStart refreshes the content as forward play begins, and OnRewinded
		// marks the panel Closed once Hide has rewound the whole sequence, which is what ReShow
		// waits for.
		this.sequence.Insert(0f, HOTween.To(this, 0.75f, new TweenParms().Prop("tempFloat", 2f).Ease(EaseType.EaseInOutExpo).OnStart(new TweenDelegate.TweenCallback(this.updateInfo)).OnRewinded(new TweenDelegate.TweenCallback(this.setClosed))));
		this.sequence.Insert(0f, HOTween.To(gameObject.transform, 0.75f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInOutExpo).OnRewinded(new TweenDelegate.TweenCallback(this.updateInfo))));
		// A tween from zero to zero that only holds the panel in place, extending the sequence to
		// 0.95s.
		this.sequence.Insert(0.75f, HOTween.To(gameObject.transform, 0.2f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInOutExpo)));
		
		foreach(GameObject go in Lables)
		{
			if (go != null)
			{
				this.sequence.Insert(0.25f, HOTween.To(go.GetComponent<UIColorAnimator>(), 0.5f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo)));
			}
		}
		
		this.sequence.Insert(0.25f, HOTween.To(this.Title.GetComponent<UIColorAnimator>(), 0.5f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo)));
		// Ends at 0.85s, where setOpen marks the panel Open, slightly before the sequence ends at
		// 0.95s.
		this.sequence.Insert(0.35f, HOTween.To(this, 0.5f, new TweenParms().Prop("tempFloat", 1).Ease(EaseType.EaseInOutExpo).OnComplete(new TweenDelegate.TweenCallback(this.setOpen))));
	}

	private void setOpen()
	{
		_state = state.Open;
	}

	private void setClosed()
	{
		_state = state.Closed;
	}


	public void Show()
	{
		if(_state == state.Closed)
		{
			_state = state.Moving;
			this.sequence.PlayForward();
		}

		// Checked after the Closed branch has already changed the state to Moving, so at most one
		// branch runs per call.
		if(_state == state.Open)
		{
			_state = state.Moving;
			Hide();
			StartCoroutine(ReShow());
		}
	}

	public void Hide()
	{
		this.sequence.PlayBackwards();
	}

	IEnumerator ReShow()
	{
		// setClosed, called when the rewind reaches the start, ends this wait.
		while(_state != state.Closed)
		{
			yield return null;
		}
		Show();
	}


	public void updateInfo()
	{
		StartCoroutine(updateInfo2());
	}
	public IEnumerator updateInfo2()
	{
		// Destroy is deferred, so the old bars stay in the hierarchy until the frame ends; the
		// wait below lets them go before new bars are added and the grid repositions.
		for (int i = 0; i < TeamsHookTrans.childCount; i++)
		{
			Destroy(TeamsHookTrans.GetChild(i).gameObject);
		}

		TeamsHookTrans.GetComponent<UIGrid>().repositionNow = true;

		scroller.scrollValue = 0;

		yield return new WaitForEndOfFrame();

		// Adds one bar per tournament team. The flag sprite name is "FlagBadges_" plus the team's
		// long name, which is also used as the label and the object name.
		foreach (TournamentTeams team in tournament._TournamentTeams)
		{
			GameObject newTeamBar = Instantiate(TeamBar_Prefab) as GameObject;
			newTeamBar.transform.parent = TeamsHookTrans;
			newTeamBar.transform.localPosition = Vector3.zero;
			newTeamBar.transform.localScale = Vector3.one;


			TournamentTeamBar _TournamentTeamBar = newTeamBar.GetComponent<TournamentTeamBar>();

			_TournamentTeamBar.teamBadge.spriteName = "FlagBadges_" + team.name_long;
			_TournamentTeamBar.teamName.text = team.name_long;
			newTeamBar.name = team.name_long;
		}
		TeamsHookTrans.GetComponent<UIGrid>().repositionNow = true;


		int count = 0;
		// Lights the first Difficulty children white and the rest black; with Difficulty 3 and
		// five children, three are white and two are black.
		foreach (Transform tr in DifficultyList)
		{
			if (count < tournament._TournamentDifficulty.Difficulty)
			{
				tr.GetComponent<UIColorAnimator>().color = Color.white;
			}
			else
			{
				tr.GetComponent<UIColorAnimator>().color = Color.black;
			}
			count++;
		}
		Title.text = tournament.Name;
		int stadium;

		stadium = tournament.getStadium();
		// Stadium codes 0 to 3 choose the pitch picture; any other value leaves the previous
		// sprite.
		switch (stadium)
					{
						case 0:
							Pitch.spriteName = "Bottem_Bar_Button_Picture_Pitch_City";
							break;
						case 1:
							Pitch.spriteName = "Bottem_Bar_Button_Picture_Pitch_OutDoor_Dirt_Sunny";
							break;
						case 2:
							Pitch.spriteName = "Bottem_Bar_Button_Picture_Pitch_OutDoor_Sunny";
							break;
						case 3:
							Pitch.spriteName = "Bottem_Bar_Button_Picture_Stadium_Sunny";
							break;
					}


		stadium = tournament.getStadium();
		// Codes 2 and 3 both show Grass; other values keep the previous text.
		switch (stadium)
					{
						case 0:
							Surface.text = "Asphalt";
							break;
						case 1:
							Surface.text = "Dirt";
							break;
						case 2:
							Surface.text = "Grass";
							break;
						case 3:
							Surface.text = "Grass";
							break;
					}


		// Shows one less than the schedule length, so an eight-entry schedule displays 7.
		NumberOfGames.text = "Number of Matches : " + (tournament._MatchSchedule.Length - 1).ToString();
		MatchLenght.text = "Match Length : " + timeToString(tournament.MatchLength);
		PrizeMoney.text = "Grand Prize : $" + tournament.Prize.ToString();
	}

	/// <summary>
	/// Formats seconds as minutes:seconds, with the seconds truncated to whole numbers and
	/// zero-padded: 150 becomes 2:30, 65 becomes 1:05, 120 becomes 2:00 and 45 becomes 0:45.
	/// </summary>
	private string timeToString(float time)
	{
		string result = " ";
		int num = 0;
		float num2 = 0f;
		// Each pass takes off one minute and num2 keeps the remainder; the check below covers
		// input under a minute, where the loop never runs.
		while (time >= 60f)
		{
			num++;
			time -= 60f;
			num2 = time;
		}
		if (num == 0)
		{
			num2 = time;
		}
		if ((int)num2 == 0)
		{
			result = num.ToString() + ":00";
		}
		else if ((int)num2 < 10)
		{
			result = num.ToString() + ":0" + ((int)num2).ToString();
		}
		else
		{
			result = num.ToString() + ":" + ((int)num2).ToString();
		}
		return result;
	}
	
	/// <summary>
	/// Formats seconds as padded minutes:seconds:milliseconds: 75.5 gives 01:15:500, and negative
	/// input gives 00:00:000.
	/// </summary>
	private string floatToTime(float time)
	{
		if (time < 0f)
		{
			return "00:00:000";
		}

		// 0.0166667 approximates 1/60, turning seconds into whole minutes.
		int num = Mathf.FloorToInt(time * 0.0166667f);

		int num2 = Mathf.FloorToInt(time - (num * 60f));

		// The fractional part of the seconds, scaled to milliseconds.
		int num3 = Mathf.FloorToInt(((time - (num * 60f)) * 1000f) - num2 * 1000f);

		string result;
		if (num < 10)
		{
			result = "0" + num.ToString();
		}
		else
		{
			result = num.ToString();
		}
		string text;
		if (num2 < 10)
		{
			text = "0" + num2.ToString();
		}
		else
		{
			text = num2.ToString();
		}
		string text2;
		if (num3 < 100)
		{
			if (num3 < 10)
			{
				text2 = "00" + num3.ToString();
			}
			else
			{
				text2 = "0" + num3.ToString();
			}
		}
		else
		{
			text2 = num3.ToString();
		}
		return string.Concat(new string[]
		{
			result,
			":",
			text,
			":",
			text2
		});
	}
}
