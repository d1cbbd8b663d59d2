using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// News, remote settings, promo codes, head-to-head and the debug and test tools.
public class NewsTests : GameTest {
	// Runs frames until done holds, or 10 s of real time have passed.
	static void Until(Func<bool> done) {
		System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		while (!done() && clock.ElapsedMilliseconds < 10000) {
			Engine.Frame();
			System.Threading.Thread.Sleep(1);
		}
	}

	const string Settings = "<RemoteSettings>" +
		"<RemoteSettings><title>NewsCount</title><ios>3</ios></RemoteSettings>" +
		"<RemoteSettings><title>RMC</title><value>12</value></RemoteSettings>" +
		"<RemoteSettings><title>BD</title><value>75</value></RemoteSettings>" +
		"</RemoteSettings>";

	// The menu opens; the remote news count is newer than the saved one, so the news tab slides in and the
	// news XML becomes posts (an empty post is skipped) with their texts and images, a PNG's size and pixels. Its count
	// is saved, so the next launch with the same count fetches none.
	[Fact]
	public void NewerNewsCountShowsTheTabAndBuildsThePosts() {
		GameObject root = Inactive("MainMenuMgr");
		MainMenuMgr menu = MenuTests.Menu(root);
		LoadXML xml = Inactive("LoadXML").AddComponent<LoadXML>();
		xml._MainMenuMgr = menu;
		xml._tab = menu._tab;
		xml.NewContentTable = new GameObject("NewContent").transform;
		xml.NewsPostPrefab = Engine.Prefab("NewsPost");
		NewsPost post = xml.NewsPostPrefab.AddComponent<NewsPost>();
		post.PostTitle = Child(xml.NewsPostPrefab, "Title", true);
		post.PostTitle.AddComponent<UILabel>();
		post.PostContentHandle = Child(xml.NewsPostPrefab, "Content", true).transform;
		post.Background = Child(xml.NewsPostPrefab, "Background", true).transform;
		xml.bodyTextPrefab = Engine.Prefab("Body");
		xml.bodyTextPrefab.AddComponent<UILabel>();
		xml.imageLoaderPrefab = Engine.Prefab("Image");
		NewsImageLoader image = xml.imageLoaderPrefab.AddComponent<NewsImageLoader>();
		image.texture = Child(xml.imageLoaderPrefab, "Texture", true).AddComponent<UITexture>();
		image.TempBox = Child(xml.imageLoaderPrefab, "Box", true);
		image.TempBox.AddComponent<UISprite>();
		image.TempLoading = Child(xml.imageLoaderPrefab, "Loading", true);
		image.TempLoading.AddComponent<UILabel>();
		foreach (Transform part in xml.imageLoaderPrefab.transform) {
			part.gameObject.AddComponent<UIColorAnimator>();
		}
		menu.xmler = xml;
		Texture2D picture = new Texture2D(2, 3, TextureFormat.RGB24, false);
		picture.SetPixel(0, 0, Color.red);
		picture.SetPixel(1, 2, Color.blue);
		byte[] png = picture.EncodeToPNG();
		Dictionary<string, string> pages = new Dictionary<string, string> {
			{ "/AppSettings/soccerRally.xml", Settings },
			{ "/AppSettings/soccerRally2_News.xml", "<NewsPosts><post><title>Cup</title><bodyText>A new cup</bodyText>" +
				"<image><link>http://images.example/cup.png</link></image></post><post/>" +
				"<post><title>Cars</title><bodyText>Two cars</bodyText></post></NewsPosts>" },
			{ "/cup.png", System.Text.Encoding.Latin1.GetString(png) },
		};
		LoadXML again = Inactive("LoadXML").AddComponent<LoadXML>();
		using (Server server = new Server(pages)) {
			root.SetActive(true);
			xml.gameObject.SetActive(true);
			Input.SetKey("space", true);
			Engine.Frame();
			Input.SetKey("space", false);
			Until(() => {
				NewsImageLoader shown = (NewsImageLoader)UnityEngine.Object.FindObjectOfType(typeof(NewsImageLoader));
				return shown != null && shown.TempLoading.GetComponent<UILabel>().text == "Done";
			});
			// The next launch, with the same remote count, fetches no news.
			again._MainMenuMgr = menu;
			again.gameObject.SetActive(true);
			Until(() => server.asked.Count >= 4);
			System.Threading.Thread.Sleep(300);
			Engine.Run(1f);
			Assert.Single(server.asked, "/AppSettings/soccerRally2_News.xml");
		}
		Assert.Equal(3, PlayerPrefs.GetInt("saveNewsCount"));
		Assert.False(again.loaded);
		Engine.Run(2f);

		Assert.True(xml.loaded);
		Assert.Equal(Vector3.zero, menu._tab.transform.localPosition);
		Assert.Equal(NewsTab.state.Open, menu._tab._state);
		Assert.Equal(2, xml.NewContentTable.childCount);
		NewsPost cup = xml.NewContentTable.GetChild(0).GetComponent<NewsPost>();
		Assert.Equal("Cup", cup.PostTitle.GetComponent<UILabel>().text);
		Assert.Equal("A new cup", cup.PostContentHandle.Find("1").GetComponent<UILabel>().text);
		NewsImageLoader loaded = cup.PostContentHandle.Find("2").GetComponent<NewsImageLoader>();
		Assert.Same(loaded.newTexture, loaded.texture.mainTexture);
		Assert.Equal(new Vector3(2f, 3f, 1f), loaded.texture.transform.localScale);
		Assert.Equal(png, loaded.newTexture.EncodeToPNG());
		Assert.Equal(Color.clear, loaded.TempBox.GetComponent<UISprite>().color);
		Assert.Equal("Cars", xml.NewContentTable.GetChild(1).GetComponent<NewsPost>().PostTitle.GetComponent<UILabel>().text);
		Assert.NotNull(cup.GetComponent<BoxCollider>());
		Assert.Empty(Engine.Errors);
	}

