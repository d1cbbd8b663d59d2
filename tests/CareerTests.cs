using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// Career progression on each garage load, the career pop-up's rewards and steps, the tutorial match and
// its explainer slides, the profile card and lifetime stats.
public class CareerTests : GameTest {
	// A one-page pop-up whose button reads its own name (a missing text key reads "Missing: <key>").
	static MessageSet Set(string name, params MessageEntry[] entries) {
		MessageSet set = new GameObject(name).AddComponent<MessageSet>();
		set.Messages = new MessageGroup[] { new MessageGroup { Messages = entries, ButtonString = name } };
		return set;
	}

	// The garage's career pop-up: its page cells are prefabs, its button sends Next.
	static MultiMessage Popup() {
		GameObject go = Inactive("MultiMessage");
		MultiMessage message = go.AddComponent<MultiMessage>();
		message.MessagePanel = Add<UIPanel>(message, "Panel");
		message.MessagePanelTable = Add<UITable>(message, "Table");
		message.MessagePanelHook = message.MessagePanelTable.transform;
		message.managerTexture = Add<UITexture>(message, "Manager");
		message.ButtonTitleField = Add<UILabel>(message, "ButtonTitle");
		message._cover = Add<UISprite>(message, "Cover");
		message.MessageType_Message = Engine.Prefab("Text");
		message.MessageType_Message.transform.parent = go.transform;
		Add<UILabel>(message.MessageType_Message.transform, "Label", true);
		GameObject coins = Engine.Prefab("Coins");
		coins.transform.parent = go.transform;
		CashMessage cash = Fill(coins.AddComponent<CashMessage>(), true);
		Child(cash.sprite, "PFX", true).AddComponent<ParticleSystem>();
		message.MessageType_Coins = coins;
		message.menuButton = Button(Child(message, "Button"), go, "Next");
		go.SetActive(true);
		return message;
	}

	// The pop-up set that the garage shows now, if any.
	static string Shown() {
		MultiMessage message = TournamentGarageMgr.instance._MultiMessage;
		return message._state == MultiMessage.state.Closed ? null : message.ButtonTitleField.text.Replace("Missing: ", "");
	}

	static void Close() {
		TournamentGarageMgr.instance._MultiMessage.menuButton.gameObject.SendMessage("OnClick");
		Engine.Run(1f);
	}

