using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// The match scene's jobs: setup and car spawn, the AI match to its rewards, goals, power-ups, pause and
// resume, retry, rematch, ball and shot assist.
public class MatchPlayTests : GameTest {
	// Gives each empty array of objects or transforms of c ten children of its own.
	static T Ten<T>(T c, bool asset) where T : Component {
		foreach (FieldInfo f in c.GetType().GetFields()) {
			Type t = f.FieldType;
			if ((t == typeof(GameObject[]) || t == typeof(Transform[])) && ((Array)f.GetValue(c)).Length == 0) {
				Array a = Array.CreateInstance(t.GetElementType(), 10);
				for (int i = 0; i < a.Length; i++) {
					GameObject go = Child(c, f.Name + i, asset);
					a.SetValue(t == typeof(GameObject[]) ? (object)go : go.transform, i);
				}
				f.SetValue(c, a);
			}
		}
		return c;
	}

	static GameObject Tagged(string name, string tag) {
		GameObject go = Inactive(name);
		go.tag = tag;
		return go;
	}

	// A car prefab as the spawner loads it: body, physics, input with its lasers, the vehicle-physics parts.
	static void CarPrefab(string name) {
		GameObject car = Engine.Prefab(name);
		car.layer = 10;
		car.AddComponent<Rigidbody>().useGravity = false;
		GameObject bumper = Child(car, "Bumper", true);
		bumper.layer = 10;
		bumper.AddComponent<BoxCollider>().size = new Vector3(2f, 1f, 4f);
		Child(car, "body", true).AddComponent<MeshRenderer>().material = new Material((Shader)null);
		CarInput input = Fill(car.AddComponent<CarInput>(), true);
		// Each laser looks toward its one child point.
		foreach (FieldInfo f in typeof(CarInput).GetFields()) {
			if (f.Name.StartsWith("laser")) {
				Child((Transform)f.GetValue(input), "point", true).transform.localPosition = Vector3.forward;
			}
		}
		input.axels = car.AddComponent<Axles>();
		input._CarDynamics = car.AddComponent<CarDynamics>();
		input._Drivetrain = car.AddComponent<Drivetrain>();
		car.AddComponent<AxisCarController>();
		car.AddComponent<ShotAccuracyBias>();
		Resources.Register(name, car);
	}

	static UpgradeCarNode UpgradeCar(string name, float mass) {
		GameObject go = Inactive(name);
		UpgradeCarNode node = go.AddComponent<UpgradeCarNode>();
		CarUpgradeSetup setup = Fill(go.AddComponent<CarUpgradeSetup>());
		setup.BaseSpec.RigidBody_Mass_Current = setup.BaseSpec.RigidBody_Mass_Target = mass;
		setup.FSpec.specUsed = true;
		setup.FSpec.RigidBody_Mass_Target = mass * 2f;
		go.SetActive(true);
		return node;
	}

	// The match scene of an AI match (type 0) or a time-attack challenge (type 1), or as the menus set it up: HUD,
	// match manager with its power-ups, cars spawned by the car spawner from the car settings, the balls Ball and
	// Beach (named by their material), goals, cameras and the podium set.
	internal class Scene {
		public MatchMgr match;
		public MatchGUIMgr gui;
		public Transform spawn1, spawn2;
	}

