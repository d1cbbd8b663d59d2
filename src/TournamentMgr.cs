using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

/// <summary>
/// The garage's tournament game, one in the scene, reached through instance. It keeps the chosen
/// tournament and its stage, turns the player's result stored by the match scene (TournamentResults)
/// into the round's results, plays the other fixtures, moves the standings and the knockout draw on,
/// opens the result screens, sets up the next match and pays the prize.
/// Saved: the chosen tournament's SAVECODE under "TournamentSelected", "TournamentStarted", each
/// tournament's wins under SAVECODE + "winCount", the team name entered in the garage under "TeamName";
/// the fixtures save themselves (TournamentMatch) and the stage is the first round not yet played.
/// </summary>
public class TournamentMgr : MonoBehaviour
{
	public static TournamentMgr instance;

	public TournamentMgrSetup Setup = new TournamentMgrSetup();
	public TournamentSet[] TournamentSets;

	public TournamentCardMgr _TournamentCardMgr;
	public TournamentTabMgr _TournamentTabMgr;

	// The result tables of the card's Results and Groups tabs, and the two shown after a match.
	public TournamentMatchResultsPanel ResultsPanel;
	public TournamentMatchResultsPanel ResultsResultsPanel;
	public TournamentGroupResultsPanel GroupPanel;
	public TournamentGroupResultsPanel GroupResultsPanel;

	public Tournament SelectedTournament;
	public TournamentMatch match;
	public int TournamentStage;
	public int NextTournament;

	// What the set cards preview (TournamentSetCardMgr, TournamentSetInfo).
	public int SelectedCardCode;
	public int SelectedTournamentCode;

	public string customPlayersTeamName;
	public string customPlayersInterTeam;
	public TournamentTeams AltTeam;

	public int trophyTotal;

	public bool TournamentStarted;
	public bool processingResults;
	public bool playerWon;
	public bool alreadyWon;

	void Awake()
	{
		instance = this;
		// Win counts are read here, before the career and the profile look at them.
		foreach(TournamentSet set in TournamentSets)
		{
			foreach(GameObject go in set.Tournaments)
			{
				Tournament _Tournament = go.GetComponent<Tournament>();
				_Tournament.winCount = DData.GetInt(_Tournament.SAVECODE + "winCount");
				if(_Tournament.winCount > 0)
					trophyTotal++;
			}
		}
		TournamentStarted = DData.GetInt("TournamentStarted") == 1;
		customPlayersTeamName = DData.GetString("TeamName");
		// The national team picked in the garage's paint shop.
		customPlayersInterTeam = DData.GetString("InterTeam");
	}

	void Start()
	{
		if(TournamentStarted)
		{
			processingResults = Setup._TournamentResults.NeedsProcessing;
			StartCoroutine(LoadTournament());
		}
	}

	void OnDestroy()
	{
		instance = null;
	}

	/// <summary>
	/// Starts the tournament afresh: every fixture cleared, the knockout places emptied, stage 0.
	/// </summary>
	public void SelectTournament(Tournament _Tournament)
	{
		Use(_Tournament);
		int groupRounds = _Tournament._GroupGameSchedule.Length;
		foreach(TournamentTeams team in _Tournament._TournamentTeams)
			team.knockedOut = false;
		for(int round = 0; round < _Tournament._MatchSchedule.Length; round++)
		{
			foreach(TournamentMatch m in Matches(round))
			{
				m.RESET();
				if(m.WinnersNextMatch)
					m.WinnersNextMatch.Team1 = m.WinnersNextMatch.Team2 = null;
				// The first knockout round is filled from the group tables.
				if(round == groupRounds && groupRounds > 0)
					m.Team1 = m.Team2 = null;
			}
		}
		foreach(TournamentGroupStore store in _Tournament._GroupGameSchedule)
			store.UpdateStoreage();

		TournamentStage = 0;
		TournamentStarted = true;
		DData.SetString("TournamentSelected", _Tournament.SAVECODE);
		DData.SetInt("TournamentStarted", 1);
		SetupNextMatch();

		if(_TournamentTabMgr)
			_TournamentTabMgr.Hide(_Tournament);
		if(TournamentCard.instance)
		{
			SlideCardIn();
			TournamentCard.instance.Show();
		}
	}