	// The garage scene (Menu_TournamentView) as the career reaches it: the garage manager with its HUD, pop-up, menu
	// buttons and head-to-head panel, the challenges (one group of four, C1-C4), the player's rally car with one
	// upgrade, the first tournament, and the career manager with its pop-ups.
	static void Garage() {
		Resources.Register("Car_Rally_SR2", Engine.Prefab("Car_Rally_SR2"));
		GameObject cards = new GameObject("Cards");
		cards.tag = "ChallengeCardMgr";
		cards.AddComponent<ChallengeCardMgr>();

		UpgradeCarNode rally = new GameObject("Rally").AddComponent<UpgradeCarNode>();
		rally.CodeName = rally.Name = "Rally";
		rally.cost = 9000;
		Transform engine = Child(rally, "Engine").transform;
		UpgradeNode brakes = Child(engine, "Brakes").AddComponent<UpgradeNode>();
		brakes.Title = "Brakes";
		brakes.Setup();
		GameObject go = Inactive("TournamentGarageMgr");
		TournamentGarageMgr tgm = go.AddComponent<TournamentGarageMgr>();
		tgm.BackTrans = Child(tgm, "Back").transform;
		tgm.SelectTrans = Child(tgm, "Select").transform;
		tgm.MainPanel = Child(tgm, "MainPanel").transform;
		tgm.Menu_CareerMain = Add<DisableList>(tgm, "CareerMain");
		tgm.MainBar = Child(tgm, "MainBar").transform;
		tgm.CarHook = Child(tgm, "CarHook").transform;
		tgm.GUIDisable = Child(tgm, "GUIDisable");
		tgm.GUIDisable.AddComponent<BoxCollider>().enabled = false;
		tgm._CashButton = Fill(Add<CashButton>(tgm, "CashButton"), false, typeof(UIColorAnimator));
		tgm._MultiMessage = Popup();
		foreach (FieldInfo f in typeof(MenuButtons).GetFields()) {
			f.SetValue(tgm._MenuButtons, Button(Child(tgm, f.Name)));
		}
		GameObject camera = Inactive("GarageCamera");
		tgm._GarageCameraController = Fill(camera.AddComponent<GarageCameraController>());
		Shots(tgm._GarageCameraController.AnimationSet);
		tgm._ManufacturerLists = Add<ManufacturerLists>(tgm, "Lists");
		tgm._ManufacturerLists.Manufacturers = new Manufacturer[] { new Manufacturer { Cars = new UpgradeCarNode[] { rally } } };
		tgm._CarBuyMenu = Add<CarBuyMenu>(tgm, "CarBuyMenu");
		tgm._CarBuyMenu._GarageCameraController = tgm._GarageCameraController;
		tgm._CarBuyMenu._GarageCarInfo = Inactive("CarInfo").AddComponent<GarageCarInfo>();
		tgm._CarBuyMenu.car = Add<UpgradeCarNode>(tgm._CarBuyMenu, "car");
		Fill(tgm._CarBuyMenu);
		tgm._CarSpecBar = Fill(Add<CarSpecBar>(tgm, "CarSpecBar"));
		tgm.StandingsCover = Add<UIColorAnimator>(tgm, "Cover");
		tgm.StandingsCover.gameObject.AddComponent<UISprite>();
		Add<UISprite>(tgm, "StoreButtonArrow").enabled = false;
		tgm._TextureMaker = Inactive("TextureMaker").AddComponent<TextureMakerNew>();
		tgm._TrophyScreen = Inactive("TrophyScreen").AddComponent<TrophyScreen>();
		tgm._FIAApproved = Inactive("FIAApproved").AddComponent<FIAApproved>();
		tgm.H2HTrans = Child(tgm, "H2HPanel").transform;
		tgm._H2HSetups.player1CarLable = tgm._H2HSetups.player2CarLable = Add<UILabel>(tgm, "H2HCarLabel");
		go.SetActive(true);
		camera.SetActive(true);

		GameObject upgrades = Inactive("UpgradeMgr");
		upgrades.AddComponent<UpgradeMgr>().Cars = new UpgradeCarNode[] { rally };
		upgrades.SetActive(true);

		GameObject cup = Engine.Prefab("Cup");
		cup.AddComponent<Tournament>().SAVECODE = "CUP";
		GameObject tournaments = Inactive("TournamentMgr");
		tournaments.AddComponent<TournamentMgr>().TournamentSets = new TournamentSet[] { new TournamentSet { Tournaments = new GameObject[] { cup } } };
		tournaments.SetActive(true);

		ChallengeCard card = Engine.Prefab("Card").AddComponent<ChallengeCard>();
		card.MainTab = Child(card, "MainTab", true).transform;
		card.stageTabs = Child(card, "StageTabs", true).transform;
		card.challengeTab = Child(card, "ChallengeTab", true).transform;
		card.stage_panel = Add<UIPanel>(card, "StagePanel", true);
		card.challenge_panel = Add<UIPanel>(card, "ChallengePanel", true);
		card.TitleLabel = card.percentLabel = card.GoldLabel = card.SilverLabel = card.BronzeLabel = Add<UILabel>(card, "Label", true);
		card.texture = Add<UITexture>(card, "Texture", true);
		card.ring = Add<UIFilledSprite>(card, "Ring", true);
		GameObject challengesGO = Inactive("ChallengeMgr");
		ChallengeMgr challenges = challengesGO.AddComponent<ChallengeMgr>();
		challenges._CardPrefab = card.gameObject;
		ChallengeMini[] minis = new ChallengeMini[4];
		for (int i = 0; i < 4; i++) {
			minis[i] = new ChallengeMini { code = "C" + (i + 1), Set = true };
		}
		challenges.FinalChallengeGroups = new FinalChallengeGroup[] { new FinalChallengeGroup { requiredCars = new int[] { 0 },
			StageGroups = new FinalStageGroup[] { new FinalStageGroup { ChallengeMinis = minis } } } };
		challengesGO.SetActive(true);

		GameObject careerGO = Inactive("CareerMgr");
		CareerMgr career = careerGO.AddComponent<CareerMgr>();
		foreach (FieldInfo f in typeof(CareerMgr).GetFields()) {
			if (f.FieldType == typeof(MessageSet)) {
				f.SetValue(career, Set(f.Name));
			}
		}
		career.DailyReturn = new MessageSet[] { Set("Daily0"), null, Set("Daily2") };
		career._GarageCameraController = tgm._GarageCameraController;
		career.IntroCameraSet = Shots(new GameObject("IntroCameraAnim").transform);
		career.SpecialEvents = new GameObject[] { Event("FirstRace", Challenge.ChallengeStyle.Waypoint), Event("SecondRace", Challenge.ChallengeStyle.GoalScorer) };
		careerGO.SetActive(true);
	}

	// A camera fly-through of one shot, from its start pose to its end pose.
	static Transform Shots(Transform set) {
		Transform shot = Child(set, "Shot").transform;
		Child(shot, "Start");
		Child(shot, "End").transform.position = Vector3.forward;
		return set;
	}

	static GameObject Event(string name, Challenge.ChallengeStyle style) {
		GameObject go = Engine.Prefab(name);
		go.AddComponent<Challenge>()._ChallengeStyle = style;
		return go;
	}

