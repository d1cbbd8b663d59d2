using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// The match HUD, AI and race, input, touch options, driving, boost, camera, effects and music.
public class HudTests : GameTest {
	// The boost gauge prefab with its six charge nodes.
	static GameObject Gauge() {
		GameObject go = Prefab<BoostGauge>("BoostGauge");
		BoostNode[] nodes = new BoostNode[6];
		for (int i = 0; i < nodes.Length; i++) {
			nodes[i] = Fill(Engine.Prefab("Node" + i).AddComponent<BoostNode>(), true);
			nodes[i].transform.parent = go.transform;
		}
		go.GetComponent<BoostGauge>().nodes = nodes;
		return go;
	}

	static void NoErrors() {
		Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
	}

	// A match scene's manager, not running, with the match ball it loads, and the input manager it needs.
	static MatchMgr Match() {
		GameObject ball = Engine.Prefab("Ball");
		ball.layer = 9;
		ball.tag = "ball";
		ball.AddComponent<SphereCollider>();
		ball.AddComponent<Rigidbody>().useGravity = false;
		ball.AddComponent<ballScript>();
		Resources.Register("Balls/Ball", ball);
		if (InputMgr.instance == null) {
			Tagged("InputMgr").AddComponent<InputMgr>().enabled = false;
		}
		GameObject m = Tagged("MatchMgr");
		m.SetActive(false);
		MatchMgr match = m.AddComponent<MatchMgr>();
		match.enabled = false;
		match.balls = new string[] { "Ball" };
		m.SetActive(true);
		return match;
	}

	// The match scene's HUD manager with the prefabs its Start builds.
	static MatchGUIMgr Hud() {
		Match();
		Tagged("Anchor_Bottem");
		MatchGUIMgr gui = Inactive("GameGUI").AddComponent<MatchGUIMgr>();
		gui.ScreenCover = new GameObject("Cover").AddComponent<UISprite>();
		gui.cashMessageLabel = new GameObject("Cash").AddComponent<UILabel>();
		gui.CashMessageFollow = gui.cashMessageLabel.gameObject.AddComponent<UIFollowTarget>();
		gui.TopBarPrefab = Prefab<TopBar>("TopBar");
		gui.GoTextPrefab = Prefab<GOText>("GOText");
		gui.PauseButtonPrefab = Prefab<PauseButton>("PauseButton");
		gui.H2HScoreBoardPrefab = Prefab<H2HScoreBoard>("H2HScoreBoard");
		gui.GoalTextPrefab = Prefab<GoalText>("GoalText");
		gui.GoldTextPrefab = Prefab<GoldText>("GoldText");
		gui.SilverTextPrefab = Prefab<SilverText>("SilverText");
		gui.BronzeTextPrefab = Prefab<BronzeText>("BronzeText");
		gui.FullTimePrefab = Prefab<FullTimeText>("FullTimeText");
		gui.BoostGaugePrefab = Gauge();
		gui.BallTimerPrefab = Prefab<BallTimer>("BallTimer");
		gui.QuickRetryButtonPrefab = Prefab<QuickRetryButton>("QuickRetryButton");
		gui.CanonScoreBoardPrefab = Prefab<CanonScoreBoard>("CanonScoreBoard");
		return gui;
	}

	// An AI match's HUD: the team board, goal, gold and full-time banners, boost gauge and ball timer; a banner
	// flips its frames one at a time; the screen cover fades in and out.
	[Fact]
	public void AiMatchHudShowsTheTeamsBannersAndCover() {
		MatchSettings.ResetSetting();
		MatchSettings.MatchType = 0;
		MatchSettings.team1NameLong = "RED";
		MatchSettings.team2NameLong = "BLUE";
		MatchGUIMgr gui = Hud();
		gui.gameObject.SetActive(true);
		Engine.Frame();

		Assert.Equal("RED", gui._H2HScoreBoard.Team1Label.text);
		Assert.Equal("BLUE", gui._H2HScoreBoard.Team2Label.text);
		Assert.NotNull(gui._FullTimeText);
		Assert.NotNull(BoostGauge.instance);
		Assert.NotNull(BallTimer.instance);
		Assert.Null(gui._SilverText);
		Assert.Null(gui._QuickRetryButton);
		Assert.False(gui._GoalText.Screen01.activeSelf);
		gui._GoalText.Play();
		Engine.Frame();
		Assert.True(gui._GoalText.Screen01.activeSelf);
		Engine.Run(0.2f);
		Assert.False(gui._GoalText.Screen01.activeSelf);
		Assert.True(gui._GoalText.Screen02.activeSelf);

		gui.CoverScreen(0f, 0.5f);
		Assert.Equal(MatchGUIMgr.ScreenFadeState.FadingOn, gui._ScreenFadeState);
		Engine.Run(0.6f);
		Assert.Equal(MatchGUIMgr.ScreenFadeState.ScreenCovered, gui._ScreenFadeState);
		Assert.Equal(Color.black, gui.ScreenCover.color);
		gui.UncoverScreen(0f, 0.5f);
		Engine.Run(0.6f);
		Assert.Equal(MatchGUIMgr.ScreenFadeState.FadingDone, gui._ScreenFadeState);
		Assert.Equal(0f, gui.ScreenCover.color.a);

		// The ball timer shown again while open closes and opens again with the new ball.
		BallTimer timer = BallTimer.instance;
		timer.Show(true);
		Engine.Run(1.2f);
		Assert.Equal(BallTimer.state.Open, timer._state);
		timer.Show(false);
		Engine.Run(2.5f);
		Assert.Equal(BallTimer.state.Open, timer._state);
		Assert.Equal("2xBall", timer.ballSprite.spriteName);
		NoErrors();
	}