	// The boot scene's persistent settings: a saved value stands where the download has none, downloaded ones
	// replace the defaults and are saved; the legal switch's XML sends the game to the "legal" scene.
	[Fact]
	public void RemoteSettingsAreSavedAndTheLegalSwitchLoadsItsScene() {
		PlayerPrefs.SetInt("BBPS", 1);
		PlayerPrefs.SetInt("BBP", 7);
		LoadingScreen screen = Program.BuildLoadingScreen();
		GameObject settings = new GameObject("RemoteSettings");
		Dictionary<string, string> pages = new Dictionary<string, string> {
			{ "/AppSettings/soccerRally.xml", Settings },
			{ "/legal.xml", "<RemoteSettings><RemoteSettings><title>text</title><value>Closed</value></RemoteSettings></RemoteSettings>" },
		};
		try {
			using (new Server(pages)) {
				settings.AddComponent<RemoteSettings>();
				new GameObject("Legal").AddComponent<Legal>();
				Engine.Frame();
				Assert.Equal(7, RemoteSettings.BoostBasePrice);
				Until(() => PlayerPrefs.GetInt("RMCS") == 1 && Application.loadedLevelName == "legal");
			}
			Assert.Equal(12, RemoteSettings.RematchCost);
			Assert.Equal(0.75f, RemoteSettings.BoostDiscount);
			Assert.Equal(7, RemoteSettings.BoostBasePrice);
			Assert.Equal(12, PlayerPrefs.GetInt("RMC"));
			Assert.Equal(0.75f, PlayerPrefs.GetFloat("BD"));
			Assert.Equal(180f, PlayerPrefs.GetFloat("CBRT"));
			Assert.Equal("Closed", Legal._text);
			Assert.True(screen == null);
			Assert.True(settings != null);
			Assert.Empty(Engine.Errors);
		} finally {
			RemoteSettings.BoostBasePrice = 5;
			RemoteSettings.BoostDiscount = 0.8f;
			RemoteSettings.RematchCost = 10;
		}
	}

	// The promo screen's objects: the code checker and the menu's entry field, title and box.
	static MainMenuMgr CodeMenu() {
		GameObject root = Inactive("MainMenuMgr");
		MainMenuMgr menu = MenuTests.Menu(root);
		menu.codeChecker = new GameObject("CodeChecker").AddComponent<CodeChecker>();
		menu.codeChecker._MainMenuMgr = menu;
		menu.CodeEnterTitle = new GameObject("CodeTitle").AddComponent<UILabel>();
		menu.CodeEnter = new GameObject("CodeEnter").AddComponent<UILabel>();
		menu.CodeEnterGo = new GameObject("CodeBox");
		menu.CodeEnterGo.SetActive(false);
		root.SetActive(true);
		return menu;
	}

	static string Submit(MainMenuMgr menu, string text) {
		menu.CodeEnter.text = text;
		menu.SendMessage("OnSubmit");
		return menu.CodeEnterTitle.text;
	}

	// With the lists fetched, the e-mail (the caret '|' the field may leave is dropped) and then the code
	// are accepted; the code's coins, balls, car and server key are given once.
	[Fact]
	public void PromoCodeIsCheckedAfterTheEmailAndGivenOnce() {
		Dictionary<string, string> pages = new Dictionary<string, string> {
			{ "/AppSettings/soccerRallyID.xml", "<Users><User><title>fan@example.com</title><admin>0</admin></User></Users>" },
			{ "/AppSettings/soccerRallyUnlock.xml", "<Unlocks><Unlock><id>KICKOFF</id><coins>500</coins><balls>5</balls>" +
				"<onlyOnce>1</onlyOnce><car_ID>Van</car_ID><keyValues><kv><key>careerStage</key><value>4</value></kv></keyValues></Unlock></Unlocks>" },
		};
		MainMenuMgr menu;
		using (new Server(pages)) {
			menu = CodeMenu();
			Until(() => menu.codeChecker.Users.Count > 0 && menu.codeChecker.Unlocks.Count > 0);
		}
		menu.SendMessage("showCodeEnter");
		Assert.Equal("ENTER EMAIL", menu.CodeEnterTitle.text);
		Assert.True(menu.CodeEnterGo.activeSelf);
		Assert.Equal("EMAIL INVALID", Submit(menu, "nobody@example.com"));
		Assert.Equal("EMAIL VALID - ENTER CODE", Submit(menu, "fan@example.com|"));
		Assert.Equal("CODE INVALID", Submit(menu, "FREEBIE"));
		Assert.Equal("CODE VALID :)", Submit(menu, "KICKOFF"));
		Assert.Equal(500m, Unibiller.GetCurrencyBalance("silver"));
		Assert.Equal(5m, Unibiller.GetCurrencyBalance("gold"));
		Assert.Equal(1, PlayerPrefs.GetInt("VanPurcased"));
		Assert.Equal(4, PlayerPrefs.GetInt("careerStage"));
		Assert.Equal(1, PlayerPrefs.GetInt("KICKOFF"));
		Assert.Equal("CODE ALREADY USED", Submit(menu, "KICKOFF"));
		Assert.Equal(500m, Unibiller.GetCurrencyBalance("silver"));
		Assert.Empty(Engine.Errors);
	}