	// Opens the garage at a career stage; played = back from a challenge (ChallengeMgr's return to the played card
	// is the challenge menu's part, so only its flag is set here).
	static CareerMgr Load(int stage, bool played = false) {
		PlayerPrefs.SetInt("careerStage", stage);
		Application.LoadLevel("Menu_TournamentView");
		Engine.Frame();
		ChallengeMgr.instance.didPlayedChallenge = played;
		Engine.Run(2f);
		return CareerMgr.instance;
	}

	static void Medals(string code, params string[] medals) {
		foreach (string medal in medals) {
			PlayerPrefs.SetInt(code + "passed" + medal, 1);
		}
	}

	// At stage 1 (back from the first race) the garage load shows the coins and pays 12000 with the tutorial
	// complete pop-up; its step (2) moves the career to stage 3 and opens the shop on the first car of the list.
	// Not in head-to-head.
	[Fact]
	public void StageOneGarageLoadPaysAndItsPopUpMovesTheCareerOn() {
		Engine.Scenes["Menu_TournamentView"] = Garage;
		CareerMgr career = Load(1);
		MultiMessage message = TournamentGarageMgr.instance._MultiMessage;
		Assert.Equal(12000, CashMgr.getTotalCash());
		Assert.Equal(1, PlayerPrefs.GetInt("showCoins"));
		Assert.Equal("TutorialCompleteMessage", Shown());
		Assert.True(TournamentGarageMgr.instance.GUIDisable.collider.enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("careerStage"));

		Close();
		Assert.Null(Shown());
		Assert.Equal(3, PlayerPrefs.GetInt("careerStage"));
		Assert.Equal(TournamentGarageMgr.MenuState.BuyFirstCarsOpen, TournamentGarageMgr.instance._MenuState);
		Engine.Run(3f);
		CarBuyMenu shop = TournamentGarageMgr.instance._CarBuyMenu;
		Assert.Equal(CarBuyMenu.state.Open, shop._state);
		Assert.Equal("Rally", shop.carNameLabel.text);
		Assert.Equal("9000", shop.lableCost.text);
		// Buying it moves the career to stage 4; the pop-up's step (6) closes the shop, and the next load runs stage 4.
		shop.gameObject.SendMessage("Buy");
		Engine.Run(1f);
		Assert.Equal("BOUGHT_FIRST_CAR", Shown());
		Assert.Equal(4, PlayerPrefs.GetInt("careerStage"));
		Close();
		Assert.Equal(TournamentGarageMgr.MenuState.Main, TournamentGarageMgr.instance._MenuState);
		Engine.Run(1f);
		Assert.Equal(CarBuyMenu.state.Closed, shop._state);
		Application.LoadLevel("Menu_TournamentView");
		Engine.Run(2f);
		Assert.Equal("GOTO_ACHADEMY_FIRST", Shown());

		// A head-to-head session skips the career: no pay, and the head-to-head welcome instead of its pop-ups.
		PlayerPrefs.SetInt("H2HMode", 1);
		Load(1);
		Assert.Equal(3000, CashMgr.getTotalCash());
		Assert.Equal("H2H_WC_WELCOME", Shown());
		Assert.Empty(Engine.Errors);
	}