	// The cannon challenge's HUD: medal banners, the quick retry button and the cannon score board, no team board.
	[Fact]
	public void CannonChallengeHudShowsMedalBannersRetryAndItsBoard() {
		MatchSettings.ResetSetting();
		MatchSettings.MatchType = 3;
		MatchGUIMgr gui = Hud();
		Challenge challenge = Inactive("Challenge").AddComponent<Challenge>();
		challenge.enabled = false;
		challenge._PrizeTargets = new PrizeTargets { Gold = 8f };
		challenge.gameObject.SetActive(true);
		MatchMgr.instance._challenge = challenge;
		CanonScoreBoard board = gui.CanonScoreBoardPrefab.GetComponent<CanonScoreBoard>();
		foreach (Transform t in new Transform[] { board.LogoTrans, board.MainBarTrans, board.Box, board.TimeLable.transform }) {
			t.gameObject.AddComponent<UIColorAnimator>();
		}
		foreach (GameObject ring in new GameObject[] { board.TimeRing_Gold, board.TimeRing_Silver, board.TimeRing_Bronze }) {
			ring.AddComponent<UIFilledSprite>();
		}
		board.tabsHook.gameObject.AddComponent<UITable>();
		gui.gameObject.SetActive(true);
		Engine.Frame();

		Assert.Null(gui._H2HScoreBoard);
		Assert.Null(BoostGauge.instance);
		Assert.NotNull(gui._SilverText);
		Assert.NotNull(gui._BronzeText);
		Assert.Equal(gui, gui._QuickRetryButton._MatchGUIMgr);
		Assert.Equal(8f, gui._CanonScoreBoard.GoldTarget);
		gui._GoldText.Play();
		Engine.Frame();
		Assert.True(gui._GoldText.Screen01.activeSelf);
		NoErrors();
	}

	// The input manager as the match scenes hold it, with the three control prefabs it picks from.
	static InputMgr Inputs() {
		GameObject go = Tagged("InputMgr");
		go.SetActive(false);
		InputMgr input = go.AddComponent<InputMgr>();
		input.KeyBoardInput = Prefab<InputKeyBoard>("InputKeyBoard");
		Type[] touch = { typeof(UIButtonState), typeof(UIColorAnimator) };
		input.TouchSinglePlayerInput = Prefab<InputTouchSinglePlayer>("InputTouchSinglePlayer", touch);
		input.TouchMultiPlayerInput = Prefab<InputTouchMultiplayer>("InputTouchMultiplayer", touch);
		go.SetActive(true);
		return input;
	}

