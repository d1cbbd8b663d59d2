using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// Browsing and entering tournaments, the tournament card, results, tables and the prize.
public class TournamentJobsTests : GameTest {
	// A tournament as its prefab holds it: its groups, then one object a round with a fixture a pair
	// of names ("" for a place the draw fills), the end node last. The first groupRounds rounds carry
	// a store; in the knockout rounds the winners of fixtures 2m and 2m+1 meet in fixture m of the
	// next round, and the final's winner goes to the end node.
	static Tournament Cup(string name, int groupRounds, TournamentTeams[][] groups, params string[][] rounds) {
		GameObject go = Inactive(name);
		Tournament cup = go.AddComponent<Tournament>();
		cup.Name = name;
		cup.Description = name + " for four";
		cup.SAVECODE = name.Substring(0, 3);
		cup.Prize = 5000;
		cup.GoldenBallPrize = 2;
		List<TournamentTeams> teams = new List<TournamentTeams>();
		foreach (TournamentTeams[] group in groups) {
			cup._TournamentGroups.Add(new TournamentGroup { Name = "Group " + (char)('A' + cup._TournamentGroups.Count), Teams = group });
			teams.AddRange(group);
		}
		cup._TournamentTeams = teams.ToArray();
		cup.playersTeam = teams.Find(t => t.playersTeam);
		cup._MatchSchedule = new GameObject[rounds.Length + 1];
		cup._GroupGameSchedule = new TournamentGroupStore[groupRounds];
		TournamentEndNode end = null;
		for (int r = rounds.Length; r >= 0; r--) {
			GameObject round = new GameObject("R" + r);
			round.transform.parent = go.transform;
			round.AddComponent<TournamentMatchDetails>();
			cup._MatchSchedule[r] = round;
			if (r == rounds.Length) {
				end = round.AddComponent<TournamentEndNode>();
				continue;
			}
			if (r < groupRounds) {
				cup._GroupGameSchedule[r] = round.AddComponent<TournamentGroupStore>();
			}
			for (int m = 0; m < rounds[r].Length; m += 2) {
				TournamentMatch match = new GameObject("M" + m).AddComponent<TournamentMatch>();
				match.transform.parent = round.transform;
				match.Team1 = teams.Find(t => t.name_long == rounds[r][m]);
				match.Team2 = teams.Find(t => t.name_long == rounds[r][m + 1]);
				match.Team1Car = 1;
				match.Team2Car = 3;
				if (r >= groupRounds && r == rounds.Length - 1) {
					match.EndNode = end;
				} else if (r >= groupRounds) {
					match.WinnersNextMatch = Fixture(cup, r + 1, m / 4);
				}
			}
		}
		return cup;
	}

	static TournamentTeams[] Teams(params string[] names) {
		return Array.ConvertAll(names, n => Team(n, n == "Rockets"));
	}

	static TournamentMgr Mgr(params Tournament[] cups) {
		GameObject go = Inactive("TournamentMgr");
		TournamentMgr mgr = go.AddComponent<TournamentMgr>();
		mgr.Setup._TournamentResults = go.AddComponent<TournamentResults>();
		mgr.TournamentSets = new TournamentSet[] { new TournamentSet { Tournaments = Array.ConvertAll(cups, c => c.gameObject) } };
		return mgr;
	}

	static void Activate(TournamentMgr mgr) {
		mgr.gameObject.SetActive(true);
		foreach (GameObject cup in mgr.TournamentSets[0].Tournaments) {
			cup.SetActive(true);
		}
	}

	// The garage's manager with the parts its tournament screens reach, the career's pop-ups (each
	// set's button reads its own name; the tournament won set runs step 5, the other ones step 4),
	// the menu sounds and the cars 0, 1 and 3.
	static TournamentGarageMgr Garage() {
		foreach (string car in new[] { "Car_Rally_SR2", "Car_Limp_SR2", "Car_Muscle_SR2" }) {
			Resources.Register(car, Engine.Prefab(car));
		}
		Panel<MenuSounds>("MenuSounds");
		GameObject go = Inactive("CareerMgr");
		CareerMgr career = go.AddComponent<CareerMgr>();
		career.enabled = false;
		foreach (FieldInfo f in typeof(CareerMgr).GetFields()) {
			if (f.FieldType == typeof(MessageSet)) {
				MessageSet set = new GameObject(f.Name).AddComponent<MessageSet>();
				set.Messages = new MessageGroup[] { new MessageGroup { Messages = new MessageEntry[0], ButtonString = f.Name } };
				set.special = f.Name == "TOURNAMENT_WON" ? 5 : 4;
				f.SetValue(career, set);
			}
		}
		go.SetActive(true);

		go = Inactive("MultiMessage");
		MultiMessage message = Fill(go.AddComponent<MultiMessage>(), false, typeof(MenuButton));
		message.MessagePanelHook = message.MessagePanelTable.transform;
		message.menuButton._MenuButtonMessage = new MenuButtonMessage { target = go, Function = "Next" };
		go.SetActive(true);

		go = Inactive("TournamentGarageMgr");
		TournamentGarageMgr tgm = Fill(go.AddComponent<TournamentGarageMgr>());
		tgm.GUIDisable.AddComponent<BoxCollider>();
		tgm.StandingsCover = Panel<UIColorAnimator>("StandingsCover");
		tgm.StandingsCoverVin = Panel<UIColorAnimator>("StandingsCoverVin");
		tgm._GarageCameraController = Fill(Inactive("GarageCamera").AddComponent<GarageCameraController>());
		tgm.Menu_CareerMain = Panel<DisableList>("CareerMain");
		tgm._MultiMessage = message;
		go.SetActive(true);
		return tgm;
	}