	// Each stage's garage load: 0 intro camera and the first race set up behind the intro pop-up (its step loads
	// the race); 3 the shop reminder; 4 and 5 send the player to the academy until a challenge is played, then pay
	// for it and move on; 6 pays 3000 for four medalled challenges, with the all-gold pop-up only when all are gold.
	[Fact]
	public void EarlyStagesSetUpTheFirstRaceThenRewardTheAcademy() {
		List<string> loads = BootTests.Record("Empty", "MatchScene_Stadium_Dock_Night");
		Program.BuildLoadingScreen();
		Engine.Scenes["Menu_TournamentView"] = Garage;
		CareerMgr career = Load(0);
		MultiMessage message = TournamentGarageMgr.instance._MultiMessage;
		GarageCameraController camera = career._GarageCameraController;
		Assert.Same(career.IntroCameraSet, camera.AnimationSet);
		Assert.True(camera.disableSpinCam);
		Assert.False(camera.ShouldLoop);
		Assert.Equal(1, MatchSettings.MatchType);
		Assert.Same(career.SpecialEvents[0], MatchSettings._ChallengeSetup);
		Assert.Equal(-1, CarSetupSettings.car2_Type);
		Assert.Null(Shown());
		Engine.Run(8f);
		Assert.Equal("IntroMessage", Shown());
		Close();
		Engine.Run(5f);
		Assert.Equal(new[] { "Empty", "MatchScene_Stadium_Dock_Night" }, loads);

		Load(3);
		Assert.Equal("NEED_2BUY_CAR_RETURN", Shown());
		Load(4);
		MenuButtons menus = TournamentGarageMgr.instance._MenuButtons;
		Assert.Equal("GOTO_ACHADEMY_FIRST", Shown());
		Assert.True(menus.ChallengesMenu.Hightlighted);
		Assert.True(menus.CarMenu.Disabled && menus.TournamentsMenu.Disabled);
		Assert.Equal(4, PlayerPrefs.GetInt("careerStage"));

		Load(4, true);
		Assert.Equal("FIRST_CHALLENGE_LOST", Shown());
		Assert.Equal(300, CashMgr.getTotalCash());
		Assert.Equal(5, PlayerPrefs.GetInt("careerStage"));

		Medals("C1", "Bronze");
		Medals("C2", "Bronze");
		Load(5, true);
		Assert.Equal("SECOND_CHALLENGE_WON", Shown());
		Assert.Equal(5, CashMgr.getTotalBalls());
		Assert.Equal(1, PlayerPrefs.GetInt("showBalls"));
		Assert.Equal(6, PlayerPrefs.GetInt("careerStage"));
		// Its step (21) points at the store once the pop-up is gone, and shows the follow-up when the store closes.
		Store.instance = Inactive("Store").AddComponent<Store>();
		Close();
		UISprite arrow = GameObject.Find("StoreButtonArrow").GetComponent<UISprite>();
		Assert.True(arrow.enabled);
		Assert.True(TournamentGarageMgr.instance.GUIDisable.collider.enabled);
		Store.instance.StoreOpen = true;
		Engine.Frame();
		Assert.False(arrow.enabled);
		Assert.False(TournamentGarageMgr.instance.GUIDisable.collider.enabled);
		Store.instance.StoreOpen = false;
		Engine.Run(1f);
		Assert.Equal("SECOND_CHALLENGE_WON_2", Shown());
		Store.instance = null;

		Medals("C3", "Bronze");
		Medals("C4", "Bronze", "Silver");
		Load(6, true);
		Assert.Equal("FIRST_MEDALS", Shown());
		Assert.True(TournamentGarageMgr.instance._MenuButtons.UpgradeCar.Hightlighted);
		Assert.Equal(7, PlayerPrefs.GetInt("careerStage"));
		for (int i = 1; i <= 4; i++) {
			Medals("C" + i, "Silver", "Gold");
		}
		Load(6, true);
		Assert.Equal("FIRST_4GOLD_MEDALS", Shown());
		Assert.Equal(6300, CashMgr.getTotalCash());
		Assert.Empty(Engine.Errors);
		MatchSettings.ResetSetting();
		CarSetupSettings.car2_Type = 0;
	}

	// 7 waits for the first upgrade and its approval (a car already upgraded moves on at once); 8 lights the
	// tournaments; 9 waits for the first tournament's win, then its trophy; 10 repeats the win pop-up, whose step
	// sets up and loads the second race; 11 shows the daily deals in turn on a new day's first launch (the missed one
	// after a longer gap, neither on the same day) and records the launch.
	[Fact]
	public void LaterStagesAwaitTheUpgradeTheTournamentWinAndTheDailyDeals() {
		List<string> loads = BootTests.Record("Empty", "Dock_Dusk");
		Program.BuildLoadingScreen();
		Engine.Scenes["Menu_TournamentView"] = Garage;
		Load(7);
		MenuButtons menus = TournamentGarageMgr.instance._MenuButtons;
		Assert.True(menus.UpgradeCar.Hightlighted && menus.TournamentsMenu.Disabled);
		UpgradeNode brakes = UpgradeMgr.instance.Cars[0].GetComponentInChildren<UpgradeNode>();
		brakes.purchased = true;
		brakes.SAVE();
		Engine.Run(1f);
		Assert.Null(Shown());
		TournamentGarageMgr.instance._FIAApproved.done = true;
		Engine.Run(1f);
		Assert.Equal("CAR_NOW_APPROVED", Shown());
		Assert.True(menus.TournamentsMenu.Hightlighted && menus.UpgradeCar.Disabled);
		Assert.Equal(8, PlayerPrefs.GetInt("careerStage"));
		Load(7);
		Assert.Equal(8, PlayerPrefs.GetInt("careerStage"));
		Assert.Null(Shown());

		Load(8);
		Assert.True(TournamentGarageMgr.instance._MenuButtons.TournamentsMenu.Hightlighted);
		Assert.True(TournamentGarageMgr.instance._MenuButtons.CarMenu.Disabled);
		Load(9);
		Assert.Equal(9, PlayerPrefs.GetInt("careerStage"));
		PlayerPrefs.SetInt("CUPwinCount", 1);
		Load(9);
		Assert.Equal(10, PlayerPrefs.GetInt("careerStage"));
		TournamentGarageMgr.instance._TrophyScreen.trophyCollected = true;
		Engine.Run(2.5f);
		Assert.Equal("FIRST_TOURNAMENT_WON", Shown());

		CareerMgr career = Load(10);
		Assert.Equal("FIRST_TOURNAMENT_WON", Shown());
		Close();
		Assert.Equal(2, MatchSettings.MatchType);
		Assert.Same(career.SpecialEvents[1], MatchSettings._ChallengeSetup);
		Engine.Run(5f);
		Assert.Equal(new[] { "Empty", "Dock_Dusk" }, loads);

		string yesterday = DateTime.Now.AddDays(-1).ToShortDateString();
		PlayerPrefs.SetInt("DAILYDEAL", 1);
		PlayerPrefs.SetString("LastLaunch", yesterday);
		Load(11);
		Assert.Null(Shown());
		Assert.Equal(2, PlayerPrefs.GetInt("DAILYDEAL"));
		Assert.Equal(DateTime.Now.ToShortDateString(), PlayerPrefs.GetString("LastLaunch"));
		PlayerPrefs.SetString("LastLaunch", yesterday);
		Load(11);
		Assert.Equal("Daily2", Shown());
		Assert.Equal(0, PlayerPrefs.GetInt("DAILYDEAL"));
		Load(11, true);
		Assert.Null(Shown());
		Assert.Equal(0, PlayerPrefs.GetInt("DAILYDEAL"));
		PlayerPrefs.SetString("LastLaunch", DateTime.Now.AddDays(-3).ToShortDateString());
		Load(11);
		Assert.Equal("DAILY_DEAL_MISS", Shown());
		Assert.Equal(0, PlayerPrefs.GetInt("DAILYDEAL"));
		Assert.False(CareerMgr.processDailyBonus || CareerMgr.processDailyBonusMiss);
		Assert.Empty(Engine.Errors);
		MatchSettings.ResetSetting();
		CarSetupSettings.car2_Type = 0;
	}