	internal static Scene MatchScene(int matchType = 0, bool fromMenus = false) {
		Scene s = new Scene();
		if (!fromMenus) {
			MatchSettings.ResetSetting();
			MatchSettings.MatchType = matchType;
			MatchSettings.matchLength = 60f;
			MatchSettings.overTime = true;
			MatchSettings.team1NameLong = "Rally Club";
			MatchSettings.team2NameLong = "Limp United";
			CarSetupSettings.car1_Type = 0;
			CarSetupSettings.car1_AI = false;
			CarSetupSettings.car1_OverrideSpec = false;
			CarSetupSettings.car2_Type = 1;
			CarSetupSettings.car2_AI = true;
			CarSetupSettings.car2_OverrideSpec = false;
			if (matchType == 1) {
				// A time-attack challenge: car 1 alone, no match ball, the challenge and its setup from the menus.
				MatchSettings.requiresMatchBall = false;
				CarSetupSettings.car2_Type = -1;
				GameObject challenge = Engine.Prefab("TimeAttack1");
				Challenge c = challenge.AddComponent<Challenge>();
				c._ChallengeStyle = Challenge.ChallengeStyle.Waypoint;
				MatchSettings._ChallengeSetup = challenge;
				Resources.Register("ChallengeNodes/TimeAttack1_SetupBaked", Engine.Prefab("Setup"));
			}
			MatchSettings.AIPerformance = 0.5f;
			MatchSettings.AISkill = 7;
		}
		// The loading screen and the car painter come from the menus and stay across scene loads.
		if (LoadingScreen.instance == null) {
			Program.BuildLoadingScreen();
			GameObject painter = Inactive("TextureCreator");
			painter.AddComponent<TextureMakerNew>()._camera = painter.AddComponent<Camera>();
			painter.SetActive(true);
			GameObject ads = Inactive("AdColony");
			ads.AddComponent<AdColonyBasic>().zoneId1 = "zone1";
			ads.SetActive(true);
			GameObject music = Inactive("MusicMgr");
			music.AddComponent<MusicMgr>();
			music.SetActive(true);
		}
		// The spawner's Start runs first: the match manager's Start places the cars that it spawns.
		GameObject spawner = Inactive("CarSpawner");
		spawner.AddComponent<CarSpawner>();

		foreach (string name in new string[] { "Ball", "Beach" }) {
			GameObject ball = Engine.Prefab(name);
			ball.tag = "ball";
			ball.layer = 9;
			ball.AddComponent<SphereCollider>();
			ball.AddComponent<Rigidbody>().useGravity = false;
			ball.AddComponent<MeshRenderer>().material = new Material((Shader)null) { name = name };
			Fill(ball.AddComponent<ballScript>(), true, typeof(LensDirtSpawn));
			ball.AddComponent<BallPing>();
			Resources.Register("Balls/" + name, ball);
		}
		CarPrefab("Car_Rally_SR2");
		CarPrefab("Car_Limp_SR2");

		GameObject upgrades = Inactive("UpgradeMgr");
		upgrades.AddComponent<UpgradeMgr>().Cars = new UpgradeCarNode[] { UpgradeCar("Rally", 1200f), UpgradeCar("Limp", 900f) };
		upgrades.SetActive(true);

		new GameObject("Car2_AI_Target");
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		GameObject input = Tagged("InputMgr", "InputMgr");
		input.AddComponent<InputMgr>().KeyBoardInput = Prefab<InputKeyBoard>("KeyBoardInput");
		input.SetActive(true);

		// The HUD and its prefabs.
		GameObject guiGO = Inactive("GameGUI");
		MatchGUIMgr gui = s.gui = Fill(guiGO.AddComponent<MatchGUIMgr>());
		gui.Anchor_Bottem.tag = "Anchor_Bottem";
		gui.TopBarPrefab = Prefab<TopBar>("TopBar", typeof(CashButton));
		gui.RematchMessageBoxPrefab = Prefab<RematchMessageBox>("RematchMessageBox", typeof(MenuButton), typeof(UIColorAnimator));
		gui.GoTextPrefab = Prefab<GOText>("GoText");
		gui.PauseButtonPrefab = Prefab<PauseButton>("PauseButton");
		gui.H2HScoreBoardPrefab = Prefab<H2HScoreBoard>("H2HScoreBoard");
		gui.GoalTextPrefab = Prefab<GoalText>("GoalText");
		gui.GoldTextPrefab = Prefab<GoldText>("GoldText");
		gui.FullTimePrefab = Prefab<FullTimeText>("FullTime");
		gui.BoostGaugePrefab = Prefab<BoostGauge>("BoostGauge");
		gui.BallTimerPrefab = Prefab<BallTimer>("BallTimer");
		gui.extraTimePrefab = Prefab<ExtraTimeText>("ExtraTime");
		gui.ScoreBoardTextPrefab = Prefab<ScoreBoardText>("ScoreBoardText");
		Ten(gui.ScoreBoardTextPrefab.GetComponent<ScoreBoardText>(), true);
		gui.PauseMenuiOS_Prefab = Prefab<PauseMenu>("PauseMenu");
		gui.goldenGoalPrefab = Prefab<GoldenGoalText>("GoldenGoal");
		gui.TutorialDisplayPrefab = Prefab<TutorialDisplay>("TutorialDisplay");
		gui.TwoXGoalPrefab = Prefab<TwoxGoalText>("TwoXGoal");
		GameObject card = Prefab<MatchResultsCard>("MatchResultsCard", typeof(CashMessage));
		MatchResultsCard cardScript = Ten(card.GetComponent<MatchResultsCard>(), true);
		Fill(cardScript.card.AddComponent<MatchResultsCardBonus>(), true);
		foreach (CashMessage message in new CashMessage[] { cardScript.totalCashMessage, cardScript.totalBallMessage }) {
			Child(message.sprite, "pfx", true).AddComponent<ParticleSystem>();
		}
		gui.MatchResultsCardPrefab = card;
		gui.SilverTextPrefab = Prefab<SilverText>("SilverText");
		gui.BronzeTextPrefab = Prefab<BronzeText>("BronzeText");
		gui.QuickRetryButtonPrefab = Prefab<QuickRetryButton>("QuickRetry");
		GameObject board = Prefab<TimeAttackScoreBoard>("TimeAttackScoreBoard", typeof(UIColorAnimator));
		TimeAttackScoreBoard b = board.GetComponent<TimeAttackScoreBoard>();
		foreach (GameObject ring in new GameObject[] { b.TimeRing_Gold, b.TimeRing_Silver, b.TimeRing_Bronze }) {
			ring.AddComponent<UIFilledSprite>();
			ring.AddComponent<UIColorAnimator>();
		}
		b.TimeRingsMedal.AddComponent<UISprite>();
		b.ProgressSlider.AddComponent<UISlider>();
		b.TimeLable.AddComponent<UILabel>();
		b.TimeLable.AddComponent<UIColorAnimator>();
		foreach (Transform t in new Transform[] { b.LogoTrans, b.MainBarTrans, b.Box }) {
			t.gameObject.AddComponent<UIColorAnimator>();
		}
		b.tabsHook.gameObject.AddComponent<UITable>();
		gui.TimeAttackScoreBoardPrefab = board;
		guiGO.SetActive(true);

		// The match manager, its intro camera, results and power-ups.
		GameObject m = Tagged("MatchMgr", "MatchMgr");
		MatchMgr match = s.match = m.AddComponent<MatchMgr>();
		match.balls = new string[] { "Ball", "Beach" };
		// The grass stadium's layout moves the goals (goal 2 mirrored on x), sets the grip and black text.
		match.matchLayouts = new MatchLayout[] { new MatchLayout { names = new string[] { "MatchScene_Grass" }, GoalPos = new Vector3(24f, 0f, 0f),
			GoalScale = new Vector3(2f, 4f, 8f), CameraZoneScale = Vector3.one * 30f, isGrass = true, surfaceSideGrip = 0.8f, useBlackText = true } };
		match.Goal1 = Goal("goal1", -20f);
		match.Goal2 = Goal("goal2", 20f);
		match.CameraZone = new GameObject("CameraZone").transform;
		match.TextMat = new Material((Shader)null);
		match.AiBoostZone = new GameObject("AiBoostZone").AddComponent<Zone>();
		match.cameraTransform = camera.transform;
		match.mainCamera = camera.camera;
		s.spawn1 = match.team1Spawn = new GameObject("Team1Spawn").transform;
		s.spawn1.position = new Vector3(-10f, 0f, 0f);
		s.spawn1.rotation = Quaternion.Euler(0f, 90f, 0f);
		s.spawn2 = match.team2Spawn = new GameObject("Team2Spawn").transform;
		s.spawn2.position = new Vector3(10f, 0f, 0f);
		s.spawn2.rotation = Quaternion.Euler(0f, -90f, 0f);
		match.ballSpawn_team1Side = new GameObject("BallSpawn1").transform;
		match.ballSpawn_team1Side.position = new Vector3(-4f, 0f, 0f);
		match.ballSpawn_team2Side = new GameObject("BallSpawn2").transform;
		match.ballSpawn_team2Side.position = new Vector3(4f, 0f, 0f);
		match.cameraPositionsSingle = new GameObject("CameraSingle").transform;
		IntroCameraController intro = m.AddComponent<IntroCameraController>();
		intro.cameraTransform = camera.transform;
		intro.cover = new GameObject("IntroCover").AddComponent<UISprite>();
		m.AddComponent<TournamentResults>();
		GameObject powerUps = Inactive("PowerUps");
		match._GoldenBallMgr = Fill(powerUps.AddComponent<GoldenBallMgr>(), false, typeof(Zone));
		match._GoldenBallMgr.PictureNamesList._list.Add(new stringName { text = "GoldenBall" });
		match._TwoXBallMgr = Fill(powerUps.AddComponent<TwoXBallMgr>(), false, typeof(Zone));
		match._PickUpMgr = Ten(Fill(powerUps.AddComponent<PickUpMgr>()), false);
		match._PickUpMgr._GoldenBallMgr = match._GoldenBallMgr;
		GameObject cash = match._PickUpMgr.cashBall;
		cash.AddComponent<Rigidbody>();
		cash.AddComponent<SphereCollider>().isTrigger = true;
		match._PickUpMgr.cashPickUp = Fill(cash.AddComponent<PickUp>());
		m.SetActive(true);
		powerUps.SetActive(true);

		// The cars' spawner, AI drivers and follow cameras, and the podium set.
		foreach (string team in new string[] { "AI_Team1", "AI_Team2" }) {
			GameObject ai = Tagged(team, team);
			Fill(ai.AddComponent<Match_AI>(), false, typeof(Zone));
			ai.SetActive(true);
		}
		foreach (string follower in new string[] { "Follower", "FollowerMulti" }) {
			GameObject go = Tagged(follower, follower);
			go.AddComponent<FollowInZone>().targetTranforms = new Transform[follower == "Follower" ? 0 : 3];
			go.SetActive(true);
		}
		GameObject set = Tagged("EndSet", "End_MatchSet");
		Fill(set.AddComponent<EndMatchSet>());
		set.SetActive(true);
		spawner.SetActive(true);
		return s;
	}

