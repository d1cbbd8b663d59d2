/*
 * Shows a list of result tabs, one per match under MatchesTransform. A short HOTween sequence
 * serves only as a timer for the Closed, Moving and Open states. Show and ShowKnockout behave
 * alike and differ only in the knockout flag. ReShow reads that flag to reopen in the same mode
 * after a rewind, and it makes every built tab mark the losing team. The tabs are rebuilt when
 * forward play starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class TournamentMatchResultsPanel : MonoBehaviour {

	public GameObject Tab;

	public UILabel title;

	public Transform MatchesTransform;
	public Transform MatchesHook;




	public float tempEnd;

	public enum state
	{
		Closed,
		Moving,
		Open,
		
	}

	public state _state = state.Closed;

	private Sequence sequence;

	void Start()
	{
		sequence = new Sequence(new SequenceParms().AutoKill(false));
		
		// Lasts 0.01s. OnStart rebuilds the tabs as forward play starts, and OnRewinded marks the
		// panel Closed after Hide.
		sequence.Insert(0f, HOTween.To(this, 0.01f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.EaseInOutExpo).OnStart(new TweenDelegate.TweenCallback(this.updateInfo)).OnRewinded(new TweenDelegate.TweenCallback(this.setClosed))));
		
		// Placed at the end of the first tween, at 0.01s. tempEnd is already 1 by then, so this
		// 0.1s tween only delays setOpen until 0.11s.
		sequence.Insert(sequence.duration, HOTween.To(this, 0.1f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.EaseInOutExpo).OnComplete(new TweenDelegate.TweenCallback(this.setOpen))));
	}

	private void setOpen()
	{
		_state = state.Open;
	}
	
	private void setClosed()
	{
		_state = state.Closed;
	}

	/// <summary>
	/// Set by Show or ShowKnockout before any state check, so a reopen through ReShow keeps the
	/// mode of the latest call.
	/// </summary>
	public bool knockout = false;

	public void Show()
	{
		knockout = false;
		if(_state == state.Closed)
		{
			_state = state.Moving;
			this.sequence.PlayForward();
		}
		if(_state == state.Open)
		{
			_state = state.Moving;
			Hide();
			StartCoroutine(ReShow());
		}
	}


	public void ShowKnockout()
	{
		knockout = true;
		if(_state == state.Closed)
		{
			_state = state.Moving;
			this.sequence.PlayForward();
		}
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
	
	/// <summary>
	/// ReShow reopens in the mode given by the knockout flag when the panel has closed.
	/// </summary>
	IEnumerator ReShow()
	{
		while(_state != state.Closed)
		{
			yield return null;
		}
		if(knockout)
		{
			ShowKnockout();
		}
		else
		{
			Show();
		}
	}



	public void updateInfo()
	{
		// Destroy only takes effect at the end of the frame, and updateNow waits past that point
		// before adding new tabs.
		for (int i = 0; i < MatchesHook.childCount; i++)
		{
			Destroy(MatchesHook.GetChild(i).gameObject);
		}

		StartCoroutine(updateNow());
	}
	private IEnumerator updateNow()
	{
		MatchesHook.GetComponent<UITable>().repositionNow = true;
		DDebugger.LogError("BAD CODE BAD CODE BAD CODE BAD CODE BAD CODE BAD CODE BAD CODE BAD CODE BAD CODE ");
		yield return new WaitForEndOfFrame();
		foreach (Transform match in MatchesTransform)
		{
			TournamentMatch Match = match.GetComponent<TournamentMatch>();

			// Each new tab's Start runs after this loop, so FindPlayerName on the tab sees the
			// labels set here.
			GameObject temp = Instantiate(Tab) as GameObject;
			TournamentMatchResultsPanelTab TMRPT = temp.GetComponent<TournamentMatchResultsPanelTab>();
			temp.transform.parent = MatchesHook;
			temp.transform.localPosition = Vector3.zero;
			temp.transform.localScale = Vector3.one;

			TMRPT.team1Score = Match.team1Goals;
			TMRPT.team2Score = Match.team2Goals;

			// The player's team shows the localized customPlayersInterTeam from the INTER_TEAMS
			// table when the selected tournament has isWC set, and the custom team name otherwise.
			if (Match.Team1.playersTeam)
			{
				if (TournamentMgr.instance.SelectedTournament.isWC)
				{
					TMRPT.Team1Lable.text = Language.Get(TournamentMgr.instance.customPlayersInterTeam, "INTER_TEAMS");
				}
				else
				{
					TMRPT.Team1Lable.text = TournamentMgr.instance.customPlayersTeamName;
				}
			}
			else
			{
				TMRPT.Team1Lable.text = Match.Team1.name_long;
				// An AI team whose long name equals the player's chosen international team is
				// shown under AltTeam's localized name instead. Other teams show their localized
				// name when isWC is set, and their raw long name otherwise.
				if (Match.Team1.name_long != TournamentMgr.instance.customPlayersInterTeam)
				{
					if (TournamentMgr.instance.SelectedTournament.isWC)
					{
						TMRPT.Team1Lable.text = Language.Get(Match.Team1.name_long, "INTER_TEAMS");
					}
					else
					{
						TMRPT.Team1Lable.text = Match.Team1.name_long;
					}
				}
				else
				{
					TMRPT.Team1Lable.text = Language.Get(TournamentMgr.instance.AltTeam.name_long, "INTER_TEAMS");
				}
			}


			if (Match.Team2.playersTeam)
			{
				if (TournamentMgr.instance.SelectedTournament.isWC)
				{
					TMRPT.Team2Lable.text = Language.Get(TournamentMgr.instance.customPlayersInterTeam, "INTER_TEAMS");
				}
				else
				{
					TMRPT.Team2Lable.text = TournamentMgr.instance.customPlayersTeamName;
				}
			}
			else
			{
				TMRPT.Team2Lable.text = Match.Team2.name_long;
				// Compares against the label, which was just set to the long name, so this behaves
				// the same as the Team1 check.
				if (TMRPT.Team2Lable.text != TournamentMgr.instance.customPlayersInterTeam)
				{
					if (TournamentMgr.instance.SelectedTournament.isWC)
					{
						TMRPT.Team2Lable.text = Language.Get(Match.Team2.name_long, "INTER_TEAMS");
					}
					else
					{
						TMRPT.Team2Lable.text = Match.Team2.name_long;
					}
				}
				else
				{
					TMRPT.Team2Lable.text = Language.Get(TournamentMgr.instance.AltTeam.name_long, "INTER_TEAMS");
				}
			}


			TMRPT.Score1Lable.text = Match.team1Goals.ToString();
			TMRPT.Score2Lable.text = Match.team2Goals.ToString();

			// The flag sprites use the raw long name, whatever text the labels show.
			TMRPT.team1Sprite.spriteName = "FlagBadges_" + Match.Team1.name_long;
			TMRPT.team2Sprite.spriteName = "FlagBadges_" + Match.Team2.name_long;

			if (knockout)
			{
				TMRPT.Knockout();
			}
		}
		MatchesHook.GetComponent<UITable>().repositionNow = true;
	}
}