	// A match HUD in a scene without a match manager builds only its cash top bar and switches itself off.
	[Fact]
	public void HudWithoutAMatchOnlyBuildsTheTopBar() {
		MatchGUIMgr gui = Inactive("GameGUI").AddComponent<MatchGUIMgr>();
		gui.TopBarPrefab = Prefab<TopBar>("TopBar");
		gui.gameObject.SetActive(true);
		Engine.Frame();

		Assert.False(gui.enabled);
		Assert.Equal(gui, MatchGUIMgr.instance);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType(typeof(TopBar)));
		Assert.Null(gui._GOText);
		NoErrors();
	}

	// On a desktop the keyboard drives both cars: WSAD and E for car 1, the arrows for car 2.
	[Fact]
	public void KeyboardDrivesBothCars() {
		InputMgr input = Inputs();
		foreach (string key in new string[] { "w", "d", "e", "up", "left" }) {
			Input.SetKey(key, true);
		}
		Engine.Frames(2);

		Assert.Null(input._InputTouchSinglePlayer);
		Assert.Equal(1f, input.Car1Throttle);
		Assert.Equal(1f, input.Car1Steering);
		Assert.Equal(1f, input.Car1Boost);
		Assert.Equal(0f, input.Car1Breaking);
		Assert.Equal(1f, input.Car2Throttle);
		Assert.Equal(-1f, input.Car2Steering);
		Input.SetKey("a", true);
		Input.SetKey("w", false);
		Engine.Frame();
		Assert.Equal(0f, input.Car1Steering);
		Assert.Equal(0f, input.Car1Throttle);
		NoErrors();
	}

	// The tournament garage scene's input manager ends head-to-head mode (keeping it for its own two-player flag);
	// a key bound to a button presses it when released.
	[Fact]
	public void GarageEndsHeadToHeadAndKeysPressButtons() {
		PlayerPrefs.SetInt("H2HMode", 1);
		Application.levels.AddRange(new string[] { "Boot", "FirstScene", "Empty", "Menus_Main", "Garage" });
		InputMgr input = null;
		Engine.Scenes["Garage"] = () => input = Inputs();
		Application.LoadLevel("Garage");
		Engine.Frame();
		GameObject receiver = Inactive("MusicMgr");
		receiver.AddComponent<MusicMgr>();
		receiver.SetActive(true);
		GameObject button = Inactive("PlayMode");
		UIButtonMessage message = button.AddComponent<UIButtonMessage>();
		message.target = receiver;
		message.functionName = "TogglePlayMode";
		button.AddComponent<UIButtonMessageKeyStroke>().code = KeyCode.Space;
		button.SetActive(true);
		Input.SetKey(KeyCode.Space, true);
		Engine.Frames(2);
		Assert.Equal(0, PlayerPrefs.GetInt("shouldBeRandom"));
		Input.SetKey(KeyCode.Space, false);
		Engine.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("shouldBeRandom"));

		Assert.Equal(TournamentGarageMgr.SceneNumber, Application.loadedLevel);
		Assert.True(input._2Player);
		Assert.Equal(0, PlayerPrefs.GetInt("H2HMode"));
		Assert.Null(input._InputTouchMultiplayer);
		NoErrors();
	}

	// On a phone in head-to-head each player's touch buttons drive their own car once the controls are shown;
	// car 1, held at the kick-off, turns its wheels by the buttons in button mode.
	[Fact]
	public void TwoPlayerTouchButtonsDriveTheirOwnCars() {
		Application.platform = RuntimePlatform.Android;
		PlayerPrefs.SetInt("H2HMode", 1);
		InputMgr input = Inputs();
		Match();
		CarInput car = Car("_Car_Team1");
		car.Disabled = true;
		car.gameObject.SetActive(true);
		Engine.Frame();
		InputTouchMultiplayer touch = input._InputTouchMultiplayer;
		Assert.True(input._2Player);
		Assert.Null(input._InputTouchSinglePlayer);
		Assert.False(touch.go2.gameObject.activeSelf);

		input.Show();
		Engine.Run(1f);
		touch.go2.SendMessage("OnPress", true);
		touch.left.SendMessage("OnPress", true);
		Engine.Frame();
		Assert.Equal(1f, input.Car2Throttle);
		Assert.Equal(0f, input.Car1Throttle);
		Assert.Equal(-1f, input.Car1Steering);
		Engine.Frame();
		Assert.Equal(-1f, car.CarSteering);
		touch.go2.SendMessage("OnPress", false);
		Engine.Frame();
		Assert.Equal(0f, input.Car2Throttle);
		Assert.Equal(1, PlayerPrefs.GetInt("MplayerControlsSaved"));
		NoErrors();
	}

	static Transform Child(GameObject parent, string name, Vector3 position) {
		Transform t = Child(parent, name).transform;
		t.localPosition = position;
		return t;
	}

	// A laser of a car's nav system: its first child gives the direction.
	static Transform Laser(GameObject car, string name, Vector3 position, Vector3 direction) {
		Transform laser = Child(car, name, position);
		Child(laser.gameObject, "Point", direction);
		return laser;
	}

	// A car as the car prefabs hold it (1 t, on layer 10, its nav-system lasers and four wheels), not yet active.
	static CarInput Car(string name) {
		GameObject go = Inactive(name);
		go.layer = 10;
		go.AddComponent<BoxCollider>().size = new Vector3(2f, 1f, 4f);
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.useGravity = false;
		body.mass = 1000f;
		go.AddComponent<CarDynamics>();
		go.AddComponent<AxisCarController>();
		CarInput car = go.AddComponent<CarInput>();
		car._Drivetrain = go.AddComponent<Drivetrain>();
		car.axels = go.AddComponent<Axles>();
		car._CarDynamics = go.GetComponent<CarDynamics>();
		car.laser_front = Laser(go, "Laser_Forward", Vector3.forward * 2f, Vector3.forward);
		car.laser_front_left = Laser(go, "Laser_Forward_Left", new Vector3(-1f, 0f, 2f), Vector3.forward);
		car.laser_front_right = Laser(go, "Laser_Forward_Right", new Vector3(1f, 0f, 2f), Vector3.forward);
		car.laser_rear = Laser(go, "Laser_Rear", Vector3.back * 2f, Vector3.back);
		car.laser_rear_left = Laser(go, "Laser_Rear_Left", new Vector3(-1f, 0f, -2f), Vector3.back);
		car.laser_rear_right = Laser(go, "Laser_Rear_Right", new Vector3(1f, 0f, -2f), Vector3.back);
		car.laser_side_left = Laser(go, "Laser_Side_Left", Vector3.left, Vector3.left);
		car.laser_side_right = Laser(go, "Laser_Side_Right", Vector3.right, Vector3.right);
		car.turnLaserTrans = Child(go, "Laser_Turn", Vector3.forward * 2f);
		car.laser_turn = Laser(car.turnLaserTrans.gameObject, "Laser_TurnStart", Vector3.zero, Vector3.forward);
		car.forwardsTrans = Child(go, "Forward", Vector3.forward * 3f);
		for (int i = 0; i < 4; i++) {
			Transform wheel = Child(go, "Wheel" + i, new Vector3(i < 2 ? -1f : 1f, -0.5f, i % 2 == 0 ? 1.5f : -1.5f));
			wheel.gameObject.AddComponent<Wheel>();
			wheel.tag = "wheel";
		}
		return car;
	}

	// A player's car drives on the keys: it speeds off on W with 45 degrees of steering lock, turns right on D,
	// brakes with extra drag on S, then backs off with 50 degrees of lock; the speedo gauge follows the speed.
	[Fact]
	public void CarDrivesTurnsBrakesAndReverses() {
		Inputs();
		CarInput car = Car("_Car_Team1");
		GameObject go = car.gameObject;
		go.AddComponent<SRHandeling>();
		go.AddComponent<HandelingAdjuster>();
		go.AddComponent<CarExtraBraking>();
		go.AddComponent<CarSpeedo>().gage = Child(go, "Gage", Vector3.zero);
		go.SetActive(true);
		Rigidbody body = go.rigidbody;

		Input.SetKey("w", true);
		Engine.Run(1f, 0.02f);
		Assert.Equal(2, car._Drivetrain.gear);
		Assert.Equal(45f, car.axels.frontAxle.maxSteeringAngle);
		Assert.True(car.Speed > 3f);
		Assert.True(go.transform.position.z > 1f);
		Assert.InRange(go.GetComponent<CarSpeedo>().gage.localPosition.z, 3f, 2f + car.Speed);
		Input.SetKey("d", true);
		Engine.Run(0.2f, 0.02f);
		Assert.InRange(go.transform.eulerAngles.y, 5f, 90f);

		Input.SetKey("w", false);
		Input.SetKey("d", false);
		Input.SetKey("s", true);
		Engine.Run(0.1f, 0.02f);
		Assert.Equal(1f, car.CarBreaking);
		Assert.Equal(0.1f, body.drag);
		Engine.Run(3f, 0.02f);
		Assert.Equal(0, car._Drivetrain.gear);
		Assert.Equal(50f, car.axels.frontAxle.maxSteeringAngle);
		Assert.True(car._CarDynamics.velo < -1f);
		Assert.Equal(0f, body.drag);
		NoErrors();
	}

	// A wall pushes a car that touches it away; a barrier puts a car that hits it back at the centre, 5 m up.
	[Fact]
	public void WallsPushCarsAwayAndBarriersPutThemBack() {
		GameObject wall = new GameObject("Wall");
		wall.AddComponent<BoxCollider>().size = new Vector3(1f, 4f, 40f);
		wall.AddComponent<WallPushBack>();
		GameObject touching = new GameObject("Car");
		touching.layer = 10;
		touching.transform.position = Vector3.right;
		touching.AddComponent<BoxCollider>();
		touching.AddComponent<Rigidbody>().useGravity = false;
		GameObject barrier = new GameObject("Barrier");
		barrier.transform.position = new Vector3(20f, 0f, 10f);
		barrier.AddComponent<BoxCollider>().size = new Vector3(4f, 4f, 1f);
		barrier.AddComponent<MoveBack>();
		CarInput car = Car("Car2");
		car.transform.position = new Vector3(20f, 0f, 0f);
		car.gameObject.SetActive(true);
		car.rigidbody.velocity = Vector3.forward * 10f;
		Engine.Run(1f, 0.02f);

		Assert.True(touching.rigidbody.velocity.x > 0f);
		Assert.Equal(Vector3.up * 5f, car.transform.position);
		Assert.Equal(Vector3.zero, car.rigidbody.velocity);
		Assert.Equal(1200f, car._Drivetrain.rpm);
		NoErrors();
	}

	// With the cooldown charged in play, E spends one of the player's saved boosts: 20 times the engine's power
	// for a second, with time slowed; the gauge's last ready node empties and the count left is saved.
	[Fact]
	public void BoostSpendsASavedCharge() {
		MatchSettings.ResetSetting();
		MatchSettings.player1BoostCount = 2;
		Inputs();
		MatchMgr match = Match();
		match._state = MatchMgr.GameStateID.inPlay;
		BoostGauge gauge = ((GameObject)UnityEngine.Object.Instantiate(Gauge())).GetComponent<BoostGauge>();
		CarInput car = Car("_Car_Team1");
		ShotAccuracyBias shot = car.gameObject.AddComponent<ShotAccuracyBias>();
		BoostInput boost = car.gameObject.AddComponent<BoostInput>();
		car.gameObject.SetActive(true);
		Input.SetKey("e", true);
		Engine.Run(1.9f);
		Assert.False(boost.boosting);
		Engine.Run(0.2f);

		Assert.True(boost.boosting);
		Input.SetKey("e", false);
		Assert.Equal(20f, car._Drivetrain.powerMultiplier);
		Assert.Equal(30f, shot.boostSkill);
		Assert.Equal(1, PlayerPrefs.GetInt("player1BoostCount"));
		Assert.Equal(1, StatsTracker.BoostUsed);
		Assert.True(gauge.nodes[0].ready);
		Assert.False(gauge.nodes[1].ready);
		Engine.Run(0.5f);
		Assert.InRange(Time.timeScale, 0.3f, 0.5f);
		Engine.Run(2.5f);
		Assert.Equal(1f, car._Drivetrain.powerMultiplier);
		Assert.Equal(0f, shot.boostSkill);
		NoErrors();
	}

	static Zone Area(Vector3 position, Vector3 size) {
		GameObject go = new GameObject("Zone");
		go.transform.position = position;
		go.transform.localScale = size;
		return go.AddComponent<Zone>();
	}

	// The AI car lined up behind the ball drives straight at it through the strike point, at the easy-mode
	// throttle cap, and boosts inside the boost zone with the ball and the goal ahead; a 2-goal lead lifts the cap.
	[Fact]
	public void AiCarDrivesAtTheBallAndBoosts() {
		MatchSettings.ResetSetting();
		MatchSettings.ThrottleLimit = 0.6f;
		MatchSettings.player2BoostCount = 3;
		MatchMgr match = Match();
		match._state = MatchMgr.GameStateID.inPlay;
		match.ball.position = Vector3.up * 0.5f;
		match.AiBoostZone = Area(Vector3.zero, new Vector3(100f, 1f, 100f));
		GameObject goalZone = new GameObject("GoalZone");
		goalZone.layer = 18;
		goalZone.transform.position = Vector3.left * 1.5f;
		goalZone.AddComponent<BoxCollider>().size = new Vector3(1f, 4f, 10f);
		GameObject strike = new GameObject("StrikePoint");
		strike.transform.position = Vector3.left * 3f;
		Zone far = Area(Vector3.one * 1000f, Vector3.one);

		GameObject brain = Tagged("AI_Team2");
		brain.SetActive(false);
		Match_AI ai = brain.AddComponent<Match_AI>();
		ai.namer = "Car2_AI_Target";
		ai.StrikePointForGoal1 = ai.LineUpPointForGoal2 = ai.LineUpMidPointForGoal2 = strike.transform;
		ai.OhFuckZone = ai.OGZone = ai.ParallelAbove = ai.ParallelBelow = ai.TooCloseAbove = ai.TooCloseBelow = far;
		brain.SetActive(true);
		CarInput car = Car("_Car_Team2");
		car.AI = car.SecondCar = true;
		car.transform.position = Vector3.right * 20f;
		car.transform.rotation = Quaternion.Euler(0f, 270f, 0f);
		car.gameObject.AddComponent<ShotAccuracyBias>();
		BoostInput boost = car.gameObject.AddComponent<BoostInput>();
		ai._CarInput = car;
		ai.CAR = car.turnLaserTrans;
		car.gameObject.SetActive(true);
		Engine.Run(0.5f, 0.02f);

		Assert.Equal(ai.finalPos, car.AiTarget);
		Assert.InRange(ai.finalPos.position.x, -4.5f, -1.5f);
		Assert.Equal(0.6f, car.CarThrottle);
		Assert.InRange(car.CarSteering, -0.3f, 0.3f);
		Assert.True(car.AIBoostCan);
		Assert.True(car.AIBoost);
		Assert.True(car.transform.position.x < 19.5f);
		Engine.Run(1.6f, 0.02f);
		Assert.True(boost.boosting);
		Assert.Equal(2, MatchSettings.player2BoostCount);
		match.matchScoreTeam1 = 2;
		Engine.Frame(0.02f);
		Assert.True(car.DontThrottle);
		MatchSettings.ThrottleLimit = 1f;
		// The AI challenge match (type 4) plays against the same AI.
		match.matchType = 4;
		ai.finalPos.position = Vector3.right * 100f;
		Engine.Run(0.5f, 0.02f);
		Assert.InRange(ai.finalPos.position.x, -4.5f, -1.5f);
		NoErrors();
	}

	// An AI car with a wall right ahead is stuck: it backs off with the brake until 5 m away, then drives at
	// its target again and brakes when its turn laser finds the wall close ahead at speed.
	[Fact]
	public void AiCarBacksAwayFromAWallAndBrakesBeforeIt() {
		MatchSettings.ResetSetting();
		Match()._state = MatchMgr.GameStateID.inPlay;
		GameObject wall = new GameObject("Wall");
		wall.layer = 15;
		wall.transform.position = Vector3.right * 17f;
		wall.AddComponent<BoxCollider>().size = new Vector3(1f, 4f, 20f);
		CarInput car = Car("_Car_Team2");
		car.AI = car.SecondCar = true;
		car.AiTarget = new GameObject("Target").transform;
		car.AiTarget.position = Vector3.left * 20f;
		car.transform.position = Vector3.right * 20f;
		car.transform.rotation = Quaternion.Euler(0f, 270f, 0f);
		car.gameObject.SetActive(true);
		Engine.Frame(0.02f);
		Assert.True(car.stuck);

		bool backedOff = false, braked = false;
		for (int i = 0; i < 150; i++) {
			Engine.Frame(0.02f);
			if (car.stuck) {
				Assert.Equal(0f, car.CarThrottle);
				Assert.Equal(1f, car.CarBreaking);
			}
			backedOff |= !car.stuck && car.transform.position.x > 24.9f;
			braked |= backedOff && car.Speed > 5f && car.CarBreaking == 1f && car.CarThrottle == 0f;
		}
		Assert.True(backedOff);
		Assert.True(braked);
		Assert.True(car.transform.position.x > 19f);
		NoErrors();
	}

	// A nav-mesh agent sent after the point that leads the ball by its velocity, kept inside the pitch zone.
	[Fact]
	public void AgentRunsToTheBallsLeadInsideTheZone() {
		GameObject ball = new GameObject("Ball");
		ball.transform.position = new Vector3(0f, 1f, 2f);
		ball.AddComponent<Rigidbody>().useGravity = false;
		ball.rigidbody.velocity = new Vector3(8f, 4f, 0f);
		NavMeshAgent agent = new GameObject("Agent").AddComponent<NavMeshAgent>();
		agent.speed = 50f;
		GameObject lead = Inactive("Lead");
		FollowTransformInsideZone follow = lead.AddComponent<FollowTransformInsideZone>();
		follow.inSideZone = Area(Vector3.zero, new Vector3(10f, 1f, 10f));
		follow.targetTransform = ball.transform;
		follow.ball = ball.rigidbody;
		follow.withVel = true;
		lead.AddComponent<Go2Me>()._agent = agent;
		lead.SetActive(true);
		Engine.Frame(0.02f);
		Assert.Equal(new Vector3(5f, ball.transform.position.y, 2f), lead.transform.position);
		Engine.Run(0.5f, 0.02f);
		Assert.Equal(5f, agent.transform.position.x, 3);
		Assert.Equal(2f, agent.transform.position.z, 3);
		NoErrors();
	}

	// The nav-mesh race: the race manager numbers the waypoints in name order; each AI car spawns a rabbit on the
	// nav mesh that runs to the car's next waypoint and is kept near the car, and the car chases it; crossing the
	// waypoint it expects sends the rabbit on to the next one, round the lap and back to the first.
	[Fact]
	public void RaceCarChasesItsRabbitRoundTheWaypoints() {
		MatchSettings.ResetSetting();
		Match()._state = MatchMgr.GameStateID.inPlay;
		Vector3[] corners = { new Vector3(30f, 0f, 30f), new Vector3(0f, 0f, 30f), new Vector3(30f, 0f, 0f), Vector3.zero };
		string[] names = { "wp1", "wp0", "wp2", "wp3" };
		for (int i = 0; i < 4; i++) {
			GameObject point = new GameObject(names[i]);
			point.tag = "waypoint";
			point.transform.position = corners[i];
			point.AddComponent<BoxCollider>().size = new Vector3(8f, 4f, 8f);
			point.collider.isTrigger = true;
			point.AddComponent<RacePoint>();
		}
		RaceMgr race = new GameObject("_RaceMgr").AddComponent<RaceMgr>();
		GameObject rabbit = Engine.Prefab("RaceAI");
		rabbit.AddComponent<NavMeshAgent>().speed = 20f;
		rabbit.AddComponent<Not2Far>().maxDist = 10f;
		rabbit.AddComponent<RaceAI>();
		CarInput car = Car("RaceCar");
		car.AI = true;
		car.transform.position = Vector3.back * 5f;
		RaceCarWaypoint driver = car.gameObject.AddComponent<RaceCarWaypoint>();
		driver.RaceAI = rabbit;
		car.gameObject.SetActive(true);
		GameObject marker = new GameObject("Marker");
		RandomPosChanger changer = marker.AddComponent<RandomPosChanger>();
		changer.trans = race.waypoints[0].transform;
		changer.number = 2;

		Assert.Equal(new string[] { "wp0", "wp1", "wp2", "wp3" }, Array.ConvertAll(race.waypoints, w => w.name));
		Assert.Equal(2, race.waypoints[2].GetComponent<RacePoint>().waypointNumber);
		Engine.Frame();
		Assert.Equal(car.AiTarget, driver.RaceAI.transform);
		Assert.NotSame(rabbit, driver.RaceAI);
		Engine.Run(4.1f, 0.02f);
		Assert.Equal(50f, marker.transform.position.z, 3);
		Assert.InRange(marker.transform.position.x, -10f, 10f);

		int next = 0, passed = 0;
		for (int i = 0; i < 1500 && passed < 5; i++) {
			Engine.Frame(0.02f);
			Assert.InRange(Vector3.Distance(driver.RaceAI.transform.position, car.transform.position), 0f, 10.5f);
			if (driver.waypointCurrent != next) {
				Assert.Equal((next + 1) % 4, driver.waypointCurrent);
				Assert.Equal(race.nextWaypointPos(driver.waypointCurrent), driver._NavMeshAgent.destination);
				next = driver.waypointCurrent;
				passed++;
			}
		}
		Assert.Equal(5, passed);
		NoErrors();
	}

	static T Follower<T>(string name) where T : Component {
		GameObject go = Inactive(name);
		T follower = go.AddComponent<T>();
		go.SetActive(true);
		return follower;
	}

	// The match cameras: the follow camera chases car 1's speedo gauge (which runs ahead of the car with its speed)
	// inside the camera zone and stops at the zone's edge; the wide camera keeps to the middle of the ball and both
	// cars; the ball camera leads the ball by its velocity at its own height; a pinch zooms the camera in.
	[Fact]
	public void CamerasFollowTheCarsAndBallInsideTheZone() {
		Inputs();
		CarInput car = Car("_Car_Team1");
		CarSpeedo speedo = car.gameObject.AddComponent<CarSpeedo>();
		speedo.gage = Child(car.gameObject, "Gage", Vector3.zero);
		car.gameObject.SetActive(true);
		GameObject ball = new GameObject("BALL");
		ball.transform.position = new Vector3(6f, 0f, 0f);
		ball.AddComponent<Rigidbody>().useGravity = false;
		ball.rigidbody.velocity = Vector3.right;
		Transform car2 = new GameObject("_Car_Team2").transform;
		car2.position = new Vector3(-12f, 0f, 3f);
		Zone zone = Area(Vector3.zero, new Vector3(40f, 1f, 30f));
		FollowInZone follower = Follower<FollowInZone>("Follower");
		follower.targetTransform = speedo.gage;
		follower.zone = zone;
		FollowInZone wide = Follower<FollowInZone>("FollowerMulti");
		wide.targetTranforms = new Transform[] { ball.transform, car.transform, car2 };
		wide.zone = zone;
		FollowTransform ballCamera = Follower<FollowTransform>("BallCamera");
		ballCamera.transform.position = Vector3.up * 10f;
		ballCamera.targetName = "BALL";
		ballCamera.withVer = true;
		ballCamera.Y = false;
		FollowWithVer chase = Follower<FollowWithVer>("ChaseCamera");
		chase.boatBody = car.rigidbody;
		chase.targetTransform = car.transform;
		chase.rotation = true;
		chase.RotationTarget = ball.transform;
		PinchZoom zoom = Follower<PinchZoom>("Zoom");

		Input.SetKey("w", true);
		Engine.Run(1f, 0.02f);
		Assert.True(speedo.gage.position.z > car.transform.position.z + 3f);
		Assert.InRange(follower.transform.position.z, 0.5f, speedo.gage.position.z);
		Engine.Run(4f, 0.02f);
		Assert.True(car.transform.position.z > 20f);
		Assert.Equal(15f, follower.transform.position.z, 1);
		// Smoothed: the ball's 1 m/s, a third of it in the middle, keeps the wide camera smoothTime behind.
		Assert.Equal((ball.transform.position.x + car.transform.position.x - 12f) / 3f - wide.smoothTime / 3f, wide.transform.position.x, 2);
		Assert.Equal(Mathf.Min(15f, (car.transform.position.z + 3f) / 3f), wide.transform.position.z, 1);
		Assert.InRange(ballCamera.transform.position.x, ball.transform.position.x + 0.5f, ball.transform.position.x + 1f);
		Assert.Equal(10f, ballCamera.transform.position.y);
		Assert.InRange(car.transform.position.z - chase.transform.position.z, 0f, 15f);
		Vector3 look = (ball.transform.position - chase.transform.position).normalized;
		Assert.True(Vector3.Dot(look, chase.transform.forward) > 0.999f);

		for (int i = 0; i < 6; i++) {
			Input.touchList.Clear();
			TouchPhase phase = i == 0 ? TouchPhase.Began : TouchPhase.Moved;
			Input.touchList.Add(new Touch { fingerId = 0, position = new Vector2(100f, 100f), phase = phase });
			Input.touchList.Add(new Touch { fingerId = 1, position = new Vector2(200f + 30f * i, 100f), phase = phase });
			Engine.Frame();
		}
		Assert.Equal(0.5f, zoom.transform.localPosition.z, 3);
		NoErrors();
	}

	static AudioSource Sound(GameObject go, float length) {
		AudioSource audio = go.AddComponent<AudioSource>();
		audio.clip = new AudioClip();
		audio.clip.length = length;
		return audio;
	}

	// A match car's effects: at the shader quality the game forces only the boost rigs are made, one per wheel,
	// kept at the wheel's foot and emitting only in a boost's first 0.8 s; the shadow follows the car on the floor;
	// a glint light hangs under the lens-dirt hook; brake lights show while braking; the ball entering the ball-sound
	// trigger plays its sound, pitched to the time scale.
	[Fact]
	public void CarEffectsFollowTheCarItsBrakesAndBoost() {
		MatchSettings.ResetSetting();
		MatchSettings.player1BoostCount = 3;
		Inputs();
		MatchMgr match = Match();
		match._state = MatchMgr.GameStateID.inPlay;
		UnityEngine.Object.Instantiate(Gauge());
		new GameObject("QualityMgr").AddComponent<QualityMgr>();
		GraphicOptions.skidMarks = 1;
		Tagged("MainCamera").AddComponent<Camera>();
		Tagged("GUICamera").AddComponent<Camera>();
		LensDirt dirt = Tagged("LensDirt").AddComponent<LensDirt>();
		dirt.lighthook = new GameObject("LightHook").transform;
		dirt.lightPrefab = Prefab<UIFollowLightTarget>("UIFollowLightTarget");
		CarInput car = Car("_Car_Team1");
		car.gameObject.AddComponent<ShotAccuracyBias>();
		BoostInput boost = car.gameObject.AddComponent<BoostInput>();
		ShadowSpawner shadows = car.gameObject.AddComponent<ShadowSpawner>();
		shadows.shadowObject = Engine.Prefab("Shadow");
		shadows.shadowObject.AddComponent<shadowFollower>();
		shadows.shadowObject.AddComponent<MeshFilter>().sharedMesh = new Mesh();
		car.gameObject.AddComponent<LensDirtSpawn>().lightColor = Color.red;
		GameObject lights = Inactive("Lights");
		lights.transform.parent = car.transform;
		LightsController brakeLights = lights.AddComponent<LightsController>();
		brakeLights.BreaksGo1 = Child(lights, "Brake1", Vector3.zero).gameObject;
		brakeLights.BreaksGo2 = Child(lights, "Brake2", Vector3.zero).gameObject;
		lights.SetActive(true);
		car.gameObject.SetActive(true);
		PFX_Mgr pfx = Inactive("PFX_Mgr").AddComponent<PFX_Mgr>();
		pfx.Hook = new GameObject("Hook").transform;
		pfx.Skidmark = Prefab<PFX_SkidmarkFollow>("PFX_SkidmarkFollow");
		pfx.Boost_Perfab = Prefab<PFX_SkidmarkFollow>("PFX_SkidmarkFollow");
		PFX_SkidmarkFollow boostRig = pfx.Boost_Perfab.GetComponent<PFX_SkidmarkFollow>();
		boostRig.onlyWhenBoosting = true;
		boostRig.pfxs = new ParticleSystem[] { Engine.Prefab("Flames").AddComponent<ParticleSystem>() };
		boostRig.pfxs[0].transform.parent = boostRig.transform;
		boostRig.pfxsRates = new int[] { 40 };
		pfx.gameObject.SetActive(true);
		GameObject ballSound = new GameObject("BallSound");
		ballSound.AddComponent<BoxCollider>().isTrigger = true;
		ballSound.AddComponent<BallAudioTrigger>().Audio = Sound(ballSound, 2f);
		Engine.Frames(3);

		Assert.Equal(1, QualityMgr.ShaderQuality);
		Assert.Equal(4, pfx.Hook.childCount);
		PFX_SkidmarkFollow rig = pfx.Hook.GetChild(0).GetComponent<PFX_SkidmarkFollow>();
		Assert.Equal(rig.wheel.pos + Vector3.down * rig.wheel.radius, rig.transform.position);
		Assert.Equal(0f, rig.pfxs[0].emissionRate);
		Assert.Equal(new Vector3(0f, -0.347f, 0f), shadows.spawnedObject.transform.position);
		Light glint = dirt.lighthook.GetComponentInChildren<Light>();
		Assert.Equal(Color.red, glint.color);
		Assert.False(brakeLights.BreaksGo1.activeSelf);
		Input.SetKey("s", true);
		Engine.Frames(3);
		Assert.True(brakeLights.BreaksGo2.activeSelf);
		Input.SetKey("s", false);

		// The wheels spin (the flat car model has no tyre slip of its own: the wheels report what a test sets).
		foreach (Wheel wheel in car.GetComponentsInChildren<Wheel>()) {
			wheel.slipVelo = 5f;
		}
		Engine.Run(0.1f, 0.02f);
		Assert.Equal(0f, rig.pfxs[0].emissionRate);
		Input.SetKey("e", true);
		Engine.Run(2f, 0.02f);
		Assert.True(boost.boosting);
		Assert.Equal(40f, rig.pfxs[0].emissionRate);
		Assert.Equal(car.transform.position.z, shadows.spawnedObject.transform.position.z, 3);
		Input.SetKey("e", false);
		while (boost.timer < 0.85f) {
			Engine.Frame(0.02f);
		}
		Assert.True(boost.boosting);
		Assert.Equal(0f, rig.pfxs[0].emissionRate);

		match.ball.position = ballSound.transform.position;
		Engine.Frame();
		BallAudioTrigger trigger = ballSound.GetComponent<BallAudioTrigger>();
		Assert.True(trigger.Audio.isPlaying);
		Assert.Equal(Time.timeScale, trigger.Audio.pitch);
		GraphicOptions.skidMarks = 0;
		NoErrors();
	}

	// The pause menu's control options panel, made from its prefab as the match HUD makes it.
	static ControlOptionsIOS Options() {
		GameObject prefab = Prefab<ControlOptionsIOS>("ControlOptionsIOS");
		ControlOptionsIOS options = prefab.GetComponent<ControlOptionsIOS>();
		options.ButtonsTrans.gameObject.AddComponent<UITable>();
		options.SliderButtonGO.transform.parent = options.ButtonsTrans;
		foreach (FieldInfo f in typeof(ControlOptionsIOS).GetFields()) {
			if (f.FieldType == typeof(MenuButton)) {
				MenuButton button = Engine.Prefab(f.Name).AddComponent<MenuButton>();
				button.transform.parent = options.ButtonsTrans;
				f.SetValue(options, button);
			}
		}
		return ((GameObject)UnityEngine.Object.Instantiate(prefab)).GetComponent<ControlOptionsIOS>();
	}

	// On a phone the pause menu's control options choose the single player's steering: the wheel to start with,
	// then the slider (fixed or free), the guide, the buttons, each saved at once; the slider steers once the controls
	// are shown; the car's wheel guide goes with the wheel and guide choice. The layout editor saves the moved
	// buttons on Done, and Cancel, the next edit and the next match bring back the saved layout.
	[Fact]
	public void ControlOptionsSaveTheSteeringAndTheButtonLayout() {
		Application.platform = RuntimePlatform.Android;
		InputMgr input = Inputs();
		Match();
		Type[] own = { typeof(UIButtonState), typeof(UIColorAnimator) };
		GameObject touchPrefab = Prefab<InputTouchSinglePlayer>("InputTouchSinglePlayer", own);
		Transform goButton = Child(touchPrefab, "GoButton", Vector3.zero);
		goButton.parent = touchPrefab.transform;
		TransformSaver saver = goButton.gameObject.AddComponent<TransformSaver>();
		saver.saveCode = "Go";
		ButtonLayoutMenu layout = Engine.Prefab("ButtonLayoutMenu").AddComponent<ButtonLayoutMenu>();
		layout.transform.parent = touchPrefab.transform;
		layout._InputTouchSinglePlayer = touchPrefab.GetComponent<InputTouchSinglePlayer>();
		layout._InputTouchSinglePlayer._ButtonLayoutMenu = layout;
		input.TouchSinglePlayerInput = touchPrefab;
		GameObject guidePrefab = Engine.Prefab("WheelGuide");
		guidePrefab.AddComponent<FollowInZone>();
		Transform target = Engine.Prefab("Target").transform;
		target.parent = guidePrefab.transform;
		Engine.Prefab("Guide").transform.parent = target;
		CarInput car = Car("_Car_Team1");
		car.gameObject.AddComponent<SpawnAndFollow>().prefab = guidePrefab;
		car.gameObject.SetActive(true);
		Engine.Frame();
		InputTouchSinglePlayer touch = input._InputTouchSinglePlayer;
		Assert.Equal(1, PlayerPrefs.GetInt("TouchInputSingleWheelSteering"));
		GameObject guide = car.GetComponent<SpawnAndFollow>().Guide;

		ControlOptionsIOS options = Options();
		options.Show();
		Engine.Run(2f);
		Assert.Equal(ControlOptionsIOS.state.Open, options._state);
		Assert.Equal("FIXED", options.FixedLabel.text);
		Assert.Equal("GUIDES ON", options.GuidesLabel.text);
		Assert.True(guide.activeSelf);

		options.SendMessage("SliderSelect");
		options.SendMessage("FixedFreeToggle");
		Assert.Equal(1, PlayerPrefs.GetInt("TouchInputSingleRelativeSteering"));
		Assert.Equal(0, PlayerPrefs.GetInt("TouchInputSingleWheelSteering"));
		Assert.Equal(1, PlayerPrefs.GetInt("TouchInputSingleSliderLocked"));
		Assert.Equal("FIXED", options.FixedLabel.text);
		input.Show();
		Engine.Run(0.6f);
		touch.joy.delta = new Vector2(0.5f, 0f);
		Engine.Frame();
		Assert.Equal(0.5f, input.Car1Steering);
		Assert.False(guide.activeSelf);
		options.SendMessage("WheelSelect");
		Engine.Frame();
		Assert.True(guide.activeSelf);
		options.SendMessage("GuidesToggle");
		Engine.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("TouchInputSingleGuideOff"));
		Assert.False(guide.activeSelf);
		options.SendMessage("ButtonsSelect");
		Assert.Equal(0, PlayerPrefs.GetInt("TouchInputSingleWheelSteering") + PlayerPrefs.GetInt("TouchInputSingleRelativeSteering"));

		ButtonLayoutMenu menu = touch._ButtonLayoutMenu;
		Transform button = touch.transformSavers[0].transform;
		options.SendMessage("EditButtons");
		Engine.Run(2f);
		Assert.Equal(ButtonLayoutMenu.state.Open, menu._state);
		button.localPosition = new Vector3(40f, -20f, 0f);
		menu.SendMessage("Done");
		Assert.Equal(40f, PlayerPrefs.GetFloat("GotransX"));
		Engine.Run(2f);
		Assert.Equal(ButtonLayoutMenu.state.Closed, menu._state);
		button.localPosition = Vector3.zero;
		options.SendMessage("EditButtons");
		Assert.Equal(new Vector3(40f, -20f, 0f), button.localPosition);
		Engine.Run(2f);
		button.localPosition = Vector3.one;
		menu.SendMessage("Cancel");
		Assert.Equal(new Vector3(40f, -20f, 0f), button.localPosition);
		Assert.False(input.Editing);
		Application.LoadLevel("Empty");
		Engine.Frame();
		input = Tagged("InputMgr").AddComponent<InputMgr>();
		input.TouchSinglePlayerInput = touchPrefab;
		Engine.Frame();
		Assert.Equal(new Vector3(40f, -20f, 0f), input._InputTouchSinglePlayer.transformSavers[0].transform.localPosition);
		NoErrors();
	}

	// Head-to-head: player 2's options save that player's wheel choice; player 2's layout edit slides in that
	// player's editor and brings the buttons back; Done saves the layout, slides the editor away and ends the
	// buttons' edit mode.
	[Fact]
	public void PlayerTwoChoosesTheWheelAndEditsTheLayout() {
		Application.platform = RuntimePlatform.Android;
		PlayerPrefs.SetInt("H2HMode", 1);
		InputMgr input = Inputs();
		Match();
		GameObject touchPrefab = input.TouchMultiPlayerInput;
		TransformSaver saver = Engine.Prefab("Go2").AddComponent<TransformSaver>();
		saver.transform.parent = touchPrefab.transform;
		saver.saveCode = "Go2";
		ButtonLayoutMenu layout = Prefab<ButtonLayoutMenu>("ButtonLayoutMenu").GetComponent<ButtonLayoutMenu>();
		layout.transform.parent = touchPrefab.transform;
		layout._InputTouchMultiplayer = touchPrefab.GetComponent<InputTouchMultiplayer>();
		layout._InputTouchMultiplayer._ButtonLayoutMenu = layout;
		Engine.Frame();
		InputTouchMultiplayer touch = input._InputTouchMultiplayer;
		ControlOptionsIOS options = Options();
		options.H2HMode = options.player2 = true;
		Engine.Run(1f);

		options.SendMessage("WheelSelect");
		Assert.Equal(1, PlayerPrefs.GetInt("TouchInputMultiWheelMode_P2"));
		Assert.Equal(0, PlayerPrefs.GetInt("TouchInputMultiWheelMode_P1"));
		ButtonLayoutMenu menu = touch._ButtonLayoutMenu;
		menu.buttonP2 = new[] { Inactive("ButtonP2").AddComponent<ResizableButton>() };
		options.SendMessage("EditButtons");
		Engine.Run(2f);
		Assert.Equal(ButtonLayoutMenu.state.Open, menu._state);
		Assert.Equal(Vector3.zero, menu.mainTransP2.localPosition);
		Assert.True(menu.buttonP2[0].EditMode);
		Assert.True(touch.go2.gameObject.activeSelf);
		touch.transformSavers[0].transform.localPosition = Vector3.right * 30f;
		menu.SendMessage("Done");
		Engine.Run(2f);
		Assert.Equal(30f, PlayerPrefs.GetFloat("Go2transX"));
		Assert.Equal(Vector3.down * 500f, menu.mainTransP2.localPosition);
		Assert.False(menu.buttonP2[0].EditMode);
		NoErrors();
	}

	// The persistent music manager starts the first track, at half the music volume, when the first scene loads,
	// and the banner shows it; a track left out of the playlist from its tab is skipped by the player's skip; the
	// options slider sets and saves the music volume. The next track to play is what is saved for the next launch.
	[Fact]
	public void MusicPlaysSkipsLeftOutTracksAndSetsTheVolume() {
		GameObject manager = Inactive("MusicMgr");
		manager.tag = "MusicManager";
		MusicMgr music = manager.AddComponent<MusicMgr>();
		music.tracks = new MusicTrack[4];
		for (int i = 0; i < 4; i++) {
			music.tracks[i] = Child(manager, "Song" + i, Vector3.zero).gameObject.AddComponent<MusicTrack>();
			music.tracks[i].trackName = "Title" + i;
			GameObject song = Engine.Prefab("Song" + i);
			Sound(song, 30f);
			Resources.Register("Song" + i, song);
		}
		manager.SetActive(true);
		GameObject bannerGO = Inactive("MusicBanner");
		bannerGO.tag = "MusicBanner";
		MusicBanner banner = Fill(bannerGO.AddComponent<MusicBanner>(), true);
		bannerGO.SetActive(true);
		GameObject tabPrefab = Prefab<MusicTrackTab>("MusicTrackTab");
		Engine.Scenes["FirstScene"] = () => {
			GameObject go = Inactive("MusicPlayer");
			go.tag = "MusicPlayer";
			MusicPlayer built = Fill(go.AddComponent<MusicPlayer>(), true);
			built.ProgressBar.AddComponent<UISlider>();
			built.PlaylistHandle.AddComponent<UITable>();
			built.MusicTabTrack = tabPrefab;
			go.SetActive(true);
		};
		Application.LoadLevel("FirstScene");
		Engine.Run(1f);

		Assert.Equal(music.tracks[0], music.currentTrack);
		Assert.True(music.currentTrackAudio.isPlaying);
		Assert.Equal(0.5f, music.currentTrackAudio.volume);
		Assert.Equal(1, PlayerPrefs.GetInt("trackCount"));
		Engine.Run(6.5f);
		Assert.Equal(MusicBanner.state.Open, banner._state);
		Assert.Equal("Title0", banner.Title_Lable.text);

		MusicPlayer player = MusicPlayer.instance;
		player.PlaylistHandle.transform.GetChild(2).SendMessage("toggle");
		Assert.Equal(1, PlayerPrefs.GetInt("Song2Track"));
		Assert.Equal(3, player.PlayistCount);
		player.SendMessage("SkipTrack");
		Engine.Run(0.2f);
		Assert.Equal(music.tracks[1], music.currentTrack);
		Assert.Equal("Title1", player.TrackTitleLabel.text);
		player.SendMessage("SkipTrack");
		Engine.Run(0.2f);
		Assert.Equal(music.tracks[3], music.currentTrack);

		GameObject sliderGO = Inactive("MusicSlider");
		UISlider slider = sliderGO.AddComponent<UISlider>();
		sliderGO.AddComponent<OptionsMusicSlider>();
		sliderGO.SetActive(true);
		Engine.Run(0.2f);
		slider.sliderValue = 0.4f;
		Engine.Frame();
		Assert.Equal(0.4f, PlayerPrefs.GetFloat("MusicVol"));
		Assert.Equal(0.2f, music.currentTrackAudio.volume, 3);
		NoErrors();
	}
}
