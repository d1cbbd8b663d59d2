using UnityEngine;
using Xunit;

public class TournamentTests : GameTest {
	// A tournament object as its prefab holds it: teams, groups, one object a round with its
	// fixtures (team names pairwise), a store on each group round, the end node last.
	static Tournament Cup(TournamentTeams[][] groups, string[][] rounds) {
		GameObject go = Inactive("Cup");
		Tournament cup = go.AddComponent<Tournament>();
		cup.SAVECODE = "CUP";
		System.Collections.Generic.List<TournamentTeams> teams = new System.Collections.Generic.List<TournamentTeams>();
		foreach (TournamentTeams[] group in groups) {
			cup._TournamentGroups.Add(new TournamentGroup { Name = "G" + cup._TournamentGroups.Count, Teams = group });
			teams.AddRange(group);
		}
		cup._TournamentTeams = teams.ToArray();
		cup.playersTeam = teams.Find(t => t.playersTeam);
		cup._MatchSchedule = new GameObject[rounds.Length + 1];
		cup._GroupGameSchedule = new TournamentGroupStore[rounds.Length];
		for (int r = 0; r <= rounds.Length; r++) {
			cup._MatchSchedule[r] = new GameObject("R" + r);
			cup._MatchSchedule[r].transform.parent = go.transform;
			cup._MatchSchedule[r].AddComponent<TournamentMatchDetails>();
			if (r == rounds.Length) {
				cup._MatchSchedule[r].AddComponent<TournamentEndNode>();
				break;
			}
			cup._GroupGameSchedule[r] = cup._MatchSchedule[r].AddComponent<TournamentGroupStore>();
			for (int m = 0; m < rounds[r].Length; m += 2) {
				GameObject fixture = new GameObject("M" + m);
				fixture.transform.parent = cup._MatchSchedule[r].transform;
				TournamentMatch match = fixture.AddComponent<TournamentMatch>();
				match.Team1 = teams.Find(t => t.name_long == rounds[r][m]);
				match.Team2 = teams.Find(t => t.name_long == rounds[r][m + 1]);
			}
		}
		return cup;
	}

	static TournamentMgr Garage(Tournament cup) {
		GameObject go = Inactive("TournamentMgr");
		TournamentMgr mgr = go.AddComponent<TournamentMgr>();
		mgr.Setup._TournamentResults = go.AddComponent<TournamentResults>();
		mgr.TournamentSets = new TournamentSet[] { new TournamentSet { Tournaments = new GameObject[] { cup.gameObject } } };
		go.SetActive(true);
		cup.gameObject.SetActive(true);
		return mgr;
	}

	// A league of four: the player picks it, plays round 1 as the away side and wins 3-1; back in
	// the garage the result is entered, the other fixture is played, the table moves and round 2 is
	// set up.
	[Fact]
	public void SelectedTournamentTakesThePlayersResultAndSetsUpTheNextRound() {
		Engine.Scenes["Garage"] = () => {
			TournamentTeams[] teams = { Team("Rockets", true), Team("Owls"), Team("Bears"), Team("Cats") };
			Garage(Cup(new[] { teams }, new[] { new[] { "Owls", "Rockets", "Bears", "Cats" }, new[] { "Rockets", "Bears", "Cats", "Owls" } }));
		};
		Application.LoadLevel("Garage");
		Engine.Frames(2);
		Tournament cup = Object.FindObjectOfType(typeof(Tournament)) as Tournament;
		TournamentMgr.instance.SelectTournament(cup);

		Assert.Same(cup, TournamentMgr.instance.SelectedTournament);
		Assert.Same(Fixture(cup, 0, 0), TournamentMgr.instance.match);
		Assert.True(TournamentMgr.instance.match.playerIsCar2);
		Assert.Equal("Owls", MatchSettings.team2NameLong);
		Assert.Equal(1, PlayerPrefs.GetInt("TournamentStarted"));

		// What MatchMgr.GameEnded stores at full time: the player is team 1 of the match scene.
		TournamentResults results = new GameObject("MatchMgr").AddComponent<TournamentResults>();
		results.team1Goals = 3;
		results.team2Goals = 1;
		results.NeedsProcessing = true;
		results.SAVE();
		Application.LoadLevel("Garage");
		Engine.Frames(4);

		cup = TournamentMgr.instance.SelectedTournament;
		Assert.Equal("CUP", cup.SAVECODE);
		Assert.Equal(1, Fixture(cup, 0, 0).team1Goals);
		Assert.Equal(3, Fixture(cup, 0, 0).team2Goals);
		Assert.True(Fixture(cup, 0, 1).played);
		Assert.Equal(3, cup._GroupGameSchedule[0].teams[0].Points);
		Assert.Equal(1, TournamentMgr.instance.TournamentStage);
		Assert.Same(Fixture(cup, 1, 0), TournamentMgr.instance.match);
		Assert.Equal("Bears", MatchSettings.team2NameLong);
		Assert.Equal(0, PlayerPrefs.GetInt("Results_NeedsProcessing"));
		Assert.Empty(Engine.Errors);
	}

	// 3 points a win, 1 a draw, 0 a loss, summed over every match of a team; level points are
	// split by goal difference. Counting again changes nothing.
	[Fact]
	public void GroupTableCountsPointsThenGoalDifference() {
		TournamentTeams[] teams = { Team("A", true), Team("B"), Team("C"), Team("D") };
		Tournament cup = Cup(new[] { teams }, new[] { new[] { "A", "B", "C", "D", "A", "C", "B", "D" } });
		TournamentMgr mgr = Garage(cup);
		Engine.Frame();
		mgr.SelectTournament(cup);
		int[,] scores = { { 2, 0 }, { 1, 0 }, { 1, 1 }, { 0, 0 } };
		for (int m = 0; m < 4; m++) {
			TournamentMatch match = Fixture(cup, 0, m);
			match.team1Goals = scores[m, 0];
			match.team2Goals = scores[m, 1];
			match.played = true;
		}
		TournamentGroupStore store = cup._GroupGameSchedule[0];
		store.UpdateStoreage();
		store.UpdateStoreage();

		Assert.Equal(new[] { 4, 1, 4, 1 }, System.Array.ConvertAll(store.teams, t => t.Points));
		Assert.Equal(new[] { 2, -2, 1, -1 }, System.Array.ConvertAll(store.teams, t => t.GoalDif));
		Assert.Equal(new[] { "A", "C", "D", "B" }, mgr.GroupTable(cup._TournamentGroups[0]).ConvertAll(t => t.name_long).ToArray());
	}
}
