using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// J36-J42: browsing and entering tournaments, the tournament card, results, tables and the prize.
public class TournamentJobsTests : GameTest {
	// Gives every empty public field of c what a scene or prefab holds there, as a child of c: an
	// engine or NGUI part (widgets with a colour animator when animated), a button, a card tab, an
	// object; and an empty list.
	static T Fill<T>(T c, bool animated = false, bool asset = false) where T : Component {
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			Type t = f.FieldType;
			object v = f.GetValue(c);
			if (v is UnityEngine.Object ? (UnityEngine.Object)v != null : v != null) {
				continue;
			}
			if (t.IsArray) {
				f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
			} else if (t == typeof(GameObject)) {
				f.SetValue(c, Part(typeof(Transform), f.Name, animated, c.transform, asset).gameObject);
			} else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && (t.Assembly != typeof(Tournament).Assembly || t == typeof(MenuButton) || t == typeof(TournamentCardInfo))) {
				f.SetValue(c, Part(t, f.Name, animated, c.transform, asset));
			}
		}
		return c;
	}

	static Component Part(Type t, string name, bool animated, Transform parent, bool asset) {
		GameObject go = asset ? Engine.Prefab(name) : Inactive(name);
		go.transform.parent = parent;
		Component part = t == typeof(Transform) ? go.transform : go.AddComponent(t);
		if (t.Assembly == typeof(Tournament).Assembly) {
			Fill(part, false, asset);
		}
		if (animated && part is UIWidget) {
			go.AddComponent<UIColorAnimator>();
		}
		go.SetActive(true);
		return part;
	}

	static T Add<T>(string name, bool animated = false) where T : Component {
		GameObject go = Inactive(name);
		T c = Fill(go.AddComponent<T>(), animated);
		go.SetActive(true);
		return c;
	}

	static GameObject Prefab<T>(string name, bool animated = false) where T : Component {
		GameObject go = Engine.Prefab(name);
		Fill(go.AddComponent<T>(), animated, true);
		return go;
	}

	static TournamentTeams Team(string name, bool player = false) {
		TournamentTeams team = new GameObject(name).AddComponent<TournamentTeams>();
		team.name_long = name;
		team.playersTeam = player;
		return team;
	}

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

	static TournamentMatch Fixture(Tournament cup, int round, int number) {
		return cup._MatchSchedule[round].transform.GetChild(number).GetComponent<TournamentMatch>();
	}

	static TournamentTeams[] Four(params string[] names) {
		return Array.ConvertAll(names, n => Team(n, n == "Rockets"));
	}

	static TournamentMgr Mgr(params Tournament[] cups) {
		GameObject go = Inactive("TournamentMgr");
		TournamentMgr mgr = go.AddComponent<TournamentMgr>();
		mgr.Setup._TournamentResults = go.AddComponent<TournamentResults>();
		mgr.TournamentSets = new TournamentSet[] { new TournamentSet { Tournaments = Array.ConvertAll(cups, c => c.gameObject) } };
		mgr.customPlayersTeamName = "Rockets";
		return mgr;
	}

	static void Activate(TournamentMgr mgr) {
		mgr.gameObject.SetActive(true);
		foreach (GameObject cup in mgr.TournamentSets[0].Tournaments) {
			cup.SetActive(true);
		}
	}

	// J36: a set card opens on its first tournament; a tournament button previews another.
	[Fact]
	public void SetCardPreviewsItsTournaments() {
		Tournament league = Cup("League", 1, new[] { Four("Rockets", "Owls", "Bears", "Cats") }, new[] { "Rockets", "Owls", "Bears", "Cats" });
		Tournament cup = Cup("Cup", 0, new[] { Four("Rockets", "Owls", "Bears", "Cats") }, new[] { "Rockets", "Owls", "Bears", "Cats" }, new[] { "", "" });
		cup.Prize = 9000;
		cup._MatchSchedule[0].GetComponent<TournamentMatchDetails>().stadium = Tournament.StadiumsAll.Stadium_Ice;
		Texture2D ice = new Texture2D(4, 4);
		Resources.Register("GUIExtras/NextMatch_Ice", ice);
		Activate(Mgr(league, cup));
		TournamentSetCardMgr cards = Add<TournamentSetCardMgr>("SetCards");
		TournamentSetInfo info = Add<TournamentSetInfo>("SetInfo");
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
		TeamsMgr teams = Add<TeamsMgr>("Teams");
		teams._button = Prefab<ButtonTournamentTeam>("TeamButton");
		Transform button = new GameObject("Button").transform;
		button.parent = new GameObject("Hook").transform;
		button.parent.parent = new GameObject("Tab").transform;
		button.parent.parent.parent = card.transform;
		Engine.Frame();
		List<string> names = new List<string>();
		foreach (Transform t in teams.parentToMe) {
			names.Add(t.GetComponent<ButtonTournamentTeam>().label.text);
		}
		names.Sort();
		Assert.Equal(new[] { "Bears", "Cats", "Owls", "Rockets" }, names);

		cards.gameObject.SendMessage("Show", button.gameObject);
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
}