	static string Shown(MultiMessage message) {
		return message._state == MultiMessage.state.Closed ? null : message.ButtonTitleField.text.Replace("Missing: ", "");
	}

	// A card's button, three levels under the card.
	static GameObject Button(Transform tab) {
		GameObject button = new GameObject("Button");
		button.transform.parent = new GameObject("Hook").transform;
		button.transform.parent.parent = tab;
		return button;
	}

	// The tournament card as the garage holds it, with its card manager; the tournament manager must
	// be awake first.
	static TournamentCard Card(TournamentMgr mgr) {
		mgr._TournamentCardMgr = Panel<TournamentCardMgr>("Cards");
		GameObject go = Inactive("TournamentCard");
		TournamentCard card = Fill(go.AddComponent<TournamentCard>(), false, typeof(MenuButton), typeof(TournamentCardInfo));
		mgr._TournamentCardMgr.transforms = new[] { card.transform };
		foreach (char g in "ABCDEFGH") {
			((MenuButton)typeof(TournamentCard).GetField("Group" + g + "_Button").GetValue(card)).icon.AddComponent<UISprite>();
		}
		card.TournamentCardGroupButtonHook.gameObject.AddComponent<UITable>();
		go.SetActive(true);
		return card;
	}

	// The four result tables the tournament manager fills: the card's Results and Groups tabs and
	// the two shown after a match.
	static void Panels(TournamentMgr mgr) {
		mgr.ResultsPanel = Results("ResultsPanel");
		mgr.ResultsResultsPanel = Results("ResultsResultsPanel");
		mgr.GroupPanel = Groups("GroupPanel");
		mgr.GroupResultsPanel = Groups("GroupResultsPanel");
	}

	static TournamentMatchResultsPanel Results(string name) {
		GameObject go = Inactive(name);
		TournamentMatchResultsPanel panel = Fill(go.AddComponent<TournamentMatchResultsPanel>());
		panel.Tab = Prefab<TournamentMatchResultsPanelTab>("ResultTab");
		panel.MatchesHook.gameObject.AddComponent<UITable>();
		go.SetActive(true);
		return panel;
	}

	// Rows sort by name, one a line.
	static TournamentGroupResultsPanel Groups(string name) {
		GameObject go = Inactive(name);
		TournamentGroupResultsPanel panel = Fill(go.AddComponent<TournamentGroupResultsPanel>());
		panel.Tab = Prefab<TournamentGroupResultsPanelTab>("GroupTab");
		foreach (UIWidget widget in panel.Tab.GetComponentsInChildren<UIWidget>()) {
			widget.gameObject.AddComponent<UIColorAnimator>();
		}
		panel.Tab.GetComponent<TournamentGroupResultsPanelTab>().backBar.AddComponent<UIColorAnimator>();
		UITable table = panel.TeamsHook.gameObject.AddComponent<UITable>();
		table.sorted = true;
		table.columns = 1;
		go.SetActive(true);
		return panel;
	}

	// The group table's rows from the top.
	static List<TournamentGroupResultsPanelTab> Rows(TournamentGroupResultsPanel panel) {
		List<TournamentGroupResultsPanelTab> rows = new List<TournamentGroupResultsPanelTab>(panel.TeamsHook.GetComponentsInChildren<TournamentGroupResultsPanelTab>());
		rows.Sort((a, b) => b.transform.localPosition.y.CompareTo(a.transform.localPosition.y));
		return rows;
	}

	// The teams in the group table.
	static string[] Shown(TournamentGroupResultsPanel panel) {
		List<string> names = Rows(panel).ConvertAll(r => r.team.name_long);
		names.Sort();
		return names.ToArray();
	}

	// A national side that always scores the same.
	static void Scores(TournamentTeams team, int goals) {
		team.InterTeam = true;
		team.minGoals = goals;
		team.maxGoals = goals + 1;
	}