	// With the server missing its files: saved settings and defaults stay, no news is fetched, the legal switch
	// stays off, and the code screen tells that its lists could not be fetched.
	[Fact]
	public void MissingRemoteFilesLeaveTheGameAsItWas() {
		MainMenuMgr menu;
		LoadXML xml = Inactive("LoadXML").AddComponent<LoadXML>();
		using (Server server = new Server(new Dictionary<string, string>())) {
			menu = CodeMenu();
			xml._MainMenuMgr = menu;
			xml.gameObject.SetActive(true);
			new GameObject("RemoteSettings").AddComponent<RemoteSettings>();
			new GameObject("Legal").AddComponent<Legal>();
			Until(() => server.asked.Count >= 5);
			System.Threading.Thread.Sleep(300);
			Engine.Run(6f);
		}
		menu.SendMessage("showCodeEnter");
		Assert.Equal("DATABASE CONNECTION FAIL", menu.CodeEnterTitle.text);
		Assert.False(xml.loaded);
		Assert.Equal(0, PlayerPrefs.GetInt("RMCS"));
		Assert.Equal(10, RemoteSettings.RematchCost);
		Assert.NotEqual("legal", Application.loadedLevelName);
		Assert.Empty(Engine.Errors);
	}

	// In the H2H paint menus each player's flag list disables the team that the other player chose, and the
	// car's special paints are listed; in the match scene the teams' flags come from Flags/<name> and the music
	// banner sits at the bottom.
	[Fact]
	public void H2HFlagMenusDisableTheOtherPlayersTeamAndTheMatchShowsTheFlags() {
		PlayerPrefs.SetInt("H2HMode", 1);
		PlayerPrefs.SetString("H2H_p1_Team", "Brazil");
		PlayerPrefs.SetString("H2H_p2_Team", "Italy");
		// The garage manager only as the menu state holder (its car spawn is not on this path).
		GameObject garage = Inactive("TournamentGarageMgr");
		TournamentGarageMgr tgm = garage.AddComponent<TournamentGarageMgr>();
		tgm.BackTrans = new GameObject("Back").transform;
		tgm.SelectTrans = new GameObject("Select").transform;
		tgm.enabled = false;
		garage.SetActive(true);
		GameObject paint = Inactive("PaintMgr");
		PaintMgr mgr = paint.AddComponent<PaintMgr>();
		mgr.Cars = new GameObject[] { new GameObject("Car", typeof(PaintCarSet)) };
		mgr.ColorMenuHook = new GameObject("Colors", typeof(UITable)).transform;
		mgr.interTeams = new GameObject("InterTeams").transform;
		foreach (string name in new[] { "Brazil", "Italy", "Japan" }) {
			GameObject team = new GameObject(name);
			team.AddComponent<TournamentTeams>().name_long = name;
			team.transform.parent = mgr.interTeams;
		}
		mgr.FlagButton = Engine.Prefab("FlagButton");
		PaintColorButton button = mgr.FlagButton.AddComponent<PaintColorButton>();
		button.label = Child(mgr.FlagButton, "Label", true).AddComponent<UILabel>();
		button.sprite2 = Child(mgr.FlagButton, "Flag", true).AddComponent<UISprite>();
		button.menuButton = mgr.FlagButton.AddComponent<MenuButton>();
		paint.SetActive(true);

		foreach (TournamentGarageMgr.MenuState state in new[] { TournamentGarageMgr.MenuState.H2HSelectPaint2Car, TournamentGarageMgr.MenuState.H2HSelectPaint1Car }) {
			tgm._MenuState = state;
			mgr.AddInterMenu(0);
			Engine.Frame();
			Assert.Equal(3, mgr.ColorMenuHook.childCount);
			string taken = state == TournamentGarageMgr.MenuState.H2HSelectPaint2Car ? "Brazil" : "Italy";
			foreach (Transform flag in mgr.ColorMenuHook) {
				Assert.Equal(flag.name == taken, flag.GetComponent<MenuButton>().Disabled);
				Assert.Equal(flag.name, flag.GetComponent<PaintColorButton>().sprite2.spriteName);
				Assert.Equal(flag.name, flag.GetComponent<PaintColorButton>().skinName);
			}
		}

		// The special paints of the car, listed in the same menu.
		PaintCarSet carPaint = mgr.Cars[0].GetComponent<PaintCarSet>();
		carPaint.Specials = new GameObject("Specials").transform;
		PaintSet special = new GameObject("Special1").AddComponent<PaintSet>();
		special.transform.parent = carPaint.Specials;
		special.graphicName = "Gold";
		special.DisplayName = "Golden";
		mgr.SpecialButton = mgr.FlagButton;
		mgr.AddSpecialMenu(0);
		Engine.Frame();
		PaintColorButton gold = mgr.ColorMenuHook.GetChild(0).GetComponent<PaintColorButton>();
		Assert.Equal(1, mgr.ColorMenuHook.childCount);
		Assert.Equal(new[] { "Golden", "Gold", "Special1" }, new[] { gold.label.text, gold.sprite2.spriteName, gold.skinName });

		Texture2D brazil = new Texture2D(4, 4);
		Texture2D italy = new Texture2D(4, 4);
		Resources.Register("Flags/Brazil", brazil);
		Resources.Register("Flags/Italy", italy);
		MatchSettings.team1NameLongFlag = "Brazil";
		MatchSettings.team2NameLongFlag = "Italy";
		GameObject flagsGO = Inactive("MatchFlags");
		MatchFlags flags = flagsGO.AddComponent<MatchFlags>();
		flags.flag1 = new Material((Shader)null);
		flags.flagBig1 = new Material((Shader)null);
		flags.flag2 = new Material((Shader)null);
		flags.flagBig2 = new Material((Shader)null);
		flagsGO.SetActive(true);
		GameObject bannerGO = Inactive("MusicBanner");
		MusicBanner banner = bannerGO.AddComponent<MusicBanner>();
		banner.cam = bannerGO.AddComponent<Camera>();
		banner.panel = bannerGO.AddComponent<UIPanel>();
		banner.Title_Lable = bannerGO.AddComponent<UILabel>();
		banner.Band_Lable = new GameObject("Band").AddComponent<UILabel>();
		banner.BannerTransform = new GameObject("Banner").transform;
		banner.TopTransform = new GameObject("Top").transform;
		banner.BottomTransform = new GameObject("Bottom").transform;
		banner.LeftTransform = new GameObject("Left").transform;
		banner.LeftTransformHook = new GameObject("LeftHook").transform;
		bannerGO.SetActive(true);
		new GameObject("SceneSettings").AddComponent<SceneSettings>();
		Engine.Frame();

		Assert.Same(brazil, flags.flag1.mainTexture);
		Assert.Same(brazil, flags.flagBig1.mainTexture);
		Assert.Same(italy, flags.flag2.mainTexture);
		Assert.Same(italy, flags.flagBig2.mainTexture);
		Assert.Same(banner.BottomTransform, banner.BannerTransform.parent);
		Assert.Empty(Engine.Errors);
	}