	// A pop-up page's coin entry shows its amount; Next banks it (the cell counts down, the HUD counts up to
	// the wallet) and brings the next page in after the fade; a second tap while it fades does not skip the page.
	// The last page closes the pop-up and gives the garage touch back.
	[Fact]
	public void RewardPageBanksIntoTheHudBeforeTheNextPage() {
		PlayerPrefs.SetInt("careerStage", 8);
		PlayerPrefs.SetInt("showCoins", 1);
		Garage();
		Engine.Run(2f);
		CashMgr.addCash(3000, false);
		MultiMessage message = TournamentGarageMgr.instance._MultiMessage;
		MessageSet set = Set("Reward", new MessageEntry { _messageType = MessageEntry.messageType.Coin, amount = 3000 });
		set.Messages = new MessageGroup[] { set.Messages[0], new MessageGroup { Messages = new MessageEntry[] { new MessageEntry { messageKey = "Page2" } }, ButtonString = "OK" } };
		message.Show(set, 0);
		Engine.Run(1.5f);
		CashMessage coins = message._CashMessageCoins;
		Assert.Equal(" x3000", coins.label.text);
		Assert.Equal("0", TournamentGarageMgr.instance._CashButton.cashLable.text);
		message.menuButton.gameObject.SendMessage("OnClick");
		Engine.Frame();
		message.menuButton.gameObject.SendMessage("OnClick");
		Engine.Run(0.3f);
		Assert.InRange(int.Parse(coins.label.text.Substring(1)), 1, 2999);
		Engine.Run(1.5f);
		Assert.Equal("OK", Shown());
		Assert.Equal("Missing: Page2", message.MessagePanelHook.GetChild(0).GetChild(0).GetComponent<UILabel>().text);
		Engine.Run(3f);
		Assert.Equal("3000", TournamentGarageMgr.instance._CashButton.cashLable.text);
		Close();
		Engine.Run(1f);
		Assert.Null(Shown());
		Assert.False(TournamentGarageMgr.instance.GUIDisable.collider.enabled);
		Assert.Empty(Engine.Errors);
	}

	// The tutorial setup as its challenge prefab holds it (the match manager instantiates it): the tutorial manager
	// (career stage 11 when done) and its stages in order, each with its check on a child: hold the throttle, then
	// the brake. Each stage puts the car on its spawn, runs the start lights and frees the car.
	static GameObject TutorialSetup() {
		GameObject setup = Engine.Prefab("Tutorial");
		setup.AddComponent<Challenge>()._ChallengeStyle = Challenge.ChallengeStyle.Tutorial;
		TutorialMgr tutorial = setup.AddComponent<TutorialMgr>();
		tutorial.careerStage = 11;
		tutorial.stages = new TutorialSet[] { Stage(tutorial, "REVS", 10f), Stage(tutorial, "BRAKES", 20f) };
		tutorial.stages[0].gameObject.AddComponent<CheckForRevs>().tutSet = tutorial.stages[0];
		tutorial.stages[1].gameObject.AddComponent<CheckForBrakes>().tutSet = tutorial.stages[1];
		return setup;
	}