	// A set card opens on its first tournament; a tournament button previews another.
	[Fact]
	public void SetCardPreviewsItsTournaments() {
		Tournament league = Cup("League", 1, new[] { Teams("Rockets", "Owls", "Bears", "Cats") }, new[] { "Rockets", "Owls", "Bears", "Cats" });
		Tournament cup = Cup("Cup", 0, new[] { Teams("Rockets", "Owls", "Bears", "Cats") }, new[] { "Rockets", "Owls", "Bears", "Cats" }, new[] { "", "" });
		cup.Prize = 9000;
		cup._MatchSchedule[0].GetComponent<TournamentMatchDetails>().stadium = Tournament.StadiumsAll.Stadium_Ice;
		Texture2D ice = new Texture2D(4, 4);
		Resources.Register("GUIExtras/NextMatch_Ice", ice);
		Activate(Mgr(league, cup));
		TournamentSetCardMgr cards = Panel<TournamentSetCardMgr>("SetCards");
		TournamentSetInfo info = Panel<TournamentSetInfo>("SetInfo");
		GameObject go = Inactive("SetCard");
		TournamentSetCard card = Fill(go.AddComponent<TournamentSetCard>());
		card._TournamentSetInfo = info;
		card.unlocked = true;
		go.SetActive(true);
		cards.transforms = new[] { card.transform };
		// The team list: a button for each team object tagged Respawn.
		foreach (TournamentTeams team in league._TournamentTeams) {
			team.gameObject.tag = "Respawn";
		}
		TeamsMgr teams = Panel<TeamsMgr>("Teams");
		teams._button = Prefab<ButtonTournamentTeam>("TeamButton");
		Engine.Frame();
		List<string> names = new List<string>();
		foreach (Transform t in teams.parentToMe) {
			names.Add(t.GetComponent<ButtonTournamentTeam>().label.text);
		}
		names.Sort();
		Assert.Equal(new[] { "Bears", "Cats", "Owls", "Rockets" }, names);

		cards.gameObject.SendMessage("Show", Button(card.MainTab));
		Engine.Run(2f);
		Assert.Equal(TournamentSetCard.state.Open, card._state);
		Assert.Equal("LEAGUE", info.titleLable.text);
		Assert.Equal("Number of Matches - 1", info.MatchesLabel.text);

		TournamentSetTournamentButton second = new GameObject("Cup").AddComponent<TournamentSetTournamentButton>();
		second.code = 1;
		info.gameObject.SendMessage("ChangeTournament", second.gameObject);
		Engine.Run(2f);
		Assert.Equal(1, TournamentMgr.instance.SelectedTournamentCode);
		Assert.Equal("CUP", info.titleLable.text);
		Assert.Equal("Cup for four", info.description.text);
		Assert.Equal("Grand Prize - $9000", info.prizeLabel.text);
		Assert.Equal("Match Length - 180", info.matchLengthLabel.text);
		Assert.Equal("Number of Matches - 2", info.MatchesLabel.text);
		Assert.Same(ice, info.texture.mainTexture);
		Assert.Equal(Vector3.zero, info.transform.localPosition);

		// A locked tournament changes nothing.
		TournamentSetTournamentButton locked = new GameObject("Locked").AddComponent<TournamentSetTournamentButton>();
		locked.locked = true;
		info.gameObject.SendMessage("ChangeTournament", locked.gameObject);
		Engine.Run(2f);
		Assert.Equal(1, TournamentMgr.instance.SelectedTournamentCode);
		Assert.Equal("CUP", info.titleLable.text);
		Assert.Empty(Engine.Errors);
	}

	// The tabs slide in centred on the first tournament not won yet; entering asks for the car
	// grade the tournament needs, then starts it and the tabs fly out.
	[Fact]
	public void TabEntersATournamentWithACarOfItsGrade() {
		Tournament cup = Cup("Cup", 0, new[] { Teams("Rockets", "Owls", "Bears", "Cats") }, new[] { "Rockets", "Owls", "Bears", "Cats" }, new[] { "", "" });
		Tournament bowl = Cup("Bowl", 0, new[] { Teams("Rockets", "Owls", "Bears", "Cats") }, new[] { "Owls", "Rockets", "Bears", "Cats" }, new[] { "", "" });
		bowl.spec = UpgradeCarNode.Spec.C_Spec;
		PlayerPrefs.SetInt("CupwinCount", 1);
		PlayerPrefs.SetInt("matchCon", 1);
		TournamentGarageMgr tgm = Garage();
		// Car 0 is E-Spec with an E part still to buy; car 1 is B-Spec.
		UpgradeMgr upgrades = Inactive("UpgradeMgr").AddComponent<UpgradeMgr>();
		upgrades.Cars = new UpgradeCarNode[2];
		for (int i = 0; i < 2; i++) {
			upgrades.Cars[i] = new GameObject("Car" + i).AddComponent<UpgradeCarNode>();
			upgrades.Cars[i].CodeName = "Car" + i;
			upgrades.Cars[i].startSpec = i == 0 ? UpgradeCarNode.Spec.E_Spec : UpgradeCarNode.Spec.B_Spec;
			upgrades.Cars[i].maxSpec = i == 0 ? UpgradeCarNode.Spec.S_Spec : UpgradeCarNode.Spec.B_Spec;
		}
		GameObject part = new GameObject("Tires");
		part.transform.parent = new GameObject("Engine").transform;
		part.transform.parent.parent = upgrades.Cars[0].transform;
		UpgradeNode tires = part.AddComponent<UpgradeNode>();
		tires.Title = "Tires";
		tires.spec = UpgradeNode.Spec.E_Spec;
		tires.Setup();
		upgrades.gameObject.SetActive(true);
		TournamentMgr mgr = Mgr(cup, bowl);
		mgr._TournamentTabMgr = Panel<TournamentTabMgr>("Tabs");
		mgr._TournamentTabMgr.TournamentTabs = new TournamentTab[2];
		for (int i = 0; i < 2; i++) {
			GameObject go = Inactive("Tab" + i);
			go.transform.parent = mgr._TournamentTabMgr.hookTrans;
			TournamentTab tab = Fill(go.AddComponent<TournamentTab>(), false, typeof(MenuButton));
			tab._Tournament = i == 0 ? cup : bowl;
			tab.unlocked = true;
			tab.trophyGo.AddComponent<MeshRenderer>();
			go.SetActive(true);
			mgr._TournamentTabMgr.TournamentTabs[i] = tab;
		}
		TournamentDots dots = Panel<TournamentDots>("Dots");
		dots.hook.gameObject.AddComponent<UIGrid>();
		dots.dotPrefab = Prefab<TournamentDots_Dot>("Dot");
		Activate(mgr);
		Engine.Frame();

		// The garage's Tournaments button.
		mgr.ShowTournaments();
		Engine.Run(2f);
		Assert.Equal(Vector3.zero, mgr._TournamentTabMgr.transform.localPosition);
		Assert.Equal(1, mgr._TournamentTabMgr._UICenterOnChild.recenterNumber);
		Assert.Equal(new[] { "TrophyStar_Filled", "TrophyStar_Outline" }, Array.ConvertAll(dots.dotsList, d => d.sprite.spriteName));

		TournamentTab bowlTab = mgr._TournamentTabMgr.TournamentTabs[1];
		bowlTab.gameObject.SendMessage("OpenTournament");
		Engine.Run(1f);
		Assert.Equal("TOURNAMENT_UPGRADE_CAR", Shown(tgm._MultiMessage));
		Assert.Equal(0, PlayerPrefs.GetInt("matchCon"));
		Assert.Equal(0, PlayerPrefs.GetInt("TournamentStarted"));
		tgm._MultiMessage.menuButton.gameObject.SendMessage("OnClick");
		Engine.Run(1f);

		tgm.currentCarNumber = 1;
		bowlTab.gameObject.SendMessage("OpenTournament");
		Engine.Run(1f);
		Assert.Null(Shown(tgm._MultiMessage));
		Assert.Same(bowl, mgr.SelectedTournament);
		Assert.Equal("Bow", PlayerPrefs.GetString("TournamentSelected"));
		Assert.Equal(1, PlayerPrefs.GetInt("TournamentStarted"));
		Assert.True(bowlTab == null);
		Assert.True(mgr._TournamentTabMgr.TournamentTabs[0] == null);
		Assert.Empty(Engine.Errors);
	}