	/// <summary>
	/// Opens the tournaments: the card of the running tournament, or else the tabs, centred on the
	/// first tournament not won yet, with a dot for each (a star once won, a lock while locked).
	/// </summary>
	public void ShowTournaments()
	{
		if(TournamentStarted)
		{
			SlideCardIn();
			TournamentCard.instance.Show();
			return;
		}
		TournamentTab[] tabs = _TournamentTabMgr.TournamentTabs;
		int[] dots = new int[tabs.Length];
		NextTournament = tabs.Length - 1;
		for(int i = tabs.Length - 1; i >= 0; i--)
		{
			dots[i] = tabs[i].unlocked ? Mathf.Min(tabs[i]._Tournament.winCount, 1) : 2;
			if(tabs[i]._Tournament.winCount == 0)
				NextTournament = i;
		}
		TournamentDots.instance.changeDots(tabs.Length, dots);
		_TournamentTabMgr.Show();
	}

	/// <summary>
	/// Sets the next match up for the match scene: the opponent's car, name and flag, the round's AI
	/// and ball settings and the tournament's match length.
	/// </summary>
	public void UpdateCar2()
	{
		TournamentMatchDetails details = SelectedTournament._MatchSchedule[TournamentStage].GetComponent<TournamentMatchDetails>();
		TournamentTeams opponent = match.playerIsCar2 ? match.Team1 : match.Team2;

		CarSetupSettings.car2_Type = match.playerIsCar2 ? match.Team1Car : match.Team2Car;
		CarSetupSettings.car2_AI = true;
		MatchSettings.AIPerformance = match.playerIsCar2 ? match.Team1CarPerformance : match.Team2CarPerformance;
		if(details.useOverrides)
		{
			MatchSettings.AISkill = details.AISkill;
			MatchSettings.AIPerformance = details.AIPerformance;
			MatchSettings.matchBallType = details.ball;
		}
		MatchSettings.MatchType = 0;
		MatchSettings._ChallengeSetup = null;
		MatchSettings.requiresMatchBall = true;
		MatchSettings.matchLength = SelectedTournament.MatchLength;

		MatchSettings.team1NameLong = customPlayersTeamName;
		MatchSettings.team2NameLong = opponent.name_long;
		MatchSettings.team1NameLongFlag = customPlayersInterTeam;
		// A national side with the player's own flag plays under AltTeam's, as on the card.
		if(SelectedTournament.isWC && opponent.name_long == customPlayersInterTeam)
			MatchSettings.team2NameLongFlag = AltTeam.name_long;
		else
			MatchSettings.team2NameLongFlag = opponent.name_long;
	}

	/// <summary>
	/// The card's kick-off: the next match, played with the player's own car (the garage shows the
	/// opponent's), at the round's venue. Open-air venues load "MatchScene_Stadium_" + their name, as
	/// the tutorial's grass pitch; stadiums load "MatchScene_" + the stadium (WC_Day, as MatchMgr
	/// tests it). The last match's score is cleared, as a rematch clears it.
	/// </summary>
	public void KickOff()
	{
		TournamentGarageMgr.instance.DisableTouch();
		UpdateCar2();
		MatchSettings.matchScoreTeam1 = 0;
		MatchSettings.matchScoreTeam2 = 0;
		CarSetupSettings.car1_Type = DData.GetInt("currentCar");
		CarSetupSettings.car1_AI = false;
		CarSetupSettings.car1_OverrideSpec = false;
		TournamentGarageMgr.instance._TextureMaker.ApplyCar1Texture();
		string stadium = SelectedTournament._MatchSchedule[TournamentStage].GetComponent<TournamentMatchDetails>().stadium.ToString();
		LoadingScreen.instance.LoadNewLevel("MatchScene_" + (stadium.StartsWith("Stadium_") ? stadium.Substring(8) : "Stadium_" + stadium));
	}