	static TutorialSet Stage(TutorialMgr tutorial, string objective, float x) {
		TutorialSet stage = Add<TutorialSet>(tutorial, objective, true);
		stage.ObjectiveText = objective;
		stage.useStartLights = stage.enableCar = true;
		stage.carSpawn = Child(stage, "Spawn", true).transform;
		stage.carSpawn.position = new Vector3(x, 0f, 0f);
		stage.PassMessages = new Message[] { new Message { title = "WELL DONE", StartMessage = "TUTORIAL_DONE" } };
		return stage;
	}

	// The stadium scene with the player's car (the spawner's part): input, the match GUI's objective board, start
	// lights, message box and pause button, the match manager with its intro camera.
	static CarInput Stadium() {
		GameObject input = Inactive("InputMgr");
		input.tag = "InputMgr";
		input.AddComponent<InputMgr>().enabled = false;
		input.SetActive(true);
		new GameObject("Anchor_Bottem").tag = "Anchor_Bottem";
		new GameObject("StartUpCam");
		GameObject guiGO = Inactive("GameGUI");
		guiGO.tag = "GameGUI";
		MatchGUIMgr gui = guiGO.AddComponent<MatchGUIMgr>();
		gui.enabled = false;
		gui.ScreenCover = Add<UISprite>(gui, "ScreenCover");
		ObjectiveBoard board = gui._ObjectiveBoard = Fill(Add<ObjectiveBoard>(gui, "ObjectiveBoard"));
		board.MessageText.AddComponent<UILabel>();
		board.ExtraText.AddComponent<UILabel>();
		board.PassSprite.AddComponent<UISprite>();
		board.FailSprite.AddComponent<UISprite>();
		gui._GOText = Fill(Add<GOText>(gui, "GOText"));
		gui._MessageBox = Fill(Add<MessageBox>(gui, "MessageBox"));
		gui._PauseButton = Fill(Add<PauseButton>(gui, "PauseButton"));
		guiGO.SetActive(true);
		MatchGUIMgr.instance = gui;

		GameObject carGO = Inactive("Car");
		carGO.AddComponent<Rigidbody>().useGravity = false;
		carGO.AddComponent<BoxCollider>();
		carGO.layer = 10;
		CarInput car = carGO.AddComponent<CarInput>();
		car.enabled = false;
		carGO.SetActive(true);
		GameObject m = Inactive("MatchMgr");
		m.tag = "MatchMgr";
		Fill(m.AddComponent<IntroCameraController>());
		MatchMgr match = m.AddComponent<MatchMgr>();
		match.car1Transform = carGO.transform;
		match.car1Input = car;
		match.team1Spawn = Child(match, "Spawn").transform;
		match.cameraTransform = Child(match, "Camera").transform;
		match.mainCamera = match.cameraTransform.gameObject.AddComponent<Camera>();
		m.SetActive(true);
		return car;
	}

	// The tutorial race: stage 1's objective shows and the lights go green; holding the throttle passes it (the
	// car stops and is moved to stage 2's spawn with its objective); holding the brake passes the last stage; its
	// message closed, the career is saved at stage 11 with three boosts and the garage loads.
	[Fact]
	public void TutorialStagesPassedByThrottleAndBrakeSaveTheCareerAndLoadTheGarage() {
		List<string> loads = BootTests.Record("Empty", "Menu_TournamentView");
		Program.BuildLoadingScreen();
		MatchSettings.MatchType = 99;
		MatchSettings._ChallengeSetup = TutorialSetup();
		MatchSettings.requiresMatchBall = false;
		CarInput car = Stadium();
		ObjectiveBoard board = MatchGUIMgr.instance._ObjectiveBoard;
		Engine.Run(5f);
		Assert.Equal("Missing: REVS", board.MessageText.GetComponent<UILabel>().text);
		Assert.True(MatchGUIMgr.instance._GOText.greenLit);
		Assert.False(car.Disabled);
		Assert.Equal(10f, car.transform.position.x);

		car.CarThrottle = 1f;
		Engine.Run(1.5f);
		car.CarThrottle = 0f;
		Assert.True(car.Disabled);
		Engine.Run(3f);
		Assert.Equal("Missing: BRAKES", board.MessageText.GetComponent<UILabel>().text);
		Assert.Equal(20f, car.transform.position.x);
		Engine.Run(4f);
		Assert.False(car.Disabled);

		car.CarBreaking = 1f;
		Engine.Run(4f);
		MessageBox box = MatchGUIMgr.instance._MessageBox;
		Assert.Equal("WELL DONE", box.TitleText.text);
		Assert.Equal("Missing: TUTORIAL_DONE", box.MessageText.text);
		Assert.Equal(0, PlayerPrefs.GetInt("careerStage"));
		box.SendMessage("Yes");
		Engine.Run(5f);
		Assert.Equal(11, PlayerPrefs.GetInt("careerStage"));
		Assert.Equal(3, PlayerPrefs.GetInt("player1BoostCount"));
		Assert.Equal(new[] { "Empty", "Menu_TournamentView" }, loads);
		Assert.Empty(Engine.Errors);
		MatchSettings.ResetSetting();
	}