	// Back in the garage with a league under way and a match left unfinished, the card opens on
	// the next match with the team name entered before the garage was loaded again, shows the
	// opponent's car, and its kick-off loads the round's venue with the player's own car.
	[Fact]
	public void CardShowsTheNextMatchAndKicksOff() {
		List<string> loads = BootTests.Record("Empty", "MatchScene_Stadium_OutDoor_Grass_Night");
		UnityEngine.Object.DontDestroyOnLoad(Program.BuildLoadingScreen().gameObject);
		PlayerPrefs.SetInt("TournamentStarted", 1);
		PlayerPrefs.SetString("TournamentSelected", "Lea");
		PlayerPrefs.SetInt("matchCon", 1);
		PlayerPrefs.SetInt("currentCar", 3);
		Texture2D grass = new Texture2D(4, 4);
		Resources.Register("GUIExtras/NextMatch_OutdoorGrassNight", grass);
		Engine.Scenes["Menu_TournamentView"] = () => {
			Tournament league = Cup("League", 2, new[] { Teams("Rockets", "Owls", "Bears", "Cats") }, new[] { "Owls", "Rockets", "Bears", "Cats" }, new[] { "Rockets", "Bears", "Cats", "Owls" });
			league._MatchSchedule[0].GetComponent<TournamentMatchDetails>().stadium = Tournament.StadiumsAll.OutDoor_Grass_Night;
			Garage()._TextureMaker = Inactive("TextureMaker").AddComponent<TextureMakerNew>();
			TournamentGarageMgr.instance._TextEntryTeamName = Panel<TextEntryTeamName>("TeamName");
			Activate(Mgr(league));
			Card(TournamentMgr.instance);
		};
		Application.LoadLevel("Menu_TournamentView");
		Engine.Frames(2);
		TournamentGarageMgr.instance.ChangeTeamNameFirst();
		TournamentGarageMgr.instance._TextEntryTeamName.textLabel.text = "Lions";
		TournamentGarageMgr.instance._TextEntryTeamName.SendMessage("Enter");
		Engine.Frame();
		Application.LoadLevel("Menu_TournamentView");
		Engine.Frames(3);
		TournamentGarageMgr tgm = TournamentGarageMgr.instance;
		TournamentMgr mgr = TournamentMgr.instance;
		TournamentCard card = TournamentCard.instance;

		mgr._TournamentCardMgr.gameObject.SendMessage("Show", Button(card.MainTab));
		Engine.Run(2f);
		Assert.Equal(TournamentCard.state.Open, card._state);
		Assert.Equal(TournamentGarageMgr.MenuState.TournamentsCardOpen, tgm._MenuState);
		Assert.Equal("LEAGUE", card.TitleLabel.text);
		Assert.Equal("0/2", card.progressLabel.text);
		Assert.Equal("Group - Round 1", card.NextMatchLabel.text);
		Assert.Equal("CONTINUE MATCH", card.NextLabel.text);
		Assert.Equal("Lions VS Owls", card.TeamLabel.text);
		Assert.Equal("TournamentCard_icon_tournament", card.iconSprite.spriteName);
		Assert.Same(grass, card.texture.mainTexture);
		Assert.True(card.NoBoostGO.activeSelf);
		// The player is the away side: the home side's car is shown.
		Assert.Equal(1, tgm.currentCarNumber);
		Assert.Equal(1, PlayerPrefs.GetInt("TournamentStarted"));

		MatchSettings.matchScoreTeam1 = 3;
		mgr.gameObject.SendMessage("KickOff");
		Engine.Run(6f);
		Assert.Equal(new[] { "Empty", "MatchScene_Stadium_OutDoor_Grass_Night" }, loads);
		Assert.Equal(3, CarSetupSettings.car1_Type);
		Assert.Equal(1, CarSetupSettings.car2_Type);
		Assert.Equal("Owls", MatchSettings.team2NameLong);
		Assert.Equal(0, MatchSettings.matchScoreTeam1);
		Assert.Empty(Engine.Errors);
		MatchSettings.ResetSetting();
		CarSetupSettings.car1_Type = CarSetupSettings.car2_Type = 0;
	}