	// The match scene loads the match ball, spawns and paints both cars at their team's spawn with
	// their upgrades, and hands the cars to the players after the intro and the GO light.
	[Fact]
	public void MatchSetupSpawnsBothCarsAndStartsPlayAfterTheGoLight() {
		Scene s = null;
		Engine.Scenes["MatchScene_Grass"] = () => s = MatchScene();
		Application.LoadLevel("MatchScene_Grass");
		Engine.Frames(2);
		MatchMgr match = s.match;
		Assert.Equal(new Vector3(24f, 0f, 0f), match.Goal1.localPosition);
		Assert.Equal(new Vector3(-24f, 0f, 0f), match.Goal2.localPosition);
		Assert.True(match.isGrass);
		Assert.Equal(0.8f, match.surfaceSideGrip);
		Assert.Equal(Color.black, match.TextMat.color);
		Assert.Equal("_Car_Team1", match.car1Transform.name);
		Assert.Equal("_Car_Team2", match.car2Transform.name);
		Assert.Equal(-10f, match.car1Transform.position.x);
		Assert.Equal(10f, match.car2Transform.position.x);
		Assert.Equal("TEAM2_TEXTURE", match.car2Transform.Find("body").renderer.material.mainTexture.name);
		// Car 1 has its bought upgrades (none: the base car), the AI car 2 the AI level between base and F-spec.
		Assert.Equal(1200f, match.car1Transform.rigidbody.mass);
		Assert.Equal(1350f, match.car2Transform.rigidbody.mass);
		Assert.True(match.car2Input.AI);
		Assert.Equal(7f, match.car2Transform.GetComponent<ShotAccuracyBias>().skill);
		Assert.True(match.ball.GetComponent<ballScript>().matchBall);
		Assert.True(match.car1Input.Disabled);
		Engine.Run(5f);
		Assert.Equal(MatchMgr.GameStateID.inPlay, match._state);
		Assert.False(match.car1Input.Disabled);
		Assert.Empty(Engine.Errors);
	}