	// A stage failed (the car parked in its no-go zone) shows the fail mark and stops the car; a pass reported in
	// the same attempt is ignored; after the fade the stage's props and zone are put back, the car returns to the
	// spawn and the stage restarts with its objective and the lights, which free the car again.
	[Fact]
	public void FailedStageResetsItsPropsAndRestarts() {
		GameObject setup = Engine.Prefab("Tutorial");
		TutorialMgr tutorial = setup.AddComponent<TutorialMgr>();
		TutorialSet stage = Stage(tutorial, "PARK", 10f);
		tutorial.stages = new TutorialSet[] { stage };
		GameObject zone = Child(stage, "Zone", true);
		zone.transform.position = new Vector3(30f, 0f, 0f);
		zone.AddComponent<BoxCollider>().isTrigger = true;
		zone.AddComponent<Rigidbody>().isKinematic = true;
		zone.AddComponent<ResetState>();
		zone.AddComponent<TutorialTrigger_OnTrigger>().SendFail = true;
		GameObject cone = Child(stage, "Cone", true);
		cone.AddComponent<Rigidbody>().useGravity = false;
		cone.AddComponent<ResetState>();
		MatchSettings.MatchType = 99;
		MatchSettings._ChallengeSetup = setup;
		MatchSettings.requiresMatchBall = false;
		CarInput car = Stadium();
		Engine.Run(5f);
		stage = TutorialMgr.instance.stages[0];
		ObjectiveBoard board = MatchGUIMgr.instance._ObjectiveBoard;
		Transform coneNow = stage.transform.Find("Cone");
		coneNow.position = new Vector3(0f, 0f, 5f);
		car.transform.position = new Vector3(30f, 0f, 0f);
		Engine.Run(1.5f);
		Assert.True(stage.failed);
		Assert.True(car.Disabled);
		stage.Pass();
		Assert.False(stage.passed);
		Engine.Run(1.5f);
		Assert.Equal(Color.white, board.FailSprite.GetComponent<UISprite>().color);
		Assert.Equal(0f, board.panel.alpha);

		Engine.Run(2f);
		Assert.False(stage.failed);
		Assert.Equal(Vector3.zero, coneNow.position);
		Assert.Equal(10f, car.transform.position.x);
		Engine.Run(5f);
		Assert.Equal("Missing: PARK", board.MessageText.GetComponent<UILabel>().text);
		Assert.Equal(1f, board.panel.alpha);
		Assert.True(MatchGUIMgr.instance._GOText.greenLit);
		Assert.False(car.Disabled);
		Assert.True(MatchGUIMgr.instance._MessageBox.hidden);
		Assert.Empty(Engine.Errors);
		MatchSettings.ResetSetting();
	}

	// Tutorial slides: a challenge that shows its tutorial pictures: the match GUI opens the slides titled by the match
	// type; space (or a tap) steps through the pictures and, after the last, fades them out and marks them done.
	// A key before a slide is in is ignored.
	[Fact]
	public void ChallengeTutorialPicturesStepThroughToDone() {
		GameObject setup = Engine.Prefab("C1S1N1");
		Challenge challenge = setup.AddComponent<Challenge>();
		challenge.showTutorialPictures = true;
		foreach (string name in new[] { "GoalAttack1", "GoalAttack2" }) {
			challenge.PictureNamesList._list.Add(new stringName { text = name });
			Resources.Register("GUIExtras/Tutorials/" + name, new Texture2D(4, 4) { name = name });
		}
		MatchSettings.MatchType = 2;
		MatchSettings._ChallengeSetup = setup;
		MatchSettings.requiresMatchBall = false;
		GameObject input = Inactive("InputMgr");
		input.AddComponent<InputMgr>().enabled = false;
		input.SetActive(true);
		GameObject m = Inactive("MatchMgr");
		MatchMgr match = m.AddComponent<MatchMgr>();
		match.enabled = false;
		m.SetActive(true);
		MatchGUIMgr gui = new GameObject("GameGUI").AddComponent<MatchGUIMgr>();
		gui.enabled = false;
		gui.TutorialDisplayPrefab = Engine.Prefab("TutorialDisplay");
		TutorialDisplay display = gui.TutorialDisplayPrefab.AddComponent<TutorialDisplay>();
		display._Challenge = Add<Challenge>(display, "_Challenge", true);
		Fill(display, true);

		gui.CreateTutorialDisplay();
		TutorialDisplay slides = gui._TutorialDisplay;
		Engine.Run(1f);
		Tap("space");
		Assert.Equal("GOAL ATTACK", slides.titleLabel.text);
		Assert.Equal("STEP - 1", slides.stepLabel.text);
		Assert.Equal("GoalAttack1", slides.texture.mainTexture.name);
		Engine.Run(2f);
		Tap("space");
		Engine.Run(1.5f);
		Assert.Equal("STEP - 2", slides.stepLabel.text);
		Assert.Equal("GoalAttack2", slides.texture.mainTexture.name);
		Assert.False(slides.tutorialDone);
		Tap("space");
		Engine.Run(1f);
		Assert.True(slides.tutorialDone);
		Assert.Equal(Color.clear, slides.texture.color);
		Assert.Empty(Engine.Errors);
		MatchSettings.ResetSetting();
	}