	/// <summary>
	/// The card's Results tab: the last round played, or the first round before any.
	/// </summary>
	public void showResults()
	{
		int round = Mathf.Max(TournamentStage - 1, 0);
		ResultsPanel.MatchesTransform = SelectedTournament._MatchSchedule[round].transform;
		if(round < SelectedTournament._GroupGameSchedule.Length)
			ResultsPanel.Show();
		else
			ResultsPanel.ShowKnockout();
	}

	/// <summary>
	/// The card's Groups tab opens on the first group, its teams marked out once the groups are over.
	/// </summary>
	public void showGroups()
	{
		GroupPanel._group = SelectedTournament._TournamentGroups[0];
		GroupPanel.start = GroupPanel.end = SelectedTournament._GroupGameSchedule;
		if(TournamentStage < SelectedTournament._GroupGameSchedule.Length)
			GroupPanel.Show();
		else
			GroupPanel.ShowWithKnockOut();
	}

	public void ShowOverViewMenuCard(float delay)
	{
		MoveOverViewCard(Setup.TournamentOverViewMenuCard, Vector3.zero, delay);
	}

	public void HideOverViewMenuCard(float delay)
	{
		MoveOverViewCard(Setup.TournamentOverViewMenuCard, Vector3.right * 2000, delay);
	}

	public void ShowOverViewMenuCardGroup(float delay)
	{
		MoveOverViewCard(Setup.TournamentOverViewMenuCardGroup, Vector3.zero, delay);
	}

	public void HideOverViewMenuCardGroup(float delay)
	{
		MoveOverViewCard(Setup.TournamentOverViewMenuCardGroup, Vector3.right * 2000, delay);
	}

	void MoveOverViewCard(GameObject card, Vector3 position, float delay)
	{
		HOTween.To(card.transform, 0.75f, new TweenParms().Prop("localPosition", position).Ease(EaseType.EaseOutExpo).Delay(delay).OnComplete(OverViewMenuFree));
	}

	// The overview menu takes no press while a card moves.
	void OverViewMenuFree()
	{
		Setup._TournamentOverViewMenu.menuDisabled = false;
	}

	/// <summary>
	/// The group's teams in table order: points, then goal difference, then goals scored, over all
	/// the group rounds' stores.
	/// </summary>
	public List<TournamentTeams> GroupTable(TournamentGroup group)
	{
		List<TournamentTeams> table = new List<TournamentTeams>(group.Teams);
		table.Sort(delegate(TournamentTeams a, TournamentTeams b)
		{
			int[] totalsA = Totals(a);
			int[] totalsB = Totals(b);
			for(int i = 0; i < 3; i++)
			{
				if(totalsA[i] != totalsB[i])
					return totalsB[i] - totalsA[i];
			}
			return 0;
		});
		return table;
	}

	int[] Totals(TournamentTeams team)
	{
		int[] totals = new int[3];
		foreach(TournamentGroupStore store in SelectedTournament._GroupGameSchedule)
		{
			foreach(TournamentGroupStoreTeam entry in store.teams)
			{
				if(entry.Team == team)
				{
					totals[0] += entry.Points;
					totals[1] += entry.GoalDif;
					totals[2] += entry.GoalsScored;
				}
			}
		}
		return totals;
	}

	void Use(Tournament _Tournament)
	{
		SelectedTournament = _Tournament;
		for(int round = 0; round < _Tournament._MatchSchedule.Length; round++)
		{
			foreach(TournamentMatch m in Matches(round))
			{
				m.Setup();
				m.LOAD();
			}
		}
		if(Setup._TournamentOverViewMenu)
			Setup._TournamentOverViewMenu.SetupOverView(_Tournament);
	}