	static T Slider<T>(string pref, float saved) where T : MonoBehaviour {
		PlayerPrefs.SetFloat(pref, saved);
		GameObject go = Inactive(pref);
		go.AddComponent<UISlider>();
		T slider = go.AddComponent<T>();
		typeof(T).GetField("_value").SetValue(slider, go.AddComponent<UILabel>());
		go.SetActive(true);
		return slider;
	}

	// The debug sliders start from their saved values (a ball drag of 0 counts as unset) and a move saves
	// the value and sets the tuning static; the test-scene override takes the match type and cars from the
	// scene's challenge; the handling tester times a car to 100 km/h and back to a stop.
	[Fact]
	public void DebugSlidersOverridesAndHandlingTestsTuneTheMatch() {
		Slider<DebugPowerSlider>("DebugPowerSlider", 0.3f);
		Slider<DebugTurnInSlider>("DebugTurnInSlider", 0.2f);
		Slider<DebugFWDGripSlider>("DebugFWDGripSlider", 0.1f);
		DebugBallDragSlider drag = Slider<DebugBallDragSlider>("DebugBallDragSlider", 0f);
		DebugLessMassSlider mass = Slider<DebugLessMassSlider>("DebugLessMassSlider", 0f);
		Assert.Equal(0.3f, DebugOptions.ExtraPower);
		Assert.Equal(0.2f, DebugOptions.ExtraTurnIn);
		Assert.Equal(0.1f, DebugOptions.ExtraFWDGrip);
		Assert.Equal(0.4f, drag.GetComponent<UISlider>().sliderValue);
		Assert.Equal(0.4f, PlayerPrefs.GetFloat("DebugBallDragSlider"));
		mass.GetComponent<UISlider>().sliderValue = 0.5f;
		Assert.Equal(50f, DebugOptions.ExtraLessMass);
		Assert.Equal("50", mass._value.text);
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("DebugLessMassSlider"));

		Challenge challenge = new GameObject("C1S1N1").AddComponent<Challenge>();
		challenge._ChallengeStyle = Challenge.ChallengeStyle.Waypoint;
		GameObject overrides = Inactive("SettingsOverride");
		SettingsOverride settings = overrides.AddComponent<SettingsOverride>();
		settings.Car1 = new CarOverrider { Spec = CarOverrider.CarSpec.C_Spec };
		overrides.SetActive(true);
		Assert.Equal(1, MatchSettings.MatchType);
		Assert.Equal(-1, CarSetupSettings.car2_Type);
		Assert.True(CarSetupSettings.car1_OverrideSpec);
		Assert.Equal(3, CarSetupSettings.car1_Spec);