	// The match scene stores the player's semi-final, a rematch clears it and the replay's
	// result stands; back in the garage the other semi-final is played out with no draw and the two
	// winners meet in the final.
	[Fact]
	public void KnockoutResultIsEnteredAndTheOtherTieSimulatedWithoutADraw() {
		UnityEngine.Object.DontDestroyOnLoad(Program.BuildLoadingScreen().gameObject);
		Engine.Scenes["Menu_TournamentView"] = () => {
			TournamentTeams[] teams = Teams("Rockets", "Owls", "Bears", "Cats");
			// Two national sides that always score 2 in 90 minutes.
			for (int i = 2; i < 4; i++) {
				teams[i].InterTeam = true;
				teams[i].minGoals = 2;
				teams[i].maxGoals = 3;
			}
			Activate(Mgr(Cup("Cup", 0, new[] { teams }, new[] { "Rockets", "Owls", "Bears", "Cats" }, new[] { "", "" })));
		};
		TournamentResults results = null;
		MatchMgr matchMgr = null;
		Engine.Scenes["MatchScene_Stadium_City_Day"] = () => {
			GameObject go = Inactive("MatchMgr");
			matchMgr = go.AddComponent<MatchMgr>();
			results = go.AddComponent<TournamentResults>();
		};
		Application.LoadLevel("Menu_TournamentView");
		Engine.Frames(2);
		TournamentMgr.instance.SelectTournament(TournamentMgr.instance.TournamentSets[0].Tournaments[0].GetComponent<Tournament>());
		Application.LoadLevel("MatchScene_Stadium_City_Day");
		Engine.Frame();

		// Full time, lost 1-3: stored as MatchMgr.GameEnded stores it, then a rematch.
		results.team1Goals = 1;
		results.team2Goals = 3;
		results.NeedsProcessing = true;
		results.SAVE();
		matchMgr.Rematch();
		Assert.Equal(0, PlayerPrefs.GetInt("Results_NeedsProcessing"));
		Assert.Equal(0, PlayerPrefs.GetInt("Results_team2"));
		Engine.Run(6f);
		results.team1Goals = 4;
		results.team2Goals = 2;
		results.NeedsProcessing = true;
		results.SAVE();
		Application.LoadLevel("Menu_TournamentView");
		Engine.Frames(3);

		Tournament cup = TournamentMgr.instance.SelectedTournament;
		TournamentMatch other = Fixture(cup, 0, 1);
		Assert.Equal(new[] { 4, 2 }, new[] { Fixture(cup, 0, 0).team1Goals, Fixture(cup, 0, 0).team2Goals });
		Assert.Equal(5, other.team1Goals + other.team2Goals);
		Assert.Equal(other.team1Goals, PlayerPrefs.GetInt("CupR0_1team1Goals"));
		Assert.Equal(1, PlayerPrefs.GetInt("CupR0_1played"));
		TournamentMatch final = Fixture(cup, 1, 0);
		Assert.Equal("Rockets", final.Team1.name_long);
		Assert.Equal(other.team1Goals > other.team2Goals ? "Bears" : "Cats", final.Team2.name_long);
		Assert.True(other.Team1.knockedOut != other.Team2.knockedOut);
		Assert.Same(final, TournamentMgr.instance.match);
		Assert.Equal(final.Team2.name_long, MatchSettings.team2NameLong);
		Assert.Empty(Engine.Errors);
		MatchSettings.ResetSetting();
	}