	// At full time a 2:0 win pays 200 for the win, 25 a goal and 150 for the clean sheet, records the
	// win and the tournament result, clears the resume save and shows the podium with the score.
	[Fact]
	public void FullTimeWinPaysTheResultsCardAndShowsThePodium() {
		Scene s = MatchScene();
		Engine.Run(5f);
		MatchMgr match = s.match;
		match.matchScoreTeam1 = 2;
		match.matchTime = 0.01f;
		PlayerPrefs.SetInt("matchCon", 1);
		Engine.Frame();
		Assert.Equal(MatchMgr.GameStateID.Ended, match._state);
		Assert.Equal(0, PlayerPrefs.GetInt("matchCon"));
		Assert.Equal(1, StatsTracker.Wins);
		Assert.Equal(2, PlayerPrefs.GetInt("Results_team1"));
		Assert.Equal(1, PlayerPrefs.GetInt("Results_NeedsProcessing"));
		Engine.Run(1f);
		Assert.Equal(400, CashMgr.getTotalCash());
		Engine.Run(14f);
		// Both cars stand on the podium with their engines off.
		Assert.Equal(new Vector3(0f, 0.1f, 0f), match.car1Transform.position);
		Assert.Equal(0f, match.car1Transform.GetComponent<Drivetrain>().maxPower);
		Assert.Equal(0f, match.car2Transform.GetComponent<Drivetrain>().maxPower);
		Assert.Equal(" x400", s.gui._MatchResultsCard.totalLabel.text);
		Assert.Empty(Engine.Errors);
	}