		GameObject car = new GameObject("Car");
		car.AddComponent<Rigidbody>().mass = 1000f;
		car.rigidbody.useGravity = false;
		car.AddComponent<Axles>();
		car.AddComponent<Drivetrain>();
		car.AddComponent<CarDynamics>();
		car.AddComponent<CarInput>().enabled = false;
		GameObject parked = new GameObject("Parked");
		parked.SetActive(false);
		GameObject testerGO = Inactive("SR2CarTester");
		SR2CarTester tester = testerGO.AddComponent<SR2CarTester>();
		tester.cars = new GameObject[] { null, parked, car };
		tester.CarTesters = new CarTester[] { new CarTester(), new CarTester() };
		tester.follow = testerGO.AddComponent<FollowInZone>();
		tester.follow.enabled = false;
		testerGO.SetActive(true);
		Engine.Frame();
		Assert.Equal(new[] { car.transform }, tester.follow.targetTranforms);
		testerGO.SendMessage("StartAccelerationBreakingTest");
		Engine.Run(12f, 0.02f);
		CarTester run = tester.CarTesters[0];
		Assert.InRange(run.accelerationTestDelta, 3f, 8f);
		Assert.InRange(run.breakTestDelta, 2.5f, 3f);
		Assert.InRange(Vector3.Distance(run.BreakStart, run.BreakEnd), 30f, 45f);
		Assert.Equal(1f, run.input.CarHandBreak);
		Assert.Null(tester.CarTesters[1].trans);
		Assert.Empty(Engine.Errors);
	}

	// A test scene's override left in a scene that the game reaches through its loading screen removes itself
	// and leaves the game's settings alone.
	[Fact]
	public void SettingsOverrideStandsAsideInTheRealGame() {
		MatchSettings.MatchType = 0;
		new GameObject("LoadingScreen").tag = "LoadingScreen";
		new GameObject("C1S1N1").AddComponent<Challenge>();
		GameObject overrides = new GameObject("SettingsOverride", typeof(SettingsOverride));
		Engine.Frame();
		Assert.True(overrides == null);
		Assert.Equal(0, MatchSettings.MatchType);
		Assert.Empty(Engine.Errors);
	}

	// The runtime debug tools in their test scenes: a grid of copies, nudges, a ray's hit on its layer, the triangle
	// angles printed, a tracker between the ball and a line end, particles at the locators, swapped materials, and the
	// alert button (clicked with the mouse) popping the Android alert; the memory checker and audio trigger only
	// log through DDebugger, which this build (no UNITY_EDITOR/UNITY_DEBUG) keeps silent, so they only run.
	[Fact]
	public void RuntimeDebugToolsDoTheirWork() {
		List<string> log = new List<string>();
		Debug.Listener = (type, line) => log.Add(line);
		GameObject stress = Inactive("StressTester");
		StressTester copies = stress.AddComponent<StressTester>();
		copies.testOBJ = Engine.Prefab("Cube");
		copies.count = 3;
		copies.spread = 2f;
		stress.SetActive(true);
		NudgeMe nudge = new GameObject("Nudged").AddComponent<NudgeMe>();
		GameObject wall = new GameObject("Wall", typeof(BoxCollider));
		wall.layer = 15;
		wall.transform.position = Vector3.forward * 5f;
		PerFrameRaycast ray = new GameObject("Ray").AddComponent<PerFrameRaycast>();
		GameObject triangle = Inactive("Triangle");
		TriangleMathTester angles = triangle.AddComponent<TriangleMathTester>();
		angles.A = new GameObject("A").transform;
		angles.A.position = Vector3.right;
		angles.B = new GameObject("B").transform;
		angles.B.position = Vector3.forward;
		angles.C = new GameObject("C").transform;
		angles.C.position = Vector3.up;
		triangle.SetActive(true);
		GameObject ball = new GameObject("Ball");
		ball.tag = "ball";
		ball.transform.position = new Vector3(4f, 0f, 2f);
		GameObject trackerGO = Inactive("Tracker");
		BallTracker tracker = trackerGO.AddComponent<BallTracker>();
		tracker.startTransform = new GameObject("Start").transform;
		tracker.EndTransform = new GameObject("End").transform;
		tracker.EndTransform.position = Vector3.back * 10f;
		tracker.LockX = true;
		trackerGO.SetActive(true);
		GameObject pfx = Inactive("PFXTest2");
		PFXTest2 emitter = pfx.AddComponent<PFXTest2>();
		emitter.emitter = pfx.AddComponent<ParticleEmitter>();
		emitter.go = new GameObject("Rig");
		GameObject arm = new GameObject("Arm");
		arm.transform.parent = emitter.go.transform;
		new GameObject("locator_1").transform.parent = emitter.go.transform;
		new GameObject("locator_2").transform.parent = arm.transform;
		pfx.SetActive(true);
		MaterialSwapper swapper = new GameObject("Swapper", typeof(MeshRenderer)).AddComponent<MaterialSwapper>();
		swapper.materialList = new[] { new Material((Shader)null), new Material((Shader)null) };
		swapper.materialList_slow = new[] { new Material((Shader)null), new Material((Shader)null) };
		new GameObject("MemChecker").AddComponent<MemChecker>();
		GameObject audioTrigger = new GameObject("AudioTrigger", typeof(AudioTrigger));
		audioTrigger.AddComponent<BoxCollider>().isTrigger = true;
		Application.platform = RuntimePlatform.Android;
		Screen.width = 800;
		Screen.height = 600;
		new GameObject("TestAlertBox").AddComponent<TestAlertBox>();
		Engine.Frame();

		List<Vector3> grid = new List<Vector3>();
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform))) {
			if (t.name == "Cube(Clone)") {
				grid.Add(t.position);
			}
		}
		Assert.Equal(9, grid.Count);
		Assert.Contains(new Vector3(-4f, 0f, 4f), grid);
		Assert.Equal(0.02f, nudge.transform.localPosition.z, 4);
		Assert.Same(wall.collider, ray.GetHitInfo().collider);
		Assert.Contains("angle180", log);
		tracker.enabled = true;
		Engine.Frame();
		Assert.Equal(new Vector3(2f, 0f, -4f), tracker.getTracker().position);
		Assert.Equal(2, emitter.emitter.particleCount);
		swapper.setMaterial(1);
		Assert.Same(swapper.materialList_slow[1], swapper.renderer.sharedMaterials[0]);
		swapper.slow = false;
		swapper.setMaterial(0);
		Assert.Same(swapper.materialList[0], swapper.renderer.sharedMaterials[0]);
		Assert.Equal(0, swapper.getMaterial());
		Rigidbody body = new GameObject("Passing", typeof(BoxCollider)).AddComponent<Rigidbody>();
		body.useGravity = false;
		body.transform.position = Vector3.left * 3f;
		body.velocity = Vector3.right * 10f;
		nudge.nudgeNow = true;
		Engine.Run(6.5f);
		Assert.Equal(0.06f, nudge.transform.localPosition.z, 4);
		Assert.DoesNotContain("Alert: Hello: World", log);
		Input.mousePosition = new Vector3(400f, 300f, 0f);
		Input.mouseButtons[0] = true;
		Engine.Frame();
		Input.mouseButtons[0] = false;
		Engine.Frame();
		Assert.Contains("Alert: Hello: World", log);
		Assert.Empty(Engine.Errors);
	}

	// Fills each empty GameObject field of a screen with a part of it (a frame, bar or label), as its prefab holds.
	static void Parts(Component screen) {
		foreach (System.Reflection.FieldInfo f in screen.GetType().GetFields()) {
			if (f.FieldType == typeof(GameObject) && f.GetValue(screen) == null) {
				GameObject part = Child(screen, f.Name, true);
				part.AddComponent<UILabel>();
				part.AddComponent<UIColorAnimator>();
				f.SetValue(screen, part);
			}
		}
	}

	static T Flashes<T>(string name) where T : Component {
		GameObject prefab = Engine.Prefab(name);
		T screen = prefab.AddComponent<T>();
		Parts(screen);
		return screen;
	}

	// The H2H stadium: the match manager with its intro camera, ball and two cars, the match HUD parts that a
	// local match reaches (as the GUI manager's start-up would make them), and the rounds keeper.
	static MatchMgr Stadium() {
		GameObject input = Inactive("InputMgr");
		input.AddComponent<InputMgr>().enabled = false;
		input.SetActive(true);
		new GameObject("Camera", typeof(Camera)).tag = "MainCamera";
		new GameObject("Anchor_Bottem").tag = "Anchor_Bottem";
		GameObject hud = new GameObject("GameGUI");
		MatchGUIMgr gui = hud.AddComponent<MatchGUIMgr>();
		gui.enabled = false;
		MatchGUIMgr.instance = gui;
		gui.Anchor_Center = gui.Anchor_Right = hud.transform;
		gui.ScreenCover = hud.AddComponent<UISprite>();
		gui._H2HScoreBoard = new GameObject("ScoreBoard").AddComponent<H2HScoreBoard>();
		gui._H2HScoreBoard.TimeLabel = gui._H2HScoreBoard.gameObject.AddComponent<UILabel>();
		gui._GOText = UnityEngine.Object.Instantiate(Flashes<GOText>("GOText")) as GOText;
		gui._FullTimeText = UnityEngine.Object.Instantiate(Flashes<FullTimeText>("FullTime")) as FullTimeText;
		gui._PauseButton = new GameObject("PauseButton").AddComponent<PauseButton>();
		gui._PauseButton.ButtonGO = new GameObject("Button");
		gui.extraTimePrefab = Flashes<ExtraTimeText>("ExtraTime").gameObject;
		gui.ContinuePrefab = Engine.Prefab("Continue");
		Rounds(gui);

		GameObject m = Inactive("MatchMgr");
		MatchMgr match = m.AddComponent<MatchMgr>();
		IntroCameraController intro = m.AddComponent<IntroCameraController>();
		intro.cameraTransform = match.cameraTransform = GameObject.FindWithTag("MainCamera").transform;
		intro.cover = gui.ScreenCover;
		match.mainCamera = match.cameraTransform.camera;
		match.cameraPositionsMulti_Mobile = new GameObject("CameraMulti").transform;
		match.balls = new string[] { "Ball" };
		GameObject powerUps = Inactive("PowerUps");
		match._GoldenBallMgr = powerUps.AddComponent<GoldenBallMgr>();
		match._TwoXBallMgr = powerUps.AddComponent<TwoXBallMgr>();
		match._PickUpMgr = powerUps.AddComponent<PickUpMgr>();
		match.team1Spawn = new GameObject("Spawn1").transform;
		match.team2Spawn = new GameObject("Spawn2").transform;
		match.car1Transform = new GameObject("_Car_Team1", typeof(Rigidbody)).transform;
		match.car2Transform = new GameObject("_Car_Team2", typeof(Rigidbody)).transform;
		match.car1Input = match.car1Transform.gameObject.AddComponent<CarInput>();
		match.car2Input = match.car2Transform.gameObject.AddComponent<CarInput>();
		match.car1Input.enabled = match.car2Input.enabled = false;
		m.SetActive(true);
		return match;
	}

	// The H2H end screen with its covers and its rounds table's row, and the rounds keeper.
	static void Rounds(MatchGUIMgr gui) {
		new GameObject("EndCover", typeof(UISprite), typeof(UIColorAnimator)).tag = "EndCover";
		new GameObject("EndCoverVin", typeof(UISprite), typeof(UIColorAnimator)).tag = "EndCover_Vin";
		H2HMatchWinScreen end = Flashes<H2HMatchWinScreen>("H2HMatchWinScreen");
		end.Panel.AddComponent<UIPanel>();
		end.Panel.AddComponent<UIDraggablePanel>();
		end.Grid.AddComponent<UIGrid>();
		end.Team1Total = Child(end, "Team1Total", true).AddComponent<UILabel>();
		end.Team2Total = Child(end, "Team2Total", true).AddComponent<UILabel>();
		end.totalTable = end.gameObject.AddComponent<UITable>();
		gui.H2HMatchWinScreenPrefab = end.gameObject;
		GameObject row = Engine.Prefab("H2HResultslTab");
		H2HResultslTab tab = row.AddComponent<H2HResultslTab>();
		tab.Team1Lable = Child(row, "Team1", true).AddComponent<UILabel>();
		tab.Team2Lable = Child(row, "Team2", true).AddComponent<UILabel>();
		tab.Score1Lable = Child(row, "Score1", true).AddComponent<UILabel>();
		tab.Score2Lable = Child(row, "Score2", true).AddComponent<UILabel>();
		tab.RoundLable = Child(row, "Round", true).AddComponent<UILabel>();
		Resources.Register("H2HResultslTab", row);
		GameObject rounds = Inactive("H2HResultsMgr");
		rounds.AddComponent<H2HResultsMgr>().ResultPrefab = Engine.Prefab("H2HResult");
		rounds.GetComponent<H2HResultsMgr>().ResultPrefab.AddComponent<H2HResult>();
		rounds.SetActive(true);
	}

	// A head-to-head match is the AI match type turned local: 0-0 with a running clock, then at full time
	// the end screen lists the round in the rounds table (team 2 won 1:2) and the retry button plays the same
	// stadium again, where a draw at full time goes to extra time and the table keeps round 1.
	[Fact]
	public void H2HMatchEndsInTheRoundsTableAndARetryPlaysAgain() {
		PlayerPrefs.SetInt("H2HMode", 1);
		MatchSettings.ResetSetting();
		MatchSettings.matchLength = 10f;
		MatchSettings.team1NameLong = "Red";
		MatchSettings.team2NameLong = "Blue";
		GameObject ballPrefab = Engine.Prefab("Ball");
		ballPrefab.AddComponent<SphereCollider>();
		ballPrefab.AddComponent<Rigidbody>().useGravity = false;
		ballPrefab.AddComponent<ballScript>();
		Resources.Register("Balls/Ball", ballPrefab);
		Program.BuildLoadingScreen();
		MatchMgr match = null;
		Engine.Scenes["Stadium"] = () => match = Stadium();
		Application.LoadLevel("Stadium");
		Engine.Run(7f);

		Assert.Equal(-1, match.matchType);
		Assert.Equal(MatchMgr.GameStateID.inPlay, match._state);
		Assert.False(match.car1Input.Disabled);
		Assert.Equal(Vector3.one, MatchGUIMgr.instance._H2HScoreBoard.transform.localScale);
		Assert.StartsWith("0:0", MatchGUIMgr.instance._H2HScoreBoard.TimeLabel.text);
		match.matchScoreTeam1 = 1;
		match.matchScoreTeam2 = 2;
		Engine.Run(18f, 0.05f);
		Assert.Equal("0:00", MatchGUIMgr.instance._H2HScoreBoard.TimeLabel.text);
		Assert.True(match.car2Input.Disabled);
		Assert.True(match.car1Input.MatchEnded);
		H2HMatchWinScreen end = MatchGUIMgr.instance._H2HMatchWinScreen;
		Assert.Equal("1 - 2", end.Lable_Score.GetComponent<UILabel>().text);
		Assert.EndsWith(" 1", end.Lable_Tournament_Round.GetComponent<UILabel>().text);
		H2HResult result = GameObject.Find("H2HResultsMgr").GetComponentInChildren<H2HResult>();
		Assert.Equal(new object[] { "Red", "Blue", 1, 2, 1 }, new object[] { result.team1, result.team2, result.team1Score, result.team2Score, result.round });
		H2HResultslTab shown = end.Grid.transform.Find("1").GetComponent<H2HResultslTab>();
		Assert.Equal("Blue", shown.Team2Lable.text);
		Assert.Equal("2", shown.Score2Lable.text);
		Assert.Equal("0", end.Team1Total.text);
		Assert.Equal("1", end.Team2Total.text);

		MatchGUIMgr.instance.H2HRetry();
		Engine.Run(40f, 0.05f);
		Assert.Equal(MatchMgr.GameStateID.OverTime, match._state);
		Assert.Equal("Extra Time", MatchGUIMgr.instance._H2HScoreBoard.TimeLabel.text);
		Assert.Equal(1, GameObject.Find("H2HResultsMgr").transform.childCount);
		Assert.Empty(Engine.Errors);
	}

	// The garage's head-to-head parts for a player past the intro: the setup panel, the career manager's welcome and
	// the pop-up, the cars Rally and Limp, the camera's hooks, the national team Italy beside the paint shop's Brazil,
	// and the input manager.
	static void H2HGarage(TournamentGarageMgr tgm) {
		PlayerPrefs.SetInt("careerStage", 1);
		Team("Italy").transform.parent = PaintMgr.instance.interTeams;
		GameObject go = Inactive("CareerMgr");
		MessageSet welcome = go.AddComponent<CareerMgr>().H2H_WC_WELCOME = new GameObject("Welcome").AddComponent<MessageSet>();
		welcome.Messages = new MessageGroup[] { new MessageGroup { Messages = new MessageEntry[0], ButtonString = "WELCOME" } };
		go.SetActive(true);
		MultiMessage message = tgm._MultiMessage = Fill(Inactive("MultiMessage").AddComponent<MultiMessage>(), false, typeof(MenuButton));
		message.MessagePanelHook = message.MessagePanelTable.transform;
		message.gameObject.SetActive(true);
		UpgradeMgr upgrades = Inactive("UpgradeMgr").AddComponent<UpgradeMgr>();
		upgrades.Cars = new UpgradeCarNode[] { Add<UpgradeCarNode>(upgrades, "Rally"), Add<UpgradeCarNode>(upgrades, "Limp") };
		upgrades.Cars[0].Name = "Rally";
		upgrades.Cars[1].Name = "Limp";
		upgrades.gameObject.SetActive(true);
		foreach (System.Reflection.FieldInfo f in typeof(H2HSetups).GetFields()) {
			GameObject part = Child(tgm, f.Name);
			f.SetValue(tgm._H2HSetups, f.FieldType == typeof(GameObject) ? (object)part : part.AddComponent(f.FieldType));
		}
		tgm.H2HTrans = Child(tgm, "H2HPanel").transform;
		Fill(tgm._GarageCameraController);
		GarageJobsTests.Shots(tgm._GarageCameraController, Vector3.zero, Vector3.forward);
		tgm._GarageCameraController.gameObject.SetActive(true);
		// The scene's input manager starts after the career manager, which skips the career in head-to-head.
		GameObject input = Inactive("InputMgr");
		input.AddComponent<InputMgr>().KeyBoardInput = Prefab<InputKeyBoard>("KeyBoardInput");
		input.SetActive(true);
	}

	// From the main menu's H2H button: the garage opens on the head-to-head panel and spin camera with the
	// welcome; player 1 keeps the shown Rally and takes Brazil, player 2 takes the next car, Limp, and Italy (Brazil
	// refused); a pitch, a 30 s timer and the Beach ball; play loads the pitch's match with both cars human on even
	// upgrades, the flags as the teams, the length and the ball; a goal and full time give round 1 in the rounds
	// table, and the retry plays the next round.
	[Fact]
	public void H2HSetupFromTheMainMenuPlaysRoundsOfTheChosenMatch() {
		Application.levels.AddRange(new string[] { "Boot", "FirstScene", "Empty", "Menus_Main", "Menu_TournamentView" });
		Resources.Register("Car_Limp_SR2", Engine.Prefab("Car_Limp_SR2"));
		Texture2D brazil = new Texture2D(2, 2);
		Texture2D italy = new Texture2D(2, 2);
		Resources.Register("Flags/Brazil", brazil);
		Resources.Register("Flags/Italy", italy);
		Engine.Scenes["Menu_TournamentView"] = () => StoreTests.PaintGarage(H2HGarage);
		MatchPlayTests.Scene s = null;
		Engine.Scenes["MatchScene_Stadium_Dock_Night"] = () => {
			s = MatchPlayTests.MatchScene(0, true);
			Rounds(s.gui);
		};
		Program.BuildLoadingScreen();
		GameObject root = Inactive("MainMenuMgr");
		MenuTests.Menu(root);
		root.SetActive(true);
		Engine.Run(1f);
		root.SendMessage("H2H");
		Engine.Run(6f);

		TournamentGarageMgr garage = TournamentGarageMgr.instance;
		H2HSetups setup = garage._H2HSetups;
		Assert.Equal(TournamentGarageMgr.MenuState.H2HMain, garage._MenuState);
		Assert.Equal(Vector3.zero, garage.H2HTrans.localPosition);
		Assert.Same(garage._GarageCameraController.SpinCamHookH2H, garage._GarageCameraController.mainCamera.transform.parent);
		Assert.EndsWith("WELCOME", garage._MultiMessage.ButtonTitleField.text);
		Assert.Equal(1, PlayerPrefs.GetInt("H2HSetup"));
		garage._MultiMessage.SendMessage("Next");
		Action<string, GameObject> send = (function, go) => {
			garage.gameObject.SendMessage(function, go);
			Engine.Run(1f);
		};
		Action<string> flag = name => {
			PaintMgr.instance.ColorMenuHook.Find(name).gameObject.SendMessage("OnClick");
			Engine.Run(0.1f);
		};
		send("H2HSelectCar", setup.Player1Select);
		Assert.Equal(TournamentGarageMgr.MenuState.H2HSelectPaint1Car, garage._MenuState);
		flag("Brazil");
		garage.BackButtonCallBack();
		Engine.Run(1f);
		send("H2HSelectCar", setup.Player2Select);
		garage.gameObject.SendMessage("H2HNextCar");
		Engine.Run(1f);
		flag("Brazil");
		Assert.Equal("", PlayerPrefs.GetString("H2H_p2_Team"));
		flag("Italy");
		garage.BackButtonCallBack();
		Engine.Run(1f);
		Assert.Equal(TournamentGarageMgr.MenuState.H2HMain, garage._MenuState);
		Assert.Equal(new[] { "Rally", "Limp" }, new[] { setup.player1CarLable.text, setup.player2CarLable.text });
		Assert.StartsWith("Car_Limp_SR2", garage.CarHook.GetChild(0).name);
		Assert.Equal(new object[] { 1, "Brazil", 1, "Italy" }, new object[] { PlayerPrefs.GetInt("H2H_p1_SetInter"), PlayerPrefs.GetString("H2H_p1_SpName"),
			PlayerPrefs.GetInt("H2H_p2_SetInter"), PlayerPrefs.GetString("H2H_p2_SpName") });
		Assert.Same(brazil, garage._MatchFlags.flagBig1.mainTexture);
		Assert.Same(italy, garage._MatchFlags.flagBig2.mainTexture);
		send("SelectPitch", new GameObject("Dock_Night"));
		send("SelectTimer", new GameObject("30"));
		send("SelectBall", new GameObject("1"));
		Assert.Equal(1, PlayerPrefs.GetInt("H2HballNumber"));
		garage.gameObject.SendMessage("H2HPlay");
		Engine.Run(12f);

		MatchMgr match = s.match;
		Assert.Equal(-1, match.matchType);
		Assert.Equal(MatchMgr.GameStateID.inPlay, match._state);
		Assert.False(match.car1Input.AI || match.car2Input.AI);
		Assert.Equal(new[] { 1800f, 1350f }, new[] { match.car1Transform.rigidbody.mass, match.car2Transform.rigidbody.mass });
		Assert.Equal(new[] { "Brazil", "Italy" }, new[] { MatchSettings.team1NameLongFlag, MatchSettings.team2NameLongFlag });
		Assert.Equal("Italy", MatchGUIMgr.instance._H2HScoreBoard.Team2Label.text);
		Assert.Equal(30f, match.matchLength);
		Assert.StartsWith("Beach", match.ball.renderer.material.name);
		match.ball.rigidbody.velocity = new Vector3(60f, 0f, 0f);
		Engine.Run(45f, 0.05f);
		H2HResult result = GameObject.Find("H2HResultsMgr").GetComponentInChildren<H2HResult>();
		Assert.Equal(new object[] { "Brazil", "Italy", 1, 0, 1 }, new object[] { result.team1, result.team2, result.team1Score, result.team2Score, result.round });
		Assert.Equal("1", MatchGUIMgr.instance._H2HMatchWinScreen.Team1Total.text);

		MatchGUIMgr.instance.H2HRetry();
		Engine.Run(12f);
		Assert.NotSame(match, s.match);
		Assert.Equal(MatchMgr.GameStateID.inPlay, s.match._state);
		Assert.Equal(0, s.match.matchScoreTeam1);
		Assert.Equal(1, GameObject.Find("H2HResultsMgr").transform.childCount);
		Assert.Empty(Engine.Errors);
	}

	// Back from the head-to-head panel leaves the garage for the main menu.
	[Fact]
	public void BackFromTheH2HPanelReturnsToTheMainMenu() {
		PlayerPrefs.SetInt("H2HMode", 1);
		List<string> loads = BootTests.Record("Empty", "Menus_Main");
		Program.BuildLoadingScreen();
		StoreTests.PaintGarage(H2HGarage);
		Engine.Run(1f);
		TournamentGarageMgr.instance.BackButtonCallBack();
		Engine.Run(6f);
		Assert.Equal(new[] { "Empty", "Menus_Main" }, loads);
		Assert.Empty(Engine.Errors);
	}
}