	// Back from the last group round, the garage shows the round's results, then the group
	// table moving from the standings before the round to those after it: the rows re-sort after
	// 6 s, the teams out turn red and the player's name green; then the card shows the knockout match. The
	// table shown again while open keeps the teams out marked.
	[Fact]
	public void GroupTableMovesToTheNewStandings() {
		PlayerPrefs.SetString("TeamName", "Rockets");
		PlayerPrefs.SetInt("TournamentStarted", 1);
		PlayerPrefs.SetString("TournamentSelected", "Gro");
		PlayerPrefs.SetInt("Results_NeedsProcessing", 1);
		PlayerPrefs.SetInt("Results_team1", 3);
		TournamentTeams[] a = Teams("Rockets", "Owls", "Bears", "Cats");
		TournamentTeams[] b = Teams("Lions", "Wolves", "Foxes", "Hawks");
		Scores(a[2], 1);
		Scores(a[3], 0);
		Scores(b[0], 2);
		Scores(b[1], 0);
		Scores(b[2], 2);
		Scores(b[3], 1);
		Tournament cup = Cup("Groups", 1, new[] { a, b }, new[] { "Rockets", "Owls", "Bears", "Cats", "Lions", "Wolves", "Foxes", "Hawks" }, new[] { "", "", "", "" }, new[] { "", "" });
		TournamentGarageMgr tgm = Garage();
		TournamentMgr mgr = Mgr(cup);
		Panels(mgr);
		Activate(mgr);
		TournamentCard card = Card(mgr);
		Engine.Run(5f);
		Assert.Equal(TournamentGarageMgr.MenuState.TournamentsProcessingResults1, tgm._MenuState);
		Assert.Equal(4, mgr.ResultsResultsPanel.MatchesHook.childCount);
		List<TournamentGroupResultsPanelTab> rows = Rows(mgr.GroupResultsPanel);
		Assert.Equal(new[] { "Bears", "Cats", "Owls", "Rockets" }, rows.ConvertAll(r => r.team.name_long));
		Assert.Equal("0", rows[3].GoalPts_Score.text);
		Assert.Equal("+3", rows[3].GoalPts_ScoreAdd.text);

		Engine.Run(6f);
		rows = Rows(mgr.GroupResultsPanel);
		Assert.Equal("GROUP A", mgr.GroupResultsPanel.label.text);
		Assert.Equal(new[] { "Rockets", "Bears", "Cats", "Owls" }, rows.ConvertAll(r => r.team.name_long));
		Assert.Equal(new[] { "3", "3", "0", "0" }, rows.ConvertAll(r => r.GoalPts_Score.text));
		Assert.Equal(new[] { "3", "1", "-1", "-3" }, rows.ConvertAll(r => r.GoalDif_Score.text));
		Assert.Equal(Color.green, rows[0].teamName.GetComponent<UIColorAnimator>().color);
		Assert.Equal(Color.white, rows[1].teamName.GetComponent<UIColorAnimator>().color);

		Engine.Run(2f);
		Assert.Equal(new Color(0.5f, 0.1f, 0.1f).ToString(), rows[3].teamName.GetComponent<UIColorAnimator>().color.ToString());
		Assert.Equal(TournamentGarageMgr.MenuState.TournamentsCardOpen, tgm._MenuState);
		Assert.Equal(TournamentCard.state.Open, card._state);
		Assert.Equal("Rockets VS Foxes", card.TeamLabel.text);
		// Shown again with the knockout while open, the table opens anew with the teams out still marked.
		Assert.Equal(TournamentGroupResultsPanel.state.Open, mgr.GroupResultsPanel._state);
		mgr.GroupResultsPanel.ShowWithKnockOut();
		Engine.Run(9f);
		rows = Rows(mgr.GroupResultsPanel);
		Assert.Equal(TournamentGroupResultsPanel.state.Open, mgr.GroupResultsPanel._state);
		Assert.Equal(new Color(0.5f, 0.1f, 0.1f).ToString(), rows[3].teamName.GetComponent<UIColorAnimator>().color.ToString());
		Assert.Empty(Engine.Errors);
		MatchSettings.ResetSetting();
	}

	// The card's group buttons switch its table, with only the chosen group's button lit; a message
	// from an object that is no group button is ignored; after a switch the table still closes, and
	// the Groups tab opened anew shows the first group under its own title.
	[Fact]
	public void GroupButtonsSwitchTheGroupTable() {
		TournamentTeams[][] groups = new TournamentTeams[8][];
		string[] fixtures = new string[16];
		for (int g = 0; g < 8; g++) {
			groups[g] = new[] { Team("A" + g, g == 0), Team("B" + g) };
			fixtures[2 * g] = "A" + g;
			fixtures[2 * g + 1] = "B" + g;
		}
		Tournament cup = Cup("World", 1, groups, fixtures);
		Garage();
		TournamentMgr mgr = Mgr(cup);
		Panels(mgr);
		Activate(mgr);
		TournamentCard card = Card(mgr);
		TournamentGroupResultsPanel panel = mgr.GroupPanel;
		panel.card = card;
		Engine.Frame();
		mgr.SelectTournament(cup);
		Engine.Run(2f);
		card.OpenGroups();
		Engine.Run(2f);
		Assert.Equal(new[] { "A0", "B0" }, Shown(panel));

		GameObject groupA = new GameObject("GroupA");
		groupA.AddComponent<TournamentCardGroupButton>();
		GameObject groupE = new GameObject("GroupE");
		groupE.AddComponent<TournamentCardGroupButton>().code = 4;
		panel.gameObject.SendMessage("updateInfoWithGroup", new GameObject("NoGroupButton"));
		panel.gameObject.SendMessage("updateInfoWithGroup", groupE);
		Engine.Run(2f);
		Assert.Equal("GROUP E", panel.label.text);
		Assert.Equal(new[] { "A4", "B4" }, Shown(panel));
		panel.gameObject.SendMessage("updateInfoWithGroup", groupA);
		Engine.Run(2f);
		Assert.True(card.GroupA_Button.Hightlighted);
		Assert.False(card.GroupE_Button.Hightlighted);
		panel.gameObject.SendMessage("updateInfoWithGroup", groupE);
		Engine.Run(2f);

		card.OpenNextMatch();
		Engine.Run(2f);
		card.OpenGroups();
		Engine.Run(2f);
		Assert.Equal(TournamentGroupResultsPanel.state.Open, panel._state);
		Assert.Equal("GROUP A", panel.label.text);
		Assert.Equal(new[] { "A0", "B0" }, Shown(panel));
		Assert.Equal(Vector3.zero, panel.hook.localPosition);
		Assert.Empty(Engine.Errors);
		MatchSettings.ResetSetting();
	}