	// A draw at full time goes to extra time: the field is reset with the ball at the centre, play restarts
	// after the GO light, and the next goal ends the match at once.
	[Fact]
	public void DrawGoesToExtraTimeWhereTheNextGoalEndsTheMatch() {
		Scene s = MatchScene();
		Engine.Run(5f);
		MatchMgr match = s.match;
		match.matchTime = 0.01f;
		Engine.Frame();
		Assert.Equal(MatchMgr.GameStateID.OverTimeTriggered, match._state);
		Assert.NotNull(s.gui._ExtraTimeText);
		Engine.Run(14f);
		Assert.Equal(MatchMgr.GameStateID.OverTime, match._state);
		Assert.Equal(new Vector3(0f, 1.4f, 0f), match.ball.position);
		Assert.False(match.car1Input.Disabled);

		match.ball.rigidbody.velocity = new Vector3(60f, 0f, 0f);
		Engine.Run(0.5f);
		Assert.Equal(MatchMgr.GameStateID.Ended, match._state);
		Assert.Equal(1, StatsTracker.GoalsScoredExtraTime);
		Assert.Equal(1, StatsTracker.Wins);
		Assert.Empty(Engine.Errors);
	}

	// A goal counts for the scorer and freezes scoring; behind the screen cover the cars go back to their
	// spawns and the ball to the conceding side, and play restarts after the GO light.
	[Fact]
	public void GoalResetsCarsAndBallAndRestartsAfterTheGoLight() {
		Scene s = MatchScene();
		Engine.Run(5f);
		MatchMgr match = s.match;
		match.car1Transform.position = new Vector3(3f, 0f, 5f);
		match.ball.rigidbody.velocity = new Vector3(60f, 0f, 0f);
		Engine.Run(0.5f);
		Assert.Equal(1, match.matchScoreTeam1);
		Assert.Equal(MatchMgr.GameStateID.goalScored, match._state);
		Assert.Equal(1, match.cameraLoose);
		// A ball crossing a line during the reset does not count.
		match.ball.position = Vector3.zero;
		match.ball.rigidbody.velocity = new Vector3(-60f, 0f, 0f);
		Engine.Run(0.5f);
		Assert.Equal(0, match.matchScoreTeam2);

		Engine.Run(14f);
		Assert.Equal(MatchMgr.GameStateID.inPlay, match._state);
		Assert.Equal(s.spawn1.position, match.car1Transform.position);
		Assert.Equal(s.spawn2.position, match.car2Transform.position);
		Assert.InRange(match.ball.position.x, 2f, 6f);
		Assert.Equal(Vector3.zero, match.ball.rigidbody.velocity);
		Assert.False(match.car1Input.Disabled);
		Assert.Empty(Engine.Errors);
	}

	// While a golden ball is in play, team 1's goal also wins GBGoalMin to GBGoalMax-1 golden balls; a 2X
	// ball doubles team 1's goal but not team 2's. The reset ends either power-up.
	[Fact]
	public void PowerUpBallsPayGoldenBallsOrDoubleTheGoal() {
		Scene s = MatchScene();
		Engine.Run(5f);
		MatchMgr match = s.match;
		match._GoldenBallMgr.goldenBallActive = true;
		match.GoalScored(1);
		Assert.Equal(1, match.matchScoreTeam1);
		Assert.InRange(match.goldenBallTotal, RemoteSettings.GBGoalMin, RemoteSettings.GBGoalMax - 1);
		Assert.NotNull(s.gui._GoldenGoalText);
		Assert.Equal(1, StatsTracker.GoldenGoalsScored);
		Engine.Run(7f);
		Assert.False(match._GoldenBallMgr.goldenBallActive);

		match._state = MatchMgr.GameStateID.inPlay;
		match._TwoXBallMgr.twoXBallActive = true;
		match.GoalScored(1);
		Assert.Equal(3, match.matchScoreTeam1);
		match._state = MatchMgr.GameStateID.inPlay;
		match.GoalScored(2);
		Assert.Equal(1, match.matchScoreTeam2);
		Assert.Equal(1, StatsTracker.TwoXGoalsScored);
		Assert.Empty(Engine.Errors);
	}