	/// <summary>
	/// Picks the saved tournament up again: the rounds played are worked through once more, then the
	/// player's new result, if the match scene left one.
	/// </summary>
	IEnumerator LoadTournament()
	{
		// The group stores fill their team lists in Start.
		yield return null;
		string code = DData.GetString("TournamentSelected");
		foreach(TournamentSet set in TournamentSets)
		{
			foreach(GameObject go in set.Tournaments)
			{
				if(go.GetComponent<Tournament>().SAVECODE == code)
					Use(go.GetComponent<Tournament>());
			}
		}
		TournamentStage = 0;
		while(TournamentStage < SelectedTournament._MatchSchedule.Length - 1 && RoundPlayed(TournamentStage))
		{
			Progress(TournamentStage);
			TournamentStage++;
		}
		SetupNextMatch();
		if(Setup._TournamentResults.NeedsProcessing)
			StartCoroutine(ProcessResults());
	}

	IEnumerator ProcessResults()
	{
		TournamentResults results = Setup._TournamentResults;
		int round = TournamentStage;
		int groupRounds = SelectedTournament._GroupGameSchedule.Length;
		bool knockoutRounds = groupRounds < SelectedTournament._MatchSchedule.Length - 1;
		results.NeedsProcessing = false;
		results.SAVE();

		// The match scene's team 1 is the player.
		match.team1Goals = match.playerIsCar2 ? results.team2Goals : results.team1Goals;
		match.team2Goals = match.playerIsCar2 ? results.team1Goals : results.team2Goals;
		match.played = true;
		match.SAVE();
		foreach(TournamentMatch m in Matches(round))
		{
			if(!m.played)
			{
				if(round < groupRounds)
					m.playAI();
				else
					m.playAIKnockOut();
			}
		}
		Progress(round);
		TournamentStage++;
		SetupNextMatch();

		// No next match for the player: knocked out, or the last round is over.
		bool over = match == null;
		MessageSet message = null;
		if(over)
		{
			TournamentStarted = false;
			DData.SetInt("TournamentStarted", 0);
			List<TournamentTeams> table = knockoutRounds ? null : GroupTable(PlayersGroup());
			playerWon = knockoutRounds ? !SelectedTournament.playersTeam.knockedOut : table[0] == SelectedTournament.playersTeam;
			if(playerWon)
			{
				message = CareerMgr.instance.TOURNAMENT_WON;
				SelectedTournament.winCount++;
				DData.SetInt(SelectedTournament.SAVECODE + "winCount", SelectedTournament.winCount);
				if(SelectedTournament.winCount == 1)
					trophyTotal++;
				// Golden balls come with the first win only.
				alreadyWon = SelectedTournament.winCount > 1;
				CashMgr.addCash(SelectedTournament.Prize, false);
				if(!alreadyWon)
					CashMgr.addBall(SelectedTournament.GoldenBallPrize, false);
			}
			else if(!knockoutRounds)
				message = table[1] == SelectedTournament.playersTeam ? CareerMgr.instance.TOURNAMENT_RUNNERUP : CareerMgr.instance.TOURNAMENT_NOT_TOP;
			else if(round < groupRounds)
				message = CareerMgr.instance.TOURNAMENT_GROUP_KNOCKOUT;
			else if(round == SelectedTournament._MatchSchedule.Length - 2)
				message = CareerMgr.instance.TOURNAMENT_LOSE_FINAL;
			else
				message = CareerMgr.instance.TOURNAMENT_KNOCKED_OUT;
		}

		if(!TournamentCard.instance)
			yield break;
		// The card stays shut to the garage until the next match is shown.
		TournamentGarageMgr.instance._MenuState = TournamentGarageMgr.MenuState.TournamentsProcessingResults1;
		SlideCardIn();
		ResultsResultsPanel.MatchesTransform = SelectedTournament._MatchSchedule[round].transform;
		if(round < groupRounds)
			ResultsResultsPanel.Show();
		else
			ResultsResultsPanel.ShowKnockout();
		TournamentCard.instance.ShowStartResults();
		yield return new WaitForSeconds(4f);

		if(round < groupRounds)
		{
			// The table moves from the standings before this round to the standings after it.
			GroupResultsPanel._group = PlayersGroup();
			GroupResultsPanel.start = Stores(round);
			GroupResultsPanel.end = Stores(round + 1);
			if(round == groupRounds - 1)
				GroupResultsPanel.ShowWithKnockOut();
			else
				GroupResultsPanel.Show();
			TournamentCard.instance.ShowGroupsFromResults();
			yield return new WaitForSeconds(7f);
		}

		if(over)
			TournamentGarageMgr.instance._MultiMessage.Show(message, message.special);
		else if(round < groupRounds)
			TournamentCard.instance.ShowNextMatchFromGroups();
		else
			TournamentCard.instance.ShowNextMatchFromResults();
	}