	// With the quarter-finals played, the card's Results tab lists them, the losers in red and
	// the player in green; its Fixtures tab has a page a round with "??" for the places still open
	// and scores once played; the overview menu lists the fixtures and the group, and its fixtures
	// card lists every round.
	[Fact]
	public void ResultsAndFixturesShowEveryRound() {
		PlayerPrefs.SetString("TeamName", "Rockets");
		string[] names = { "Rockets", "Owls", "Bears", "Cats", "Lions", "Wolves", "Foxes", "Hawks" };
		int[] goals = { 2, 1, 0, 3, 1, 0, 2, 4 };
		for (int i = 0; i < 4; i++) {
			PlayerPrefs.SetInt("CupR0_" + i + "team1Goals", goals[2 * i]);
			PlayerPrefs.SetInt("CupR0_" + i + "team2Goals", goals[2 * i + 1]);
			PlayerPrefs.SetInt("CupR0_" + i + "played", 1);
		}
		PlayerPrefs.SetInt("TournamentStarted", 1);
		PlayerPrefs.SetString("TournamentSelected", "Cup");
		Tournament cup = Cup("Cup", 0, new[] { Teams(names) }, names, new[] { "", "", "", "" }, new[] { "", "" });
		Garage();
		TournamentMgr mgr = Mgr(cup);
		Panels(mgr);
		TournamentOverViewMenu menu = Panel<TournamentOverViewMenu>("OverView");
		menu.Title.AddComponent<UILabel>();
		menu.TableGO.AddComponent<UITable>();
		TournamentOverViewCard fixtures = Panel<TournamentOverViewCard>("FixturesCard");
		fixtures.hook.gameObject.AddComponent<UITable>();
		fixtures.Setup.MatchPrefab = Prefab<TournamentOverviewCardMatch>("Match");
		fixtures.Setup.DividerPrefab = Prefab<TournamentOverviewCardDivider>("Divider");
		fixtures.transform.localPosition = Vector3.right * 2000;
		menu.Setup = new TournamentOverViewMenuSetup { _TournamentOverViewMenuCard = fixtures, ButtonPrefab = Prefab<TournamentOverviewMenuButton>("MenuButton") };
		mgr.Setup._TournamentOverViewMenu = menu;
		mgr.Setup.TournamentOverViewMenuCard = fixtures.gameObject;
		Activate(mgr);
		TournamentCard card = Card(mgr);
		TournamentOverViewTable table = card._TournamentOverViewTable = Panel<TournamentOverViewTable>("Table");
		table.TournamentOverViewTablePageHook.gameObject.AddComponent<UITable>();
		table.TournamentOverViewTablePagePrefab = Prefab<TournamentOverViewTablePage>("Page");
		table.TournamentOverViewTablePagePrefab.GetComponent<TournamentOverViewTablePage>().hook.gameObject.AddComponent<UITable>();
		table.TournamentOverViewTableResultsPrefab = mgr.ResultsPanel.Tab;
		Engine.Frames(2);
		mgr._TournamentCardMgr.gameObject.SendMessage("Show", Button(card.MainTab));
		Engine.Run(2f);

		card.OpenResults();
		Engine.Run(3f);
		TournamentMatchResultsPanelTab[] rows = mgr.ResultsPanel.MatchesHook.GetComponentsInChildren<TournamentMatchResultsPanelTab>();
		Assert.Equal(new[] { "Rockets", "Bears", "Lions", "Foxes" }, Array.ConvertAll(rows, r => r.Team1Lable.text));
		Assert.Equal(new[] { "2", "1" }, new[] { rows[0].Score1Lable.text, rows[0].Score2Lable.text });
		Assert.Equal(Color.green, rows[0].Team1Lable.color);
		Assert.Equal(Color.red, rows[0].Team2Lable.color);
		Assert.Equal(Color.red, rows[1].Team1Lable.color);
		Assert.Equal(Color.white, rows[1].Team2Lable.color);

		card.OpenFixtures();
		Engine.Run(2f);
		TournamentOverViewTablePage[] pages = table.TournamentOverViewTablePageHook.GetComponentsInChildren<TournamentOverViewTablePage>();
		Assert.Equal(new[] { "Round 1", "Round 2", "Round 3" }, Array.ConvertAll(pages, p => p.title.text));
		TournamentMatchResultsPanelTab[] semis = pages[1].hook.GetComponentsInChildren<TournamentMatchResultsPanelTab>();
		Assert.Equal(new[] { "Rockets", "Cats", "" }, new[] { semis[0].Team1Lable.text, semis[0].Team2Lable.text, semis[0].Score1Lable.text });
		Assert.Equal("Lions", semis[1].Team1Lable.text);
		TournamentMatchResultsPanelTab final = pages[2].hook.GetComponentInChildren<TournamentMatchResultsPanelTab>();
		Assert.Equal(new[] { "??", "??" }, new[] { final.Team1Lable.text, final.Team2Lable.text });
		Assert.Equal(TournamentCardInfo.state.Open, card.FixturesInfo._state);

		Transform entries = menu.TableGO.transform;
		Assert.Equal(new[] { "Fixtures & Results", "Group A" }, new[] { entries.GetChild(0).GetComponent<TournamentOverviewMenuButton>().LableName.text, entries.GetChild(1).GetComponent<TournamentOverviewMenuButton>().LableName.text });
		menu.gameObject.SendMessage("ShowCard", entries.GetChild(0).gameObject);
		Engine.Run(1f);
		Assert.Equal(Vector3.zero, fixtures.transform.localPosition);
		Assert.False(menu.menuDisabled);
		Assert.Equal(10, fixtures.hook.childCount);
		Assert.Equal("??", fixtures.hook.Find("02_00").GetComponent<TournamentOverviewCardMatch>().Team1Lable.text);
		Assert.Empty(Engine.Errors);
		MatchSettings.ResetSetting();
	}