	// From career stage 11 a golden ball comes in a set window of the match while the ball is in the
	// zone: the ball's look, the timer and, the first time, a tutorial that pauses play until it is tapped
	// away. It ends after its time; a 2X ball coming while the timer badge slides out gets the badge back.
	[Fact]
	public void GoldenBallComesWithItsTutorialAndEndsAfterItsTime() {
		PlayerPrefs.SetInt("careerStage", 11);
		PlayerPrefs.SetInt("2X_TUT", 1);
		// A draw of the random numbers where this match has both power-ups (80% and 60%).
		UnityEngine.Random.seed = 1;
		Scene s = MatchScene();
		Engine.Run(5f);
		MatchMgr match = s.match;
		GoldenBallMgr golden = match._GoldenBallMgr;
		Assert.True(golden.willTrigger);
		match.matchTime = 11f;
		Engine.Frame();
		Assert.True(golden.goldenBallActive);
		Assert.Same(match.ball.GetComponent<ballScript>().GoldMat, match.ball.renderer.material);
		Assert.Equal(1, PlayerPrefs.GetInt("GB_TUTORIAL"));
		Assert.True(match.isPaused);

		Engine.Run(3f);
		Input.SetKey("space", true);
		Engine.Frame();
		Input.SetKey("space", false);
		Engine.Run(5f);
		Assert.False(match.isPaused);
		// Team 1 trails late in the match: a 2X ball comes as soon as the golden ball has ended.
		match.matchTime = 20f;
		match.matchScoreTeam2 = 2;
		Assert.True(match._TwoXBallMgr.willTrigger);
		for (int i = 0; i < 1200 && golden.goldenBallActive; i++) {
			Engine.Frame();
		}
		Assert.False(golden.goldenBallActive);
		Assert.Same(match.ball.GetComponent<ballScript>().NormalMat, match.ball.renderer.material);
		Engine.Frames(2);
		Assert.True(match._TwoXBallMgr.twoXBallActive);
		Assert.Same(match.ball.GetComponent<ballScript>().TwoXMat, match.ball.renderer.material);
		Assert.Equal(4, match.cameraLoose);
		Engine.Run(2f);
		Assert.Equal(BallTimer.state.Open, BallTimer.instance._state);
		Assert.Equal("2xBall", BallTimer.instance.ballSprite.spriteName);

		// Once ended, a golden ball and then a 2X ball brought in again each get their full time and the badge.
		match.matchTime = 60f;
		match._TwoXBallMgr.PictureNamesList._list.Add(new stringName { text = "TwoXBall" });
		foreach (bool goldenBall in new[] { true, false }) {
			for (int i = 0; i < 1200 && (golden.goldenBallActive || match._TwoXBallMgr.twoXBallActive); i++) {
				Engine.Frame();
			}
			if (goldenBall) {
				golden.triggerNow = true;
			} else {
				match._TwoXBallMgr.triggerNow = true;
			}
			Engine.Run(3f);
			Input.SetKey("space", true);
			Engine.Frame();
			Input.SetKey("space", false);
			Engine.Run(5f);
			Assert.True(goldenBall ? golden.goldenBallActive : match._TwoXBallMgr.twoXBallActive);
			Assert.Equal(BallTimer.state.Open, BallTimer.instance._state);
			Assert.Equal(goldenBall ? "goldenBall" : "2xBall", BallTimer.instance.ballSprite.spriteName);
		}
		Assert.Empty(Engine.Errors);
	}