	/// <summary>
	/// What a finished round decides. A group round moves the standings, and after the last one the
	/// first two of each group go through to the first knockout round, the rest are out. A knockout
	/// round knocks its losers out and sends its winners on, into the first free place of the next
	/// match, or to the end node after the final. A draw goes to team 1.
	/// </summary>
	void Progress(int round)
	{
		int groupRounds = SelectedTournament._GroupGameSchedule.Length;
		if(round < groupRounds)
		{
			SelectedTournament._GroupGameSchedule[round].UpdateStoreage();
			if(round == groupRounds - 1 && groupRounds < SelectedTournament._MatchSchedule.Length - 1)
			{
				List<TournamentMatch> knockout = Matches(groupRounds);
				for(int g = 0; g < SelectedTournament._TournamentGroups.Count; g++)
				{
					List<TournamentTeams> table = GroupTable(SelectedTournament._TournamentGroups[g]);
					// A group's winner meets the runner-up of its neighbour: A with B, C with D...
					knockout[g % knockout.Count].Team1 = table[0];
					knockout[(g ^ 1) % knockout.Count].Team2 = table[1];
					for(int i = 2; i < table.Count; i++)
						table[i].knockedOut = true;
				}
			}
			return;
		}
		foreach(TournamentMatch m in Matches(round))
		{
			TournamentTeams winner = m.team2Goals > m.team1Goals ? m.Team2 : m.Team1;
			TournamentTeams loser = winner == m.Team1 ? m.Team2 : m.Team1;
			loser.knockedOut = true;
			if(m.WinnersNextMatch)
			{
				if(m.WinnersNextMatch.Team1 == null)
					m.WinnersNextMatch.Team1 = winner;
				else
					m.WinnersNextMatch.Team2 = winner;
			}
			if(m.EndNode)
			{
				m.EndNode.Winner = winner;
				m.EndNode.RunnerUp = loser;
			}
		}
	}

	// The player's fixture of the current stage, if the player has one.
	void SetupNextMatch()
	{
		match = null;
		foreach(TournamentMatch m in Matches(TournamentStage))
		{
			if(m.Team1 == SelectedTournament.playersTeam || m.Team2 == SelectedTournament.playersTeam)
			{
				match = m;
				m.playerIsCar2 = m.Team2 == SelectedTournament.playersTeam;
			}
		}
		if(match)
			UpdateCar2();
	}

	void SlideCardIn()
	{
		HOTween.To(TournamentGarageMgr.instance.TournamentsCard, 0.5f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutExpo));
		_TournamentCardMgr.MoveToHook(TournamentCard.instance.code);
	}

	List<TournamentMatch> Matches(int round)
	{
		List<TournamentMatch> matches = new List<TournamentMatch>();
		foreach(Transform child in SelectedTournament._MatchSchedule[round].transform)
		{
			TournamentMatch m = child.GetComponent<TournamentMatch>();
			if(m)
				matches.Add(m);
		}
		return matches;
	}

	bool RoundPlayed(int round)
	{
		List<TournamentMatch> matches = Matches(round);
		return matches.Count > 0 && matches.TrueForAll(delegate(TournamentMatch m) { return m.played; });
	}

	TournamentGroup PlayersGroup()
	{
		foreach(TournamentGroup group in SelectedTournament._TournamentGroups)
		{
			if(System.Array.IndexOf(group.Teams, SelectedTournament.playersTeam) >= 0)
				return group;
		}
		return null;
	}

	// The stores of the first count group rounds.
	TournamentGroupStore[] Stores(int count)
	{
		TournamentGroupStore[] stores = new TournamentGroupStore[count];
		System.Array.Copy(SelectedTournament._GroupGameSchedule, stores, count);
		return stores;
	}
}
