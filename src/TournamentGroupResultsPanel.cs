/*
 * Shows the standings of one tournament group as a panel of team rows, animated with HOTween. Show
 * or ShowWithKnockOut plays an open sequence whose first step calls updateInfo, which sets the
 * group title, clears the old rows and starts updateNow. updateNow builds one row per team from
 * the start-store totals, and six seconds later updateSorting reorders the rows by the end-store
 * totals and, in knockout mode, marks knocked-out teams. _state goes from Closed to Moving to Open
 * and back, driven by the sequence callbacks. updateInfoWithGroup slides the rows out, SwitchDone
 * rebuilds them for the new group and slides them back, and only then is another switch accepted.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Holoville.HOTween;

public class TournamentGroupResultsPanel : MonoBehaviour 
{
	/// <summary>
	/// Prefab cloned once per team in updateNow; it must carry a TournamentGroupResultsPanelTab.
	/// </summary>
	public GameObject Tab;
	
	public UILabel title;
	
	/// <summary>
	/// Parent of the row objects; it needs a UITable, which updateNow and updateSorting tell to
	/// reposition.
	/// </summary>
	public Transform TeamsHook;
	
	/// <summary>
	/// Group whose teams are listed; updateInfoWithGroup replaces it using the button's code.
	/// </summary>
	public TournamentGroup _group;
	/// <summary>
	/// Target of placeholder tweens: each sequence uses it only to carry step timing and callbacks.
	/// </summary>
	public float tempEnd;
	
	/// <summary>
	/// Only the sequence callbacks set Closed and Open; Show and ShowWithKnockOut set Moving.
	/// </summary>
	public state _state;
	/// <summary>
	/// Open/close sequence built in Start, so Show and Hide need Start to have run first.
	/// </summary>
	private Sequence sequence;
	
	/// <summary>
	/// Set by Show (false) or ShowWithKnockOut (true), and read later by ReShow and updateSorting.
	/// </summary>
	public bool knockout;
	
	public Transform hook;
	public UILabel label;
	
	/// <summary>
	/// True from an accepted group click until SwitchDone2 runs.
	/// </summary>
	private bool groupSwitching;
	/// <summary>
	/// Index of the shown group in the tournament's list; it picks the title text and the
	/// highlighted button.
	/// </summary>
	private int tempCode;
	
	public TournamentCard card;
	
	/// <summary>
	/// Stores whose entries are summed into each row's first totals, which set the first row order.
	/// </summary>
	public TournamentGroupStore[] start;
	/// <summary>
	/// Stores summed into each row's New totals, which updateSorting uses for the second order.
	/// </summary>
	public TournamentGroupStore[] end;
	
	public enum state
	{
		Closed,
		Moving,
		Open
	}
	
	// Use this for initialization
	void Start () 
	{
		// AutoKill(false) keeps the sequence alive after it finishes, so it can be played forward
		// and backward again and again.
		sequence = new Sequence( new SequenceParms().AutoKill(false) );
		// The 0.01 s step runs updateInfo when forward play starts and setClosed when the sequence
		// has been rewound to its start.
		sequence.Insert(0, HOTween.To(this, .01f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.EaseInOutExpo).OnStart(updateInfo).OnRewinded(setClosed)) );
		// Appended at the current duration (0.01 s), so this 0.1 s step follows the first one and
		// sets Open about 0.11 s after Show.
		sequence.Insert(sequence.duration, HOTween.To(this, .1f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.EaseInOutExpo).OnComplete(setOpen)) );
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
	/// knockout is stored before the state check, so even a call made while Moving changes the mode
	/// that ReShow and updateSorting will read. A call while Moving does nothing else.
	/// </summary>
	public void Show()
	{
		knockout = false;
		
		if(_state == state.Closed)
		{
			_state = state.Moving;
			sequence.PlayForward();
		}
		
		// Opening while already open first closes the panel. ReShow then opens it again once the
		// rewind sets Closed, the same way, with or without the knockout.
		if(_state == state.Open)
		{
			_state = state.Moving;
			Hide();
			StartCoroutine(ReShow());
		}
	}
	public void ShowWithKnockOut()
	{
		knockout = true;
		
		if(_state == state.Closed)
		{
			_state = state.Moving;
			sequence.PlayForward();
		}
		
		if(_state == state.Open)
		{
			_state = state.Moving;
			Hide();
			StartCoroutine(ReShow());
		}
	}
	
	/// <summary>
	/// Rewinds from wherever the sequence stands. _state is left as it is until the rewind callback
	/// sets Closed.
	/// </summary>
	public void Hide()
	{
		sequence.PlayBackwards();
	}
	
	/// <summary>
	/// Polls once per frame until the rewind has finished.
	/// </summary>
	IEnumerator ReShow()
	{
		while(_state != state.Closed)
		{
			yield return null;
		}
		if(knockout) ShowWithKnockOut(); else Show();
	}
	
	/// <summary>
	/// First step of the open sequence. It sets the title, removes the old rows and schedules the
	/// rebuild.
	/// </summary>
	public void updateInfo()
	{	
		if(label != null && TournamentMgr.instance.SelectedTournament)
		{
			// The title follows the group shown, which TournamentMgr also sets.
			tempCode = TournamentMgr.instance.SelectedTournament._TournamentGroups.IndexOf(_group);
			if(TournamentMgr.instance.SelectedTournament.isWC)
			{
				// IndexOf gives -1 when _group is not in the list; then no case matches and the
				// label keeps its old text.
				switch(tempCode)
				{
					case 0:
						label.text = "GROUP 1";
						break;
					case 1:
						label.text = "GROUP 2";
						break;
					case 2:
						label.text = "GROUP 3";
						break;
					case 3:
						label.text = "GROUP 4";
						break;
					
					case 4:
						label.text = "GROUP 5";
						break;
					case 5:
						label.text = "GROUP 6";
						break;
					case 6:
						label.text = "GROUP 7";
						break;
					case 7:
						label.text = "GROUP 8";
						break;
				}
			}
			else
			{
				switch(tempCode)
				{
					case 0:
						label.text = "GROUP A";
						break;
					case 1:
						label.text = "GROUP B";
						break;
					case 2:
						label.text = "GROUP C";
						break;
					case 3:
						label.text = "GROUP D";
						break;
					
					case 4:
						label.text = "GROUP E";
						break;
					case 5:
						label.text = "GROUP F";
						break;
					case 6:
						label.text = "GROUP G";
						break;
					case 7:
						label.text = "GROUP H";
						break;
				}
			}
		}
		
		
		// Destroy takes effect later in the frame, so childCount does not shrink during this loop
		// and every child is reached.
		for(int i=0;i < TeamsHook.childCount;i ++)
        {
            Destroy(TeamsHook.GetChild(i).gameObject);
        }
		
		StartCoroutine (updateNow ());
	}
	
	public void updateInfoWithGroup(GameObject GO)
	{
		// The flag stays set until SwitchDone2 runs, so clicks during the slide are ignored. An
		// object with no group button is ignored.
		if(groupSwitching) return;
		
		// Clicks on objects without this component are ignored, and groupSwitching stays unchanged
		// for them.
		TournamentCardGroupButton g = GO.GetComponent<TournamentCardGroupButton>();
		if(!g) return;
		groupSwitching = true;
		
		// tempCode still holds the group being left, so the label is reset to that group's title
		// before it fades out.
		if(label != null && TournamentMgr.instance.SelectedTournament)
		{
			if(TournamentMgr.instance.SelectedTournament.isWC)
			{
				switch(tempCode)
				{
					case 0:
						label.text = "GROUP 1";
						break;
					case 1:
						label.text = "GROUP 2";
						break;
					case 2:
						label.text = "GROUP 3";
						break;
					case 3:
						label.text = "GROUP 4";
						break;
					
					case 4:
						label.text = "GROUP 5";
						break;
					case 5:
						label.text = "GROUP 6";
						break;
					case 6:
						label.text = "GROUP 7";
						break;
					case 7:
						label.text = "GROUP 8";
						break;
				}
			}
			else
			{
				switch(tempCode)
				{
					case 0:
						label.text = "GROUP A";
						break;
					case 1:
						label.text = "GROUP B";
						break;
					case 2:
						label.text = "GROUP C";
						break;
					case 3:
						label.text = "GROUP D";
						break;
					
					case 4:
						label.text = "GROUP E";
						break;
					case 5:
						label.text = "GROUP F";
						break;
					case 6:
						label.text = "GROUP G";
						break;
					case 7:
						label.text = "GROUP H";
						break;
				}
			}
		}
		
		
		
		// g.code indexes the group list directly, so it must lie within the list's range.
		_group = TournamentMgr.instance.SelectedTournament._TournamentGroups[g.code];
		tempCode = g.code;
		DDebugger.Log(tempCode);
		
		
		// Buttons E to H are unlit first: codes 0 to 3 set only buttons A to D.
		if(card != null)
		{
			
			card.GroupE_Button.UnHighLight();
			card.GroupF_Button.UnHighLight();
			card.GroupG_Button.UnHighLight();
			card.GroupH_Button.UnHighLight();
			switch(tempCode)
			{
				case 0:	
					card.GroupA_Button.HighLight();
					card.GroupB_Button.UnHighLight();
					card.GroupC_Button.UnHighLight();
					card.GroupD_Button.UnHighLight();
					break;
				case 1:	
					card.GroupA_Button.UnHighLight();
					card.GroupB_Button.HighLight();
					card.GroupC_Button.UnHighLight();
					card.GroupD_Button.UnHighLight();
					break;
				case 2:	
					card.GroupA_Button.UnHighLight();
					card.GroupB_Button.UnHighLight();
					card.GroupC_Button.HighLight();
					card.GroupD_Button.UnHighLight();
					break;
				case 3:	
					card.GroupA_Button.UnHighLight();
					card.GroupB_Button.UnHighLight();
					card.GroupC_Button.UnHighLight();
					card.GroupD_Button.HighLight();
					break;
				
				case 4:	
					card.GroupA_Button.UnHighLight();
					card.GroupB_Button.UnHighLight();
					card.GroupC_Button.UnHighLight();
					card.GroupD_Button.UnHighLight();
					card.GroupE_Button.HighLight();
					card.GroupF_Button.UnHighLight();
					card.GroupG_Button.UnHighLight();
					card.GroupH_Button.UnHighLight();
					break;
				case 5:	
					card.GroupA_Button.UnHighLight();
					card.GroupB_Button.UnHighLight();
					card.GroupC_Button.UnHighLight();
					card.GroupD_Button.UnHighLight();
					
					card.GroupE_Button.UnHighLight();
					card.GroupF_Button.HighLight();
					card.GroupG_Button.UnHighLight();
					card.GroupH_Button.UnHighLight();
					break;
				case 6:	
					card.GroupA_Button.UnHighLight();
					card.GroupB_Button.UnHighLight();
					card.GroupC_Button.UnHighLight();
					card.GroupD_Button.UnHighLight();
					
					card.GroupE_Button.UnHighLight();
					card.GroupF_Button.UnHighLight();
					card.GroupG_Button.HighLight();
					card.GroupH_Button.UnHighLight();
					break;
				case 7:	
					card.GroupA_Button.UnHighLight();
					card.GroupB_Button.UnHighLight();
					card.GroupC_Button.UnHighLight();
					card.GroupD_Button.UnHighLight();
					
					card.GroupE_Button.UnHighLight();
					card.GroupF_Button.UnHighLight();
					card.GroupG_Button.UnHighLight();
					card.GroupH_Button.HighLight();
					break;
			}
		}
		else
		{
			DDebugger.LogError("Missing");
		}
		
		
		// A sequence of its own: the open/close sequence stays for Hide.
		Sequence sequence = new Sequence( new SequenceParms().AutoKill(false) );
		sequence.Insert(0, HOTween.To(this, .01f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.EaseInOutExpo)) );
		// hook rises 400 units while label fades to clear over the same 0.51 s. The 0.01 s step
		// ends sooner, so the duration is 0.51 s when the next step is appended.
		sequence.Insert(0, HOTween.To(hook, .51f, new TweenParms().Prop("localPosition", Vector3.up * 400).Ease(EaseType.EaseInExpo)) );
		sequence.Insert(0, HOTween.To(label, .51f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.Linear)) );
		
		// Starts at 0.51 s, so SwitchDone runs about 0.61 s after the click, once the slide-out
		// has finished.
		sequence.Insert(sequence.duration, HOTween.To(this, .1f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.EaseInOutExpo).OnComplete(SwitchDone)) );
		
		sequence.Play();
	}
	
	/// <summary>
	/// Second half of a switch. It rebuilds the rows for the new _group, sets that group's title
	/// and slides hook back while label fades in.
	/// </summary>
	private void SwitchDone()
	{
		for(int i=0;i < TeamsHook.childCount;i ++)
        {
            Destroy(TeamsHook.GetChild(i).gameObject);
        }
		
		StartCoroutine (updateNow ());
		
		if(TournamentMgr.instance.SelectedTournament.isWC)
		{
			switch(tempCode)
			{
				case 0:
					label.text = "GROUP 1";
					break;
				case 1:
					label.text = "GROUP 2";
					break;
				case 2:
					label.text = "GROUP 3";
					break;
				case 3:
					label.text = "GROUP 4";
					break;
				
				case 4:
					label.text = "GROUP 5";
					break;
				case 5:
					label.text = "GROUP 6";
					break;
				case 6:
					label.text = "GROUP 7";
					break;
				case 7:
					label.text = "GROUP 8";
					break;
			}
		}
		else
		{
			switch(tempCode)
			{
				case 0:
					label.text = "GROUP A";
					break;
				case 1:
					label.text = "GROUP B";
					break;
				case 2:
					label.text = "GROUP C";
					break;
				case 3:
					label.text = "GROUP D";
					break;
				
				case 4:
					label.text = "GROUP E";
					break;
				case 5:
					label.text = "GROUP F";
					break;
				case 6:
					label.text = "GROUP G";
					break;
				case 7:
					label.text = "GROUP H";
					break;
			}
		}
		
		Sequence sequence = new Sequence( new SequenceParms().AutoKill(false) );
		sequence.Insert(0, HOTween.To(this, .01f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.EaseInOutExpo)) );
		sequence.Insert(0, HOTween.To(hook, .51f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutExpo)) );
		sequence.Insert(0, HOTween.To(label, .51f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)) );
		
		// Appended at 0.51 s, so groupSwitching clears about 1.22 s after the click (0.61 s out
		// plus 0.61 s back).
		sequence.Insert(sequence.duration, HOTween.To(this, .1f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.EaseInOutExpo).OnComplete(SwitchDone2)) );
		
		sequence.Play();
	}
	
	private void SwitchDone2()
	{
		groupSwitching = false;	
	}
	
	/// <summary>
	/// Builds the rows for _group. It runs one frame late so the rows destroyed by its caller are
	/// gone first.
	/// </summary>
	IEnumerator updateNow()
	{
		yield return new WaitForEndOfFrame();
		
		print("updateNow groupe results");
		
        foreach (TournamentTeams team in _group.Teams)
        {
			GameObject tab = Instantiate(Tab) as GameObject;			
			TournamentGroupResultsPanelTab groupTab = tab.GetComponent<TournamentGroupResultsPanelTab>();
			
            // Setting parent keeps the world transform, so local position and scale are reset for
            // the table.
            tab.transform.parent = TeamsHook;
			tab.transform.localPosition = Vector3.zero;
			tab.transform.localScale = Vector3.one;
			
			// The player's row uses the custom name, localized through INTER_TEAMS when isWC is
			// set.
			if(team.playersTeam)
			{
				if(TournamentMgr.instance.SelectedTournament.isWC)
				{
					groupTab.teamName.text = Language.Get(TournamentMgr.instance.customPlayersInterTeam, "INTER_TEAMS");
				}
				else
				{
					groupTab.teamName.text = TournamentMgr.instance.customPlayersTeamName;
				}
			}
			else			
			{
				if(TournamentMgr.instance.SelectedTournament.isWC)
				{
					// A non-player team whose name_long equals customPlayersInterTeam is shown
					// under AltTeam's name, so the player's team name does not appear twice.
					if(team.name_long != TournamentMgr.instance.customPlayersInterTeam)
					{
                        groupTab.teamName.text = Language.Get(team.name_long, "INTER_TEAMS");
					}
					else
					{
						groupTab.teamName.text = Language.Get(TournamentMgr.instance.AltTeam.name_long, "INTER_TEAMS");
					}
				}
				else
				{
					groupTab.teamName.text = team.name_long;
				}
			}
            
            // The flag sprite uses team.name_long even when AltTeam's name is shown.
            groupTab.flagSprite.spriteName = "FlagBadges_" + team.name_long;
			
			// Every matching entry across all start stores is added to the fresh tab's values, so
			// a team listed in several stores gets the sum. The difference is recomputed after
			// each addition.
			foreach(TournamentGroupStore group in start)
			{
				foreach(TournamentGroupStoreTeam _team in group.teams)
				{
					if(team == _team.Team)
					{
						groupTab.team = _team.Team;
						
						groupTab.GoalPts_ScoreValue += _team.Points;
						groupTab.GoalAgainst_ScoreValue += _team.GoalsAgainst;
						groupTab.GoalFor_ScoreValue += _team.GoalsScored;
						groupTab.GoalDif_ScoreValue = groupTab.GoalFor_ScoreValue - groupTab.GoalAgainst_ScoreValue;
					}
				}
			}
			
			// Child names sort the UITable rows: points, then goal difference, then goals for,
			// each as 99 minus the value so higher totals give smaller strings. The difference,
			// which can be negative, takes three digits. Example: 7 points, +3 difference, 5 for
			// gives "92_096_94_Name".
			groupTab.name = string.Format("{0:F0}",  (99 - groupTab.GoalPts_ScoreValue)) + "_"
			+ string.Format("{0:000}",  (99 - groupTab.GoalDif_ScoreValue)) + "_"
			+ string.Format("{0:F0}",  (99 - groupTab.GoalFor_ScoreValue)) + "_"			
			+ team.name_long;
			
			
			// Same summing as above, into the New fields, from the end stores.
			foreach(TournamentGroupStore group in end)
			{
				foreach(TournamentGroupStoreTeam _team in group.teams)
				{
					if(team == _team.Team)
					{
						groupTab.GoalPts_ScoreValueNew += _team.Points;
						groupTab.GoalAgainst_ScoreValueNew += _team.GoalsAgainst;
						groupTab.GoalFor_ScoreValueNew += _team.GoalsScored;
						groupTab.GoalDif_ScoreValueNew = groupTab.GoalFor_ScoreValueNew - groupTab.GoalAgainst_ScoreValueNew;
					}
				}
			}
			
			
			// Set for every row, because the loop above sets team only on a match; updateSorting
			// reads team.knockedOut.
			groupTab.team = team;
			groupTab.runUpdate();
			groupTab.FindPlayerName();
        }
		
		// First ordering, using the names built from the start totals.
		TeamsHook.GetComponent<UITable>().repositionNow = true;
		
		StartCoroutine(updateSorting());
		
		print ("TeamsHook");
		
	}
	
	IEnumerator updateSorting()
	{
		// Rows keep the start-total order for six seconds before being reordered.
		yield return new WaitForSeconds(6.0f);
		
		foreach(Transform child in TeamsHook.transform)
		{
			TournamentGroupResultsPanelTab groupTab = child.GetComponent<TournamentGroupResultsPanelTab>();
			
			// Same name scheme, but with the end totals and the displayed team name as the last
			// key. Example: 9 points, +4 difference, 6 goals for gives "90_095_93_Name".
			groupTab.name = string.Format("{0:F0}",  (99 - groupTab.GoalPts_ScoreValueNew)) + "_"
			+ string.Format("{0:000}",  (99 - groupTab.GoalDif_ScoreValueNew)) + "_"
			+ string.Format("{0:F0}",  (99 - groupTab.GoalFor_ScoreValueNew)) + "_"			
			+ groupTab.teamName.text;
			
			// Rows are marked only in knockout mode, and only for teams flagged knockedOut.
			if(knockout && groupTab.team.knockedOut)
			{
				groupTab.KnockOut();
			}
		}
		
		TeamsHook.GetComponent<UITable>().repositionNow = true;
		yield return new WaitForSeconds(0.1f);
	}
	
	/// <summary>
	/// Marks every row, with no knockedOut check, unlike updateSorting.
	/// </summary>
	public void KnockOut()
	{
		print("KNOCK OUT");
		foreach(Transform child in TeamsHook.transform)
		{
			TournamentGroupResultsPanelTab groupTab = child.GetComponent<TournamentGroupResultsPanelTab>();
			
			groupTab.KnockOut();
		}
	}
}
