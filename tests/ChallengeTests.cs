using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The challenge jobs: the card menu in the garage, the node that the match scene hosts, each challenge kind to its
// end, and the end's medals, best and prize.
public class ChallengeTests : GameTest {
	// A prefab as its scene holds it: every empty object field of the component gets a part of its own (a child
	// with the widgets, colour animator, table or slider that the prefab's code reaches for), game parts in turn.
	// Managers, score boards and the challenge are found in the scene, not held as parts.
	static T Rig<T>(string name) where T : Component {
		T c = Engine.Prefab(name).AddComponent<T>();
		Rig(c);
		return c;
	}

	static void Rig(Component c, int depth = 4) {
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			Type t = f.FieldType;
			if (!typeof(Object).IsAssignableFrom(t) || f.GetValue(c) as Object != null || t == typeof(Object)) {
				continue;
			}
			if (t == typeof(Material)) {
				f.SetValue(c, new Material((Shader)null));
				continue;
			}
			if (t != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract || t.Name.EndsWith("Mgr") || t.Name.EndsWith("Board") || t == typeof(Challenge))) {
				continue;
			}
			GameObject part = Child(c, f.Name, true);
			Component added = t == typeof(GameObject) || t == typeof(Transform) ? null : part.AddComponent(t);
			if (added == null || added is UIWidget || added is UIColorAnimator) {
				part.AddComponent<UIFilledSprite>();
				part.AddComponent<UILabel>();
				part.AddComponent<UIColorAnimator>();
			}
			if (t == typeof(Transform) || added is UpdateTable) {
				part.AddComponent<UITable>();
			}
			if (f.Name.Contains("Slider")) {
				part.AddComponent<UISlider>();
			}
			if (added is AudioSource) {
				((AudioSource)added).clip = new AudioClip { length = 0.5f };
			} else if (added is MonoBehaviour && t.Assembly == typeof(MatchMgr).Assembly && depth > 0) {
				Rig(added, depth - 1);
			}
			f.SetValue(c, t == typeof(GameObject) ? (object)part : t == typeof(Transform) ? part.transform : added);
		}
	}

	static Transform Spot(string name, float x) {
		Transform t = new GameObject(name).transform;
		t.position = new Vector3(x, 0f, 0f);
		return t;
	}

	// A challenge node as ChallengeNodes/<name> holds it; its setup (the objects that run the kind) is the baked
	// prefab ChallengeNodes/<name>_SetupBaked.
	static Challenge Node(string name, Challenge.ChallengeStyle style, GameObject setup) {
		GameObject node = Engine.Prefab(name);
		Challenge challenge = node.AddComponent<Challenge>();
		challenge._ChallengeStyle = style;
		Resources.Register("ChallengeNodes/" + name, node);
		if (setup != null) {
			Resources.Register("ChallengeNodes/" + name + "_SetupBaked", setup);
		}
		return challenge;
	}

	static GameObject Child(GameObject parent, string name, float x) {
		GameObject go = Child(parent, name, true);
		go.transform.position = new Vector3(x, 0f, 0f);
		return go;
	}

	static GameObject BallPrefab(string name) {
		GameObject ball = Engine.Prefab(name);
		ball.layer = 9;
		ball.AddComponent<SphereCollider>();
		ball.AddComponent<Rigidbody>().useGravity = false;
		ball.AddComponent<MeshRenderer>().material = new Material((Shader)null);
		ball.AddComponent<ballScript>();
		return ball;
	}

	// The match scene as the garage loads it for a challenge: the GUI with its prefabs, the match manager with the
	// player's car (and the AI car of an AI match), the goals, cameras and covers that the challenge code finds by tag.
	static MatchMgr Stadium(Challenge node) {
		MatchSettings.ResetSetting();
		MatchSettings.MatchType = node.getChallengeMode();
		MatchSettings._ChallengeSetup = node.gameObject;
		MatchSettings.requiresMatchBall = MatchSettings.MatchType == 4;
		Resources.Register("Balls/Ball", BallPrefab("Ball"));
		Camera guiCamera = Tagged("GUICamera").AddComponent<Camera>();
		Camera mainCamera = Tagged("MainCamera").AddComponent<Camera>();
		Tagged("EndCover").AddComponent<UISprite>();
		Tagged("EndCover_Vin").AddComponent<UISprite>();
		Tagged("Anchor_Bottem");
		Tagged("SceneSettings");
		Goal("goal1", -20f);
		Goal("goal2", 20f);
		GameObject input = Inactive("InputMgr");
		input.AddComponent<InputMgr>().enabled = false;
		input.SetActive(true);

		GameObject guiGO = Inactive("GameGUI");
		guiGO.tag = "GameGUI";
		MatchGUIMgr gui = guiGO.AddComponent<MatchGUIMgr>();
		gui.GUICamera = guiCamera;
		gui.Anchor_Center = gui.Anchor_Top = gui.Anchor_TopLeft = gui.Anchor_TopRight = gui.popUpHook = guiGO.transform;
		gui.ScreenCover = guiGO.AddComponent<UISprite>();
		gui.cashMessageLabel = guiGO.AddComponent<UILabel>();
		gui.CashMessageFollow = guiGO.AddComponent<UIFollowTarget>();
		gui.TopBarPrefab = Rig<TopBar>("TopBar").gameObject;
		gui.GoTextPrefab = Rig<GOText>("GOText").gameObject;
		gui.PauseButtonPrefab = Rig<PauseButton>("PauseButton").gameObject;
		gui.QuickRetryButtonPrefab = Rig<QuickRetryButton>("QuickRetry").gameObject;
		gui.GoldTextPrefab = Rig<GoldText>("GoldText").gameObject;
		gui.SilverTextPrefab = Rig<SilverText>("SilverText").gameObject;
		gui.BronzeTextPrefab = Rig<BronzeText>("BronzeText").gameObject;
		ChallengeScoreBoard board = Rig<ChallengeScoreBoard>("ChallengeScoreBoard");
		foreach (CashMessage cash in board.GetComponentsInChildren<CashMessage>(true)) {
			Child(cash.sprite.gameObject, "Sparks", 0f).AddComponent<ParticleSystem>();
		}
		gui.ChallengeScoreBoardPrefab = board.gameObject;
		gui.TimeAttackScoreBoardPrefab = Rig<TimeAttackScoreBoard>("TimeAttackScoreBoard").gameObject;
		gui.GoalAttackScoreBoardPrefab = Rig<GoalAttackScoreBoard>("GoalAttackScoreBoard").gameObject;
		BallTab tabRig = Rig<BallTab>("BallTab");
		tabRig.tick.gameObject.SetActive(false);
		tabRig.cross.gameObject.SetActive(false);
		GameObject tab = tabRig.gameObject;
		CanonScoreBoard canon = Rig<CanonScoreBoard>("CanonScoreBoard");
		canon.BallTabPrefab = tab;
		gui.CanonScoreBoardPrefab = canon.gameObject;
		MultiballScoreBoard multi = Rig<MultiballScoreBoard>("MultiballScoreBoard");
		multi.BallTabPrefab = tab;
		gui.MultiballScoreBoardPrefab = multi.gameObject;
		gui.H2HScoreBoardPrefab = Rig<H2HScoreBoard>("H2HScoreBoard").gameObject;
		gui.GoalTextPrefab = Rig<GoalText>("GoalText").gameObject;
		gui.BoostGaugePrefab = Rig<BoostGauge>("BoostGauge").gameObject;
		gui.BallTimerPrefab = Rig<BallTimer>("BallTimer").gameObject;
		guiGO.SetActive(true);

		GameObject m = Inactive("MatchMgr");
		m.tag = "MatchMgr";
		IntroCameraController intro = m.AddComponent<IntroCameraController>();
		intro.cameraTransform = mainCamera.transform;
		intro.cover = guiCamera.gameObject.AddComponent<UISprite>();
		MatchMgr match = m.AddComponent<MatchMgr>();
		match.balls = new string[] { "Ball" };
		match.cameraTransform = mainCamera.transform;
		match.cameraPositionsSingle = Spot("CameraHook", 0f);
		match.mainCamera = mainCamera;
		match.team1Spawn = Spot("Team1Spawn", -10f);
		match.team2Spawn = Spot("Team2Spawn", 10f);
		match.car1Transform = Car("Car1").transform;
		match.car1Input = match.car1Transform.GetComponent<CarInput>();
		if (MatchSettings.MatchType == 4) {
			match.car2Transform = Car("Car2").transform;
			match.car2Input = match.car2Transform.GetComponent<CarInput>();
		}
		GameObject powerUps = Inactive("PowerUps");
		match._GoldenBallMgr = powerUps.AddComponent<GoldenBallMgr>();
		match._TwoXBallMgr = powerUps.AddComponent<TwoXBallMgr>();
		match._PickUpMgr = powerUps.AddComponent<PickUpMgr>();
		m.SetActive(true);
		return match;
	}

	static GameObject Car(string name) {
		GameObject car = Inactive(name);
		car.layer = 10;
		car.AddComponent<BoxCollider>();
		car.AddComponent<Rigidbody>().useGravity = false;
		car.AddComponent<CarInput>().enabled = false;
		car.SetActive(true);
		return car;
	}

	// Runs frames until the condition holds (at most a minute of play).
	static void Until(Func<bool> done) {
		for (int i = 0; i < 3600 && !done(); i++) {
			Engine.Frame();
		}
		Assert.True(done());
	}

	// Runs the intro, the tutorial-free start and the GO lights until play is on.
	static void Kickoff(MatchMgr match) {
		Until(() => match._state == MatchMgr.GameStateID.inPlay || Engine.Errors.Count > 0);
		Assert.Empty(Engine.Errors);
	}

	// The car drives through the checkpoints in name order; a cone it knocks adds 2 s; the last one ends it.
	[Fact]
	public void CheckpointTrialCountsNodesInOrderAndEndsAtTheLast() {
		GameObject setup = Engine.Prefab("C1S1N1_SetupBaked");
		WaypointMgr waypoints = setup.AddComponent<WaypointMgr>();
		Rig(waypoints);
		UIFollowTarget plus = Rig<UIFollowTarget>("ConeHit");
		plus.gameObject.AddComponent<UISprite>();
		plus.gameObject.AddComponent<UIColorAnimator>();
		waypoints.coneHitIndicator = plus.gameObject;
		foreach (string wp in new[] { "wp3", "wp1", "wp2" }) {
			GameObject node = Child(setup, wp, 10f * (wp[2] - '0'));
			node.tag = "waypoint";
			node.AddComponent<SphereCollider>().isTrigger = true;
			node.AddComponent<WaypointNode>();
		}
		GameObject cone = Child(setup, "Cone", 50f);
		cone.AddComponent<Rigidbody>().useGravity = false;
		cone.AddComponent<MeshRenderer>();
		cone.AddComponent<ConeNode>();
		Challenge node1 = Node("C1S1N1", Challenge.ChallengeStyle.Waypoint, setup);
		MatchMgr match = Stadium(node1);
		Kickoff(match);
		WaypointMgr mgr = WaypointMgr.instance;
		Assert.Equal(new[] { "wp1", "wp2", "wp3" }, Array.ConvertAll(mgr.waypoints, w => w.name));

		// The second node is not live until the first is passed.
		Transform car = match.car1Transform;
		car.position = mgr.waypoints[1].transform.position;
		Engine.Frame();
		Assert.Equal(0, mgr.waypointCount);
		car.position = mgr.waypoints[0].transform.position;
		Engine.Frame();
		car.position = mgr.waypoints[1].transform.position;
		Engine.Frame();
		Assert.Equal(2, mgr.waypointCount);

		float before = match.matchTime;
		Assert.True(before > 0.05f);
		GameObject.Find("Cone").rigidbody.velocity = new Vector3(2f, 0f, 0f);
		Engine.Frame();
		Assert.InRange(match.matchTime - before, 2f, 2.1f);
		Assert.Equal("Plus2", GameObject.Find("ConeHit(Clone)").GetComponent<UISprite>().spriteName);

		car.position = mgr.waypoints[2].transform.position;
		Engine.Frame();
		Assert.Equal(MatchMgr.GameStateID.Ended, match._state);
		Assert.True(MatchSettings.challengeFinished);
		Assert.Empty(Engine.Errors);
	}

	// A first run inside the gold time stores the best and every medal, and the board banks all three
	// prizes once it shows; Continue leaves for the garage.
	[Fact]
	public void ChallengeEndStoresBestAndMedalsAndBanksNewPrizes() {
		List<string> loads = BootTests.Record("Empty", "Menu_TournamentView");
		Program.BuildLoadingScreen();
		Challenge node = Node("C1S1N1", Challenge.ChallengeStyle.Waypoint, null);
		node._PrizeTargets.Gold = 25f;
		node._PrizeTargets.Silver = 30f;
		node._PrizeTargets.Bronze = 40f;
		MatchMgr match = Stadium(node);
		Kickoff(match);
		Until(() => match.matchTime >= 20f);
		float time = match.matchTime;
		match._challenge.ChallengeEnd();
		Assert.Equal(time, PlayerPrefs.GetFloat("C1S1N1BestScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("C1S1N1passedGold"));
		Assert.Equal(1, PlayerPrefs.GetInt("C1S1N1passedBronze"));
		Assert.Equal(1, PlayerPrefs.GetInt("C1S1N1played"));
		Assert.True(MatchSettings.JustPassedGold && MatchSettings.BestImproved);
		Assert.Equal(0m, Unibiller.GetCurrencyBalance("silver"));
		Engine.Run(12f);
		Assert.Equal(600m, Unibiller.GetCurrencyBalance("silver"));
		ChallengeScoreBoard board = MatchGUIMgr.instance._ChallengeScoreBoard;
		Assert.StartsWith("00:20:", board.YourTimes_Lable_Best_lable.text);
		Assert.Equal("00:25:000", board.Targets_Gold_TargetLable.GetComponent<UILabel>().text);
		Assert.NotEqual("cross", board.Targets_Gold_Pass.GetComponent<UISprite>().spriteName);
		MatchGUIMgr.instance.gameObject.SendMessage("challengeNext");
		Engine.Run(6f);
		Assert.Equal(new[] { "Empty", "Menu_TournamentView" }, loads);
		Assert.Empty(Engine.Errors);
	}

	// Two balls take turns from the nodes; each goal the player shoots counts, fills the medal rings and puts
	// the other ball on the next node, as a miss does without the count; the time limit ends the run with the
	// score as its result.
	[Fact]
	public void GoalScorerCountsGoalsUntilTheTimeLimit() {
		GameObject setup = Engine.Prefab("C1S1N2_SetupBaked");
		GoalScorerMgr scorer = setup.AddComponent<GoalScorerMgr>();
		scorer.Ball1 = BallPrefab("Ball1");
		scorer.Ball2 = BallPrefab("Ball2");
		for (int i = 1; i <= 3; i++) {
			GameObject wp = Child(setup, "wp" + i, 0f);
			wp.transform.position = new Vector3(0f, 0f, i);
			wp.tag = "waypoint";
			wp.AddComponent<GoalScorerNode>();
		}
		Challenge node = Node("C1S1N2", Challenge.ChallengeStyle.GoalScorer, setup);
		node.timeLimit = 20f;
		node._PrizeTargets.Gold = 3f;
		node._PrizeTargets.Silver = 2f;
		node._PrizeTargets.Bronze = 1f;
		// The rings' sprites are found on the ring objects when the board starts.
		GoalAttackScoreBoard boardPrefab = Rig<GoalAttackScoreBoard>("GoalAttackScoreBoard");
		boardPrefab.TimeRing_Gold_sprite = boardPrefab.TimeRing_Silver_sprite = boardPrefab.TimeRing_Bronze_sprite = null;
		MatchMgr match = Stadium(node);
		((MatchGUIMgr)Object.FindObjectOfType(typeof(MatchGUIMgr))).GoalAttackScoreBoardPrefab = boardPrefab.gameObject;
		Kickoff(match);
		GoalScorerMgr mgr = GameObject.Find("C1S1N2_Setup").GetComponent<GoalScorerMgr>();
		Assert.Equal(new Vector3(0f, 0f, 1f), mgr.Ball1.transform.position);
		mgr.Ball1.rigidbody.velocity = new Vector3(60f, 0f, 0f);
		Engine.Run(0.5f);
		Assert.Equal(new Vector3(0f, 0f, 2f), mgr.Ball2.transform.position);
		mgr.Ball2.rigidbody.velocity = new Vector3(60f, 0f, 0f);
		Engine.Run(0.5f);
		Assert.Equal(2, mgr.goalsScored);
		Assert.Equal(new Vector3(0f, 0f, 3f), mgr.Ball1.transform.position);
		// A shot into the wall is a miss: the score stays and the other ball comes on the first node again.
		GameObject wall = new GameObject("Wall");
		wall.layer = 15;
		wall.transform.position = new Vector3(0f, 0f, 8f);
		wall.AddComponent<BoxCollider>();
		mgr.Ball1.rigidbody.velocity = new Vector3(0f, 0f, 30f);
		Engine.Run(0.8f);
		Assert.Equal(2, mgr.goalsScored);
		Assert.Equal(new Vector3(0f, 0f, 1f), mgr.Ball2.transform.position);
		GoalAttackScoreBoard board = MatchGUIMgr.instance._GoalAttackScoreBoard;
		Assert.Equal("2", board.GoalLable_Lable.text);
		Assert.Equal(1f, board.TimeRing_Silver_sprite.fillAmount, 3);
		Assert.Equal(MatchMgr.GameStateID.inPlay, match._state);
		Engine.Run(20f);
		Assert.Equal(MatchMgr.GameStateID.Ended, match._state);
		Assert.Equal(2f, PlayerPrefs.GetFloat("C1S1N2BestScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("C1S1N2passedSilver"));
		Assert.Equal(0, PlayerPrefs.GetInt("C1S1N2passedGold"));
		Assert.Empty(Engine.Errors);
	}

	// After the intro the cannon reloads, aims its laser at each target in turn, warns and fires; a shot that
	// hits the board is missed, one that hits nothing for 3.5 s is saved, and the last shot ends the defence.
	[Fact]
	public void CannonShotsHittingTheBoardAreMissedOthersSavedAndTheLastEndsIt() {
		GameObject setup = Engine.Prefab("C1S1N3_SetupBaked");
		setup.AddComponent<LauncherMgr>();
		GameObject cannon = Child(setup, "Launcher1", 0f);
		Launcher2 launcher = cannon.AddComponent<Launcher2>();
		launcher.ball1 = BallPrefab("CannonBall1");
		launcher.ball2 = BallPrefab("CannonBall2");
		launcher.textPopup = Rig<HUDText>("Popup").gameObject;
		launcher.textPopup.AddComponent<UIFollowTarget>();
		launcher.textPopup.AddComponent<UISprite>();
		launcher.textPopup.AddComponent<UIColorAnimator>();
		Rig(launcher);
		for (int i = 1; i <= 2; i++) {
			GameObject target = Child(setup, "wp" + i, 10f * i);
			target.tag = "waypoint";
			target.AddComponent<LaucherTarget>();
		}
		// The goal's board swings on its hinge when a shot hits it.
		GameObject boardGO = Child(setup, "GoalBoard", 0f);
		boardGO.AddComponent<BoxCollider>();
		boardGO.AddComponent<HingeJoint>().useSpring = true;
		boardGO.AddComponent<LauncherTargetBoard>().hinge = boardGO.GetComponent<HingeJoint>();
		Challenge node = Node("C1S1N3", Challenge.ChallengeStyle.CannonDefence, setup);
		node._PrizeTargets.Gold = 2f;
		node._PrizeTargets.Silver = 1f;
		MatchMgr match = Stadium(node);
		Kickoff(match);
		Assert.Null(GameObject.FindGameObjectWithTag("goal1"));
		Launcher2 live = GameObject.Find("Launcher1").GetComponent<Launcher2>();
		Assert.Equal(new Vector3(10f, 0f, 0f), live.LaserTarget);
		Assert.True(live.laser.enabled);
		CanonScoreBoard board = MatchGUIMgr.instance._CanonScoreBoard;
		Until(() => board.balls[0].cross.gameObject.activeSelf);
		GameObject.Find("GoalBoard").transform.position = new Vector3(0f, 50f, 0f);
		Assert.Equal(new Vector3(20f, 0f, 0f), live.LaserTarget);
		Engine.Run(9f);
		Assert.True(board.balls[1].tick.gameObject.activeSelf);
		Assert.Equal(1, MatchGUIMgr.instance.ChallengeScore);
		Assert.Equal(MatchMgr.GameStateID.Ended, match._state);
		Assert.Equal(1, PlayerPrefs.GetInt("C1S1N3passedSilver"));
		Assert.Equal(0, PlayerPrefs.GetInt("C1S1N3passedGold"));
		Assert.Empty(Engine.Errors);
	}

	// The AI match starts from the challenge's score and counts down its time; a lead at the end wins gold,
	// and the goal difference is the best kept.
	[Fact]
	public void AIChallengeMatchWonAtFullTimeTakesGold() {
		Challenge node = Node("C1S2N1", Challenge.ChallengeStyle.AIMatchChallenge, null);
		node.startScoreTeam1 = 2;
		node.startScoreTeam2 = 1;
		node.timeLimit = 3f;
		node._AICar.UseAICar = true;
		MatchMgr match = Stadium(node);
		Kickoff(match);
		Assert.Equal(2, match.matchScoreTeam1);
		Assert.False(match.car2Input.Disabled);
		Engine.Run(3.2f);
		Assert.Equal(MatchMgr.GameStateID.Ended, match._state);
		Assert.Equal(1, PlayerPrefs.GetInt("C1S2N1passedGold"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("C1S2N1BestScore"));
		Assert.Equal(1f, MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Lable_Score_value_final);
		Assert.Empty(Engine.Errors);
	}

	// A draw at the AI match's full time goes to extra time, where the first goal decides it.
	[Fact]
	public void AIChallengeDrawGoesToExtraTimeWhereTheFirstGoalDecides() {
		Challenge node = Node("C1S2N2", Challenge.ChallengeStyle.AIMatchChallenge, null);
		node.timeLimit = 2f;
		node._AICar.UseAICar = true;
		MatchMgr match = Stadium(node);
		Kickoff(match);
		Engine.Run(2.2f);
		Assert.Equal(MatchMgr.GameStateID.OverTimeTriggered, match._state);
		Assert.False(MatchSettings.challengeFinished);
		Until(() => match._state == MatchMgr.GameStateID.OverTime);
		match.ball.rigidbody.velocity = new Vector3(60f, 0f, 0f);
		Engine.Run(0.5f);
		Assert.Empty(Engine.Errors);
		Assert.Equal(MatchMgr.GameStateID.Ended, match._state);
		Assert.Equal(1, match.matchScoreTeam1);
		Assert.Equal(1, PlayerPrefs.GetInt("C1S2N2passedGold"));
		Assert.Empty(Engine.Errors);
	}

	// A ball waits on each node; the clock runs up and drains the medal rings, and each ball that goes in
	// ticks its tab; the last one ends the run.
	[Fact]
	public void MultiBallTicksEachBallInAndEndsAtTheLast() {
		GameObject setup = Engine.Prefab("C1S3N1_SetupBaked");
		setup.AddComponent<MultiBallMgr>().Ball1 = BallPrefab("MultiBall");
		Child(setup, "Spawn1", 0f).AddComponent<GoalScorerNode>();
		Child(setup, "Spawn2", 5f).AddComponent<GoalScorerNode>();
		Challenge node = Node("C1S3N1", Challenge.ChallengeStyle.MultiBall, setup);
		node._PrizeTargets.Gold = 1f;
		node._PrizeTargets.Silver = 30f;
		node._PrizeTargets.Bronze = 60f;
		MatchMgr match = Stadium(node);
		Kickoff(match);
		Engine.Run(2f);
		MultiballScoreBoard board = MatchGUIMgr.instance._MultiballScoreBoard;
		Assert.Equal("Medal_Silver", board.TimeRingsMedal_sprite.spriteName);
		Assert.Equal(2, board.balls.Length);
		MultiBallMgr mgr = GameObject.Find("C1S3N1_Setup").GetComponent<MultiBallMgr>();
		mgr.ballArray[0].rigidbody.velocity = new Vector3(60f, 0f, 0f);
		Engine.Run(0.5f);
		Assert.True(board.balls[0].tick.gameObject.activeSelf);
		Assert.False(board.balls[1].tick.gameObject.activeSelf);
		Assert.Equal(MatchMgr.GameStateID.inPlay, match._state);
		mgr.ballArray[1].rigidbody.velocity = new Vector3(-60f, 0f, 0f);
		Engine.Run(0.5f);
		Assert.Equal(MatchMgr.GameStateID.Ended, match._state);
		Assert.Equal(1, PlayerPrefs.GetInt("C1S3N1passedSilver"));
		Assert.Equal(0, PlayerPrefs.GetInt("C1S3N1passedGold"));
		Assert.Empty(Engine.Errors);
	}

	// Red and blue balls wait on their spawns with the match ball and goals off; a ball counts only in the
	// target of its colour, pausing freezes the balls and resuming gives them back their speed, and the last
	// ball sorted ends the run.
	[Fact]
	public void BallSorterCountsRightColoursAndEndsWhenAllAreSorted() {
		GameObject setup = Engine.Prefab("C1S3N2_SetupBaked");
		BallSorterMgr sorter = setup.AddComponent<BallSorterMgr>();
		sorter.Ball1 = BallPrefab("SortBall");
		sorter.Target = Engine.Prefab("Marker");
		sorter.Target.AddComponent<MeshRenderer>().material = new Material((Shader)null);
		BallSorterBallSpawn.ballColor[] spawns = { BallSorterBallSpawn.ballColor.RED, BallSorterBallSpawn.ballColor.BLUE };
		for (int i = 0; i < 2; i++) {
			GameObject spawn = Child(setup, "Spawn" + i, 0f);
			spawn.transform.position = new Vector3(0f, 0f, 5f * i);
			spawn.tag = "waypoint";
			spawn.AddComponent<BallSorterBallSpawn>()._color = spawns[i];
			GameObject goal = Child(setup, "Target" + i, 10f);
			goal.transform.position = new Vector3(10f, 0f, 5f * i);
			goal.AddComponent<SphereCollider>().isTrigger = true;
			BallSorterTarget target = goal.AddComponent<BallSorterTarget>();
			target._color = (BallSorterTarget.ballColor)i;
			target.Blocker = Child(goal, "Blocker", 10f);
		}
		Challenge node = Node("C1S3N2", Challenge.ChallengeStyle.BallSorter, setup);
		MatchMgr match = Stadium(node);
		Kickoff(match);
		Assert.False(GameObject.FindGameObjectWithTag("goal1").GetComponent<goalTrigger>().enabled);
		BallSorterMgr mgr = GameObject.Find("C1S3N2_Setup").GetComponent<BallSorterMgr>();
		GameObject red = mgr.ballArray[0], blue = mgr.ballArray[1];
		Assert.Equal(24, red.layer);
		MultiballScoreBoard board = MatchGUIMgr.instance._MultiballScoreBoard;
		red.transform.position = new Vector3(10f, 0f, 5f);
		Engine.Frame();
		Assert.False(board.balls[0].activated);
		red.transform.position = new Vector3(10f, 0f, 0f);
		Engine.Frame();
		Assert.True(board.balls[0].activated);
		Assert.False(board.balls[1].activated);

		blue.rigidbody.velocity = new Vector3(3f, 0f, 0f);
		match.PAUSE();
		Assert.True(blue.rigidbody.isKinematic);
		match.UNPAUSE();
		Assert.Equal(new Vector3(3f, 0f, 0f), blue.rigidbody.velocity);
		blue.transform.position = new Vector3(10f, 0f, 5f);
		Engine.Frame();
		Assert.True(board.balls[1].activated);
		Assert.Equal(MatchMgr.GameStateID.Ended, match._state);
		Assert.True(PlayerPrefs.GetFloat("C1S3N2BestScore") > 0f);
		Assert.Empty(Engine.Errors);
	}

	// The match scene hosts the node the garage picked: the node loads its baked setup and lightmaps, flies
	// the intro through its camera set, puts the car on its spawn and registers with the match.
	[Fact]
	public void MatchSceneHostsTheChallengeNode() {
		Texture2D lightmap = new Texture2D(4, 4);
		Resources.Register("ChallengeNodes/C2S1N1_1", lightmap);
		LightmapSettings.lightmaps = new LightmapData[] { new LightmapData(), new LightmapData() };
		GameObject setup = Engine.Prefab("C2S1N1_SetupBaked");
		Child(setup, "SpawnOveride", 7f);
		GameObject shot = Child(Child(setup, "ChallengeAnimSet", 0f), "Shot", 0f);
		Child(shot, "From", 30f);
		Child(shot, "To", 40f);
		Challenge node = Node("C2S1N1", Challenge.ChallengeStyle.MultiBall, setup);
		node.findCameraAnimation = true;
		MatchMgr match = Stadium(node);
		Engine.Frames(3);
		Assert.Equal("C2S1N1", match._challenge.name);
		Assert.Equal(5, match.matchType);
		Assert.NotNull(GameObject.Find("C2S1N1_Setup"));
		Assert.Same(lightmap, LightmapSettings.lightmaps[1].lightmapFar);
		Assert.Equal(new Vector3(7f, 1f, 0f), match.car1Transform.position);
		Assert.InRange(match.cameraTransform.position.x, 30f, 31f);
		Assert.False(match.GetComponent<IntroCameraController>().IntroIsDone);
		Kickoff(match);
		Assert.Same(match.cameraPositionsSingle, match.cameraTransform.parent);
		Assert.Empty(Engine.Errors);
	}

	static T Button<T>(GameObject card, string name) where T : Component {
		GameObject go = Child(card, name, 0f);
		Rig(go.AddComponent<MenuButton>());
		go.AddComponent<UICheckbox>();
		T button = go.AddComponent<T>();
		Rig(button);
		return button;
	}

	static ChallengeMini Mini(string code, int mode) {
		Node(code, (Challenge.ChallengeStyle)new[] { 0, 1, 3, 2, 0, 4, 5 }[mode], null);
		return new ChallengeMini { code = code, Set = true, mode = mode };
	}

	// The challenge menu in the garage: the manager with its groups, the card prefab with its info panel and
	// buttons, the card rail, the menu sounds and the garage's message box.
	static ChallengeMgr ChallengeMenu() {
		GameObject tgmGO = Inactive("TournamentGarageMgr");
		TournamentGarageMgr tgm = tgmGO.AddComponent<TournamentGarageMgr>();
		tgm.enabled = false;
		tgm.BackTrans = tgm.SelectTrans = tgm.MainPanel = tgm.ChallengesTrans = tgmGO.transform;
		tgm.Menu_CareerMain = tgmGO.AddComponent<DisableList>();
		tgm.GUIDisable = new GameObject("GUIDisable");
		tgm.GUIDisable.AddComponent<BoxCollider>();
		tgm._GarageMessageBox = (GarageMessageBox)Object.Instantiate(Rig<GarageMessageBox>("GarageMessageBox"));
		tgmGO.SetActive(true);
		Object.Instantiate(Rig<MenuSounds>("MenuSounds"));
		UpgradeMgr upgrades = Inactive("UpgradeMgr").AddComponent<UpgradeMgr>();
		upgrades.enabled = false;
		upgrades.Cars = new[] { new GameObject("Rally").AddComponent<UpgradeCarNode>() };
		upgrades.Cars[0].CodeName = "Rally";
		upgrades.gameObject.SetActive(true);
		ChallengeCardMgr rail = Tagged("ChallengeCardMgr").AddComponent<ChallengeCardMgr>();
		rail.targetHook = rail.othersHook = rail.transform;

		ChallengeCard card = Engine.Prefab("ChallengeCard").AddComponent<ChallengeCard>();
		card.CardInfo = Child(card.gameObject, "CardInfo", 0f);
		card.CardInfo.AddComponent<UITable>();
		ChallengeCardInfo_Challenge detail = card.CardInfo.AddComponent<ChallengeCardInfo_Challenge>();
		card._ChallengeCardInfo = card.CardInfo.AddComponent<ChallengeCardInfo>();
		card._ChallengeCardInfo._ChallengeCardInfo_Challenge = detail;
		Rig(detail);
		Rig(card._ChallengeCardInfo);
		card.stageButtons = new ChallengeCardStageButton[4];
		card.challengeButtons = new ChallengeCardChallengeButton[4];
		for (int i = 0; i < 4; i++) {
			card.stageButtons[i] = Button<ChallengeCardStageButton>(card.gameObject, "Stage" + i);
			card.stageButtons[i].menuButton = card.stageButtons[i].GetComponent<MenuButton>();
			card.challengeButtons[i] = Button<ChallengeCardChallengeButton>(card.gameObject, "Challenge" + i);
			card.challengeButtons[i].menuButton = card.challengeButtons[i].GetComponent<MenuButton>();
		}
		Rig(card);

		GameObject go = Inactive("ChallengeMgr");
		go.tag = "ChallengeMgr";
		ChallengeMgr mgr = go.AddComponent<ChallengeMgr>();
		mgr._CardPrefab = card.gameObject;
		mgr.FinalChallengeGroups = new FinalChallengeGroup[2];
		mgr.CallengeSets = new CallengeGroup[2];
		for (int c = 0; c < 2; c++) {
			int stages = c == 0 ? 3 : 1;
			mgr.FinalChallengeGroups[c] = new FinalChallengeGroup { requiredCars = new[] { 0 }, textureName = "Card" + c, StageGroups = new FinalStageGroup[stages] };
			mgr.CallengeSets[c] = new CallengeGroup { StageGroups = new StageGroup[stages] };
			for (int st = 0; st < stages; st++) {
				string stage = "C" + (c + 1) + "S" + (st + 1);
				mgr.FinalChallengeGroups[c].StageGroups[st] = new FinalStageGroup { ChallengeMinis = new[] { Mini(stage + "N1", 1), Mini(stage + "N2", 2) } };
				mgr.CallengeSets[c].StageGroups[st] = new StageGroup { Challenges = new[] { Engine.Prefab("N1"), Engine.Prefab("N2") } };
			}
		}
		go.SetActive(true);
		Engine.Frames(6);
		return mgr;
	}

	static void Medals(string code, int count) {
		string[] medals = { "passedBronze", "passedSilver", "passedGold" };
		for (int i = 0; i < count; i++) {
			PlayerPrefs.SetInt(code + medals[i], 1);
		}
		PlayerPrefs.SetInt(code + "played", 1);
	}

	// A card for each group shows its medal share; opening one goes to the first stage not yet cleared;
	// a stage opens once the stage before has a bronze on each challenge, else a message tells what is
	// missing; picking a challenge shows its best, targets, prizes and medals.
	[Fact]
	public void ChallengeCardsShowMedalsGateStagesAndDetailTheChallenge() {
		Medals("C1S1N1", 3);
		Medals("C1S1N2", 1);
		PlayerPrefs.SetFloat("C1S1N2BestScore", 42.5f);
		ChallengeMgr mgr = ChallengeMenu();
		ChallengeCard[] cards = ChallengeCardMgr.instance.ChallengeCards;
		Assert.Equal(2, cards.Length);
		Assert.Equal("22.2%", cards[0].percentLabel.text);
		Assert.Equal("1/6", cards[0].GoldLabel.text);
		Assert.Equal("2/6", cards[0].BronzeLabel.text);
		Assert.Equal("0.0%", cards[1].percentLabel.text);

		ChallengeCardMgr.instance.Show(cards[1].gameObject);
		Assert.Equal(1, PlayerPrefs.GetInt("CardPlayed"));
		ChallengeCardMgr.instance.Show(cards[1].gameObject);
		Engine.Run(2f);
		ChallengeCardMgr.instance.Show(cards[0].gameObject);
		Engine.Run(2f);
		Assert.Same(cards[0], mgr.currentCard);
		Assert.Equal(1, mgr.currentStageNumber);
		Assert.True(cards[0].stageButtons[1].unlocked);
		Assert.False(cards[0].stageButtons[2].unlocked);
		Assert.Equal("Medal_None_half", cards[0].challengeButtons[0].medalSprite.spriteName);
		Assert.Equal("ChallengeTab_GoalScorer", cards[0].challengeButtons[1].icon.spriteName);

		GameObject info = cards[0].CardInfo;
		info.SendMessage("ChangeStage", cards[0].stageButtons[2].gameObject);
		Assert.Equal(1, mgr.currentStageNumber);
		GarageMessageBox box = TournamentGarageMgr.instance._GarageMessageBox;
		Assert.Contains("2", box.MessageText.text);
		Assert.True(box.singleButton.activeSelf);
		info.SendMessage("ChangeStage", cards[0].stageButtons[0].gameObject);
		Engine.Run(2f);
		Assert.Equal(0, mgr.StagePlayed);
		Assert.Equal("Medal_Gold_half", cards[0].challengeButtons[0].medalSprite.spriteName);
		Assert.Equal("Medal_Bronze_half", cards[0].challengeButtons[1].medalSprite.spriteName);
		info.SendMessage("ChangeChallenge", cards[0].challengeButtons[1].gameObject);
		Engine.Run(1f);
		ChallengeCardInfo_Challenge detail = info.GetComponent<ChallengeCardInfo_Challenge>();
		Assert.Equal("42", detail.bestScoreLable.text);
		Assert.Equal("x300", detail.GoldPrizeLable.text);
		Assert.Equal("tick", detail.BronzeTick.spriteName);
		Assert.Equal("cross", detail.SilverTick.spriteName);
		Assert.Empty(Engine.Errors);
	}

	// Back from a played challenge, the garage opens the challenges at the card that was played, once.
	[Fact]
	public void ReturnFromAChallengeReopensThePlayedCardOnce() {
		PlayerPrefs.SetInt("PlayedChallenge", 1);
		PlayerPrefs.SetInt("CardPlayed", 1);
		PlayerPrefs.SetInt("challengesOpened", 1);
		PlayerPrefs.SetInt("RallyPurcased", 1);
		ChallengeMgr mgr = ChallengeMenu();
		Engine.Run(2f);
		Assert.Equal(TournamentGarageMgr.MenuState.ChallengeOpen, TournamentGarageMgr.instance._MenuState);
		Assert.Same(ChallengeCardMgr.instance.ChallengeCards[1], mgr.currentCard);
		Assert.Equal(ChallengeCard.state.Open, mgr.currentCard._state);
		Assert.Equal(0, PlayerPrefs.GetInt("PlayedChallenge"));
		Assert.Equal(2, PlayerPrefs.GetInt("challengesOpened"));
		Assert.Empty(Engine.Errors);
	}

	// A slower run than the best keeps the best, and medals won before pay nothing again.
	[Fact]
	public void SlowerRunKeepsTheBestAndOldMedalsPayNothing() {
		Medals("C1S1N1", 2);
		PlayerPrefs.SetFloat("C1S1N1BestScore", 25f);
		Challenge node = Node("C1S1N1", Challenge.ChallengeStyle.Waypoint, null);
		node._PrizeTargets.Gold = 10f;
		MatchMgr match = Stadium(node);
		Kickoff(match);
		Until(() => match.matchTime >= 28f);
		match._challenge.ChallengeEnd();
		Engine.Run(8f);
		Assert.Equal(25f, PlayerPrefs.GetFloat("C1S1N1BestScore"));
		Assert.False(MatchSettings.BestImproved || MatchSettings.JustPassedSilver);
		Assert.Equal(0, PlayerPrefs.GetInt("C1S1N1passedGold"));
		Assert.Equal(0m, Unibiller.GetCurrencyBalance("silver"));
		Assert.Empty(Engine.Errors);
	}

	// The group menu's detail panel fills in the challenge as it slides in, and a new pick reopens it.
	[Fact]
	public void GarageInfoPanelFillsInEachPickedChallenge() {
		ChallengeGarageInfo info = (ChallengeGarageInfo)Object.Instantiate(Rig<ChallengeGarageInfo>("ChallengeGarageInfo"));
		info._challenge = Node("C1S1N1", Challenge.ChallengeStyle.GoalScorer, null);
		Engine.Frame();
		info.Show();
		Engine.Run(1.5f);
		Assert.Equal("Asphalt", info.Surface.text);
		info._challenge = Node("C1S1N2", Challenge.ChallengeStyle.GoalScorer, null);
		info._challenge._Stadiums = Challenge.Stadiums.OutDoor_Grass_Day;
		info.Show();
		Engine.Run(3f);
		Assert.Equal(ChallengeGarageInfo.state.Open, info._state);
		Assert.Equal("Grass", info.Surface.text);
		Assert.Empty(Engine.Errors);
	}

	// The start button with no node behind the picked challenge starts nothing.
	[Fact]
	public void StartWithoutANodeStartsNothing() {
		List<string> loads = BootTests.Record("Empty");
		ChallengeMgr mgr = ChallengeMenu();
		mgr.currentCard = ChallengeCardMgr.instance.ChallengeCards[0];
		mgr.currentChallengeNumber = 3;
		mgr.gameObject.SendMessage("StartChallenge", mgr.gameObject);
		Engine.Run(1f);
		Assert.Empty(loads);
		Assert.Equal(0, mgr.PlayedChallenge);
		Assert.Empty(Engine.Errors);
	}
}