	// The final won, the garage pays the prize (golden balls with the first win only), shows
	// the results and the win message; its button brings the spinning trophy and the prize; a tap
	// banks it and the garage returns to its main menu.
	[Theory]
	[InlineData(0, 2)]
	[InlineData(1, 0)]
	public void WinningTheFinalBringsTheTrophyAndItsPrize(int wonBefore, int balls) {
		PlayerPrefs.SetInt("FinwinCount", wonBefore);
		PlayerPrefs.SetInt("TournamentStarted", 1);
		PlayerPrefs.SetString("TournamentSelected", "Fin");
		PlayerPrefs.SetInt("Results_NeedsProcessing", 1);
		PlayerPrefs.SetInt("Results_team1", 2);
		Tournament final = Cup("Final", 0, new[] { Teams("Rockets", "Owls") }, new[] { "Rockets", "Owls" });
		final.trophyID = 1;
		TournamentGarageMgr tgm = Garage();
		tgm._CashButton = Panel<CashButton>("CashButton");
		tgm._TrophyMgr = Panel<TrophyMgr>("TrophyMgr");
		GameObject trophy = Engine.Prefab("Trophy");
		trophy.AddComponent<MeshRenderer>();
		tgm._TrophyMgr.trophys = new[] { new Trophy(), new Trophy { TrophyPrefab = trophy } };
		GameObject go = Inactive("TrophyScreen");
		TrophyScreen screen = tgm._TrophyScreen = Fill(go.AddComponent<TrophyScreen>());
		screen._CoinMessage = Panel<CashMessage>("Coins");
		screen._BallMessage = Panel<CashMessage>("Balls");
		foreach (CashMessage cash in new[] { screen._CoinMessage, screen._BallMessage }) {
			new GameObject("Sparks", typeof(ParticleSystem)).transform.parent = cash.sprite.transform;
		}
		go.SetActive(true);
		TournamentMgr mgr = Mgr(final);
		Panels(mgr);
		Activate(mgr);
		TournamentCard card = Card(mgr);
		Engine.Run(6f);
		Assert.Equal(5000, CashMgr.getTotalCash());
		Assert.Equal(balls, CashMgr.getTotalBalls());
		Assert.Equal(wonBefore + 1, PlayerPrefs.GetInt("FinwinCount"));
		Assert.Equal(0, PlayerPrefs.GetInt("TournamentStarted"));
		Assert.Equal("TOURNAMENT_WON", Shown(tgm._MultiMessage));

		tgm._MultiMessage.menuButton.gameObject.SendMessage("OnClick");
		Engine.Run(6f);
		Assert.Equal(TournamentGarageMgr.MenuState.TournamentsCollectingTrophy, tgm._MenuState);
		Assert.Equal("x5000", screen._CoinMessage.label.text);
		Assert.Equal("x" + balls, screen._BallMessage.label.text);
		Assert.Equal(balls > 0, screen.BallGo.activeSelf);
		Assert.StartsWith("Trophy", tgm._TrophyMgr.spinner.GetChild(0).name);
		Assert.True(tgm._TrophyMgr.trophyCam.enabled);
		Assert.Equal(TournamentCard.state.Closed, card._state);

		screen.gameObject.SendMessage("Tap");
		Engine.Run(4f);
		Assert.True(screen.trophyCollected);
		Assert.Equal(TournamentGarageMgr.MenuState.Main, tgm._MenuState);
		Assert.False(tgm._TrophyMgr.trophyCam.enabled);
		Assert.Equal(5000, CashMgr.getTotalCash());

		// Shown again later, with a ball prize, the screen opens once more with its balls.
		screen._BallMessage.amount = 2;
		screen.Show();
		Engine.Run(6f);
		Assert.Equal(TrophyScreen.state.Open, screen._state);
		Assert.True(screen.BallGo.activeSelf);
		Assert.Empty(Engine.Errors);
		MatchSettings.ResetSetting();
	}
}