	// Lifetime stats are kept by the game's own setters (match results, goals, wallet). In the garage the stats
	// button slides the profile card in: team name, trophies of the first set, academy and medal totals, cars owned,
	// overall percentages, and a bar for every stat with its saved value.
	[Fact]
	public void ProfileCardShowsProgressAndABarForEveryStat() {
		StatsTracker.Wins++;
		StatsTracker.Wins++;
		StatsTracker.GoalsScored += 5;
		StatsTracker.GoalsAgainst += 2;
		CashMgr.addCash(500, false);
		CashMgr.addBall(8, false);
		CashMgr.spendBalls(3);
		Assert.Equal(2, PlayerPrefs.GetInt("STAT_Wins"));
		Assert.Equal(3, PlayerPrefs.GetInt("STAT_BALLSSPENT"));
		PlayerPrefs.SetInt("careerStage", 8);
		PlayerPrefs.SetInt("CUPwinCount", 1);
		PlayerPrefs.SetInt("RallyPurcased", 1);
		Medals("C1", "Bronze", "Silver", "Gold");
		Medals("C2", "Bronze");
		Garage();
		UpgradeMgr.instance.Cars = new[] { UpgradeMgr.instance.Cars[0], new GameObject("Buggy").AddComponent<UpgradeCarNode>() };
		TournamentMgr.instance.customPlayersTeamName = "Rockets";
		GameObject sounds = new GameObject("MenuSounds");
		sounds.AddComponent<MenuSounds>().SwapMenu = sounds.AddComponent<AudioSource>();
		GameObject go = Inactive("ProfileCard");
		ProfileCard card = go.AddComponent<ProfileCard>();
		card.StatsBar = Engine.Prefab("StatsBar");
		StatsBar bar = card.StatsBar.AddComponent<StatsBar>();
		bar.NameLabel = Add<UILabel>(bar, "Name", true);
		bar.StatLabel = Add<UILabel>(bar, "Value", true);
		card.FixturesInfo = Add<TournamentCardInfo>(card, "Fixtures");
		card.FixturesInfo.CardTrans = Child(card, "FixturesCard").transform;
		Fill(card, false, typeof(MenuButton), typeof(TournamentCardInfo), typeof(TournamentOverViewTable));
		go.SetActive(true);
		GameObject button = Inactive("StatsButton");
		Button(button, go, "Show");
		button.SetActive(true);
		Engine.Run(2.5f);

		button.SendMessage("OnClick");
		Engine.Run(1f);
		Assert.Equal(ProfileCard.state.Open, card._state);
		Assert.Equal(new Vector3(0f, -46f, 0f), card.transform.localPosition);
		Assert.Equal("Rockets", card.teamName.text);
		Assert.Equal("Trophies : 1/1", card.OverallTrophys.text);
		Assert.Equal("Academy : 2/4", card.OverallChallengesLabel.text);
		Assert.Equal(" : 1/4", card.GoldTotalLabel.text);
		Assert.Equal(" : 2/4", card.BronzeTotalLabel.text);
		Assert.Equal("Cars Owned : 1/2", card.OverallCarsOwned.text);
		Assert.Equal("33.3%", card.OverallPercentChallengesLabel.text);
		Assert.Equal(14, card.StatsBarHook.childCount);
		Assert.Equal("+3", Bar(card, "GoalDif"));
		Assert.Equal("Goal Difference", card.StatsBarHook.Find("GoalDif").GetComponent<StatsBar>().NameLabel.text);
		Assert.Equal("2", Bar(card, "MatchWins"));
		Assert.Equal("500", Bar(card, "CashEarnt"));
		Assert.Equal("3", Bar(card, "BallsSpent"));
		Assert.Empty(Engine.Errors);
	}

	static string Bar(ProfileCard card, string stat) {
		return card.StatsBarHook.Find(stat).GetComponent<StatsBar>().StatLabel.text;
	}

	// Each match end records the lifetime goal difference; the record keeps the last six, oldest first.
	[Fact]
	public void GoalDifferenceRecordKeepsTheLastSix() {
		for (int i = 1; i <= 7; i++) {
			StatsTracker.GoalDifRecord(i);
		}
		Assert.Equal(new[] { 2, 3, 4, 5, 6, 7 }, StatsTracker.GetGoalDifRecord());
		Assert.Equal(7, PlayerPrefs.GetInt("goalDifRecord[5]"));
	}
}