	// In an AI match a cash pickup drops at a drop point after a while; the player's car driving
	// through it collects 50, 100 or 150 for the results card.
	[Fact]
	public void CashPickupPaysThePlayersCarThatDrivesThroughIt() {
		Scene s = MatchScene();
		Engine.Run(5f);
		MatchMgr match = s.match;
		PickUpMgr pickups = match._PickUpMgr;
		Assert.False(pickups.cashBall.activeSelf);
		match.car1Transform.position = pickups.dropPoints[0].position;
		pickups.timer = 0f;
		Engine.Frames(2);
		Assert.Contains(match.cashPickupTotal, new int[] { 50, 100, 150 });
		Assert.Equal("$" + match.cashPickupTotal, s.gui.cashMessageLabel.text);
		Engine.Run(1f);
		Assert.False(pickups.cashBall.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	// The pause button freezes the bodies and keeps their motion for the resume, which comes after the
	// GO light; quitting from the pause menu (or backgrounding the app) saves the AI match, and the next AI
	// match resumes from it.
	[Fact]
	public void PauseKeepsTheMotionAndAQuitMatchResumesNextTime() {
		Scene s = MatchScene();
		Engine.Run(5f);
		MatchMgr match = s.match;
		match.ball.rigidbody.velocity = new Vector3(0f, 0f, 3f);
		s.gui.PauseButtonCallBack();
		Assert.True(match.isPaused);
		Vector3 at = match.ball.position;
		Engine.Run(1f);
		Assert.Equal(at, match.ball.position);
		s.gui._PauseMenu.SendMessage("Resume");
		Engine.Run(5f);
		Assert.Equal(MatchMgr.GameStateID.inPlay, match._state);
		Assert.Equal(new Vector3(0f, 0f, 3f), match.ball.rigidbody.velocity);

		s.gui.PauseButtonCallBack();
		Engine.Run(1f);
		match.matchScoreTeam1 = 1;
		Vector3 car1 = match.car1Transform.position;
		float time = match.matchTime;
		s.gui._PauseMenu.SendMessage("Quit");
		Assert.Equal(1, PlayerPrefs.GetInt("matchCon"));
		Assert.Equal(car1.z, PlayerPrefs.GetFloat("car1Transform.positionz"));
		Engine.Run(3f);
		Assert.Equal("Menu_TournamentView", Application.loadedLevelName);

		PlayerPrefs.SetInt("careerStage", 11);
		match = MatchScene().match;
		Engine.Frame();
		Assert.Equal(1, match.matchScoreTeam1);
		Assert.Equal(time, match.matchTime);
		Assert.Equal(car1, match.car1Transform.position);
		Assert.False(match._GoldenBallMgr.enabled);
		// Sending the app to the background in play saves the match and pauses it.
		Engine.Run(5f);
		match.matchScoreTeam1 = 2;
		Engine.ApplicationPause(true);
		Assert.Equal(2, PlayerPrefs.GetInt("matchScoreTeam1"));
		Assert.True(match.isPaused);
		Assert.Empty(Engine.Errors);
	}

	// In a time-attack challenge the quick retry button (open once the play has started) rebuilds the
	// challenge, its setup and the score board under the cover, and the match manager starts the run again.
	[Fact]
	public void QuickRetryRestartsTheChallengeUnderTheCover() {
		Scene s = MatchScene(1);
		MatchMgr match = s.match;
		// A press before the play has started does nothing.
		Engine.Run(1f);
		Challenge first = match._challenge;
		s.gui._QuickRetryButton.SendMessage("QuickRetry");
		Engine.Run(4f);
		Assert.Same(first, match._challenge);
		TimeAttackScoreBoard board = s.gui._TimeAttackScoreBoard;
		Assert.Equal(MatchMgr.GameStateID.inPlay, match._state);
		Assert.NotNull(GameObject.Find("TimeAttack1_Setup"));
		match.car1Transform.position = new Vector3(5f, 0f, 5f);
		Engine.Run(1f);
		Assert.True(match.matchTime > 0.5f);

		s.gui._QuickRetryButton.SendMessage("QuickRetry");
		Engine.Run(0.5f);
		Assert.True(first == null);
		Assert.True(board == null);
		Assert.NotNull(s.gui._TimeAttackScoreBoard);
		Assert.NotSame(first, match._challenge);
		Assert.NotNull(GameObject.Find("TimeAttack1_Setup"));
		Assert.Equal(s.spawn1.position, match.car1Transform.position);
		Engine.Run(5f);
		Assert.Equal(MatchMgr.GameStateID.inPlay, match._state);
		Assert.InRange(match.matchTime, 0.0001f, 4f);
		Assert.Empty(Engine.Errors);
	}

	// After a match the rematch box charges the rematch cost in golden balls once, or plays a video when
	// one is ready, and the rematch clears the stored result and plays the scene again.
	[Fact]
	public void RematchPaidWithGoldenBallsPlaysTheSceneAgain() {
		Scene s = null;
		Engine.Scenes["MatchScene_City_Day"] = () => s = MatchScene();
		Application.LoadLevel("MatchScene_City_Day");
		Engine.Run(5f);
		MatchMgr match = s.match;
		CashMgr.addBall(20, false);
		match.matchScoreTeam1 = 1;
		match.matchTime = 0.01f;
		Engine.Run(1f);
		Assert.Equal(1, PlayerPrefs.GetInt("Results_team1"));

		AdColony.TestMakeVideoAvailable("zone1");
		s.gui.SendMessage("Rematch");
		Engine.Run(1.5f);
		RematchMessageBox box = RematchMessageBox.instance;
		Assert.Equal(RematchMessageBox.state.Open, box._state);
		Assert.False(box.CarMenuButton1.Disabled);
		// Asked again while open, the box closes and opens again with its single button.
		s.gui.SendMessage("Rematch");
		Engine.Run(2.5f);
		Assert.Equal(RematchMessageBox.state.Open, box._state);
		Assert.True(box.singleButton.activeSelf);
		Assert.False(box.bothButtons.activeSelf);
		// A video that was not shown to the end gives no rematch.
		box.SendMessage("WatchVideo");
		Assert.Equal(0f, MusicMgr.instance.adVolumeTarget);
		AdColony.TestFinishVideo(false);
		Assert.Equal(1f, MusicMgr.instance.adVolumeTarget);
		Assert.Equal(1, PlayerPrefs.GetInt("Results_team1"));
		// The remote settings set the cost, paid once however quickly the button is pressed again.
		RemoteSettings.RematchCost = 8;
		try {
			box.SendMessage("UseGoldenBalls");
			box.SendMessage("UseGoldenBalls");
		} finally {
			RemoteSettings.RematchCost = 10;
		}
		Assert.Equal(12, CashMgr.getTotalBalls());
		Engine.Run(0.6f);
		Assert.Equal(0, PlayerPrefs.GetInt("Results_team1"));
		Assert.Equal(0, PlayerPrefs.GetInt("Results_NeedsProcessing"));
		Engine.Run(3f);
		Assert.Equal("MatchScene_City_Day", Application.loadedLevelName);
		Assert.NotSame(match, MatchMgr.instance);
		Assert.Empty(Engine.Errors);
	}

	// The player's car hitting the ball in a shooting area bounces it off the bumper and, with the
	// player's assist, pushes it toward the goal target by the assist times the car's speed.
	[Fact]
	public void ShotAssistPushesTheBallTowardTheGoalTarget() {
		Scene s = MatchScene();
		MatchSettings.PlayerAssist = 1;
		new GameObject("Zone_Goal1DefencePoint");
		Tagged("GoalTarget1", "GoalTarget1").SetActive(true);
		GameObject target = Tagged("GoalTarget2", "GoalTarget2");
		target.transform.position = new Vector3(20f, 0f, 20f);
		target.SetActive(true);
		GameObject area = new GameObject("ShootingArea");
		area.layer = 14;
		area.transform.position = new Vector3(-6f, 0f, 0f);
		area.transform.localScale = Vector3.one * 4f;
		area.AddComponent<BoxCollider>().isTrigger = true;
		Engine.Run(5f);
		MatchMgr match = s.match;
		match.ball.position = new Vector3(-6f, 0f, 0f);
		match.car1Transform.position = new Vector3(-10f, 0f, 0f);
		match.car1Transform.rigidbody.velocity = new Vector3(10f, 0f, 0f);
		Engine.Run(0.3f);
		Vector3 v = match.ball.rigidbody.velocity;
		Assert.True(v.x > 10f);
		Assert.InRange(v.z, 0.05f, 0.3f);
		Assert.Empty(Engine.Errors);
	}

	// A match without extra time (a group match) ends level: the draw pays 50, each goal 25 and no clean
	// sheet; the pickups count as cash, the golden balls as balls, and the decal bonus adds its share of the
	// cash (floored).
	[Fact]
	public void DrawWithoutExtraTimePaysTheDrawPickupsAndDecalBonus() {
		Scene s = MatchScene();
		MatchSettings.decalBonus = 0.1f;
		Engine.Run(5f);
		MatchMgr match = s.match;
		match.noOverTime = true;
		match.matchScoreTeam1 = 1;
		match.matchScoreTeam2 = 1;
		match.cashPickupTotal = 100;
		match.goldenBallTotal = 3;
		match.matchTime = 0.01f;
		Engine.Frames(2);
		Assert.Equal(MatchMgr.GameStateID.Ended, match._state);
		Assert.Equal(1, StatsTracker.Draws);
		Assert.Equal(192, CashMgr.getTotalCash());
		Assert.Equal(3, CashMgr.getTotalBalls());
		Assert.Equal(17, s.gui._MatchResultsCard.MatchResultsCardBonuss[5].amount);
		Assert.Empty(Engine.Errors);
	}
}
