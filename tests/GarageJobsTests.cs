using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// The garage camera, the car dealer and buying a car, the wrong-car dialog, the spec grade and approval
// pop-up, the garage screenshot, browsing, buying and applying upgrades.
public class GarageJobsTests : GameTest {
	// The camera rig's fly-through: one shot per pair of poses, each a start and an end position.
	internal static void Shots(GarageCameraController rig, params Vector3[] poses) {
		for (int i = 0; i < poses.Length; i += 2) {
			Transform shot = Child(rig.AnimationSet, "Shot" + i).transform;
			Child(shot, "Start").transform.position = poses[i];
			Child(shot, "End").transform.position = poses[i + 1];
		}
		rig.mainCamera.transform.parent = rig.cameraTransform;
	}

	static UpgradeCarNode Car(UpgradeMgr mgr, string name, int number, int cost) {
		UpgradeCarNode car = Child(mgr, name).AddComponent<UpgradeCarNode>();
		car.Name = car.CodeName = name;
		car.carNumber = number;
		car.cost = cost;
		car.maxSpec = UpgradeCarNode.Spec.D_Spec;
		return car;
	}

	static UpgradeNode Node(Transform catagory, string title, UpgradeNode.Spec spec, int cost, UpgradeStatEffects.StatEffects stat, float strength) {
		UpgradeNode node = Fill(Child(catagory, title).AddComponent<UpgradeNode>());
		node.Title = title;
		node.spec = spec;
		node.cost = cost;
		node.UpgradeStatEffectList._list.Add(new UpgradeStatEffects { statEffects = stat, EffectStrength = strength });
		node.Setup();
		return node;
	}

	// The garage scene with its dealer and upgrade centre. Car 0, Rally (3000), climbs from grade F to D; its
	// Engine parts are Turbo (F, 300, +5 km/h), Tires (F, 200, +0.5 g) and Brakes (E, 400, -2 m). Car 1, Limp,
	// costs 5000 and car 2, Buggy, 8000.
	static UpgradeMgr Scene() {
		Resources.Register("Car_Limp_SR2", Engine.Prefab("Car_Limp_SR2"));
		TournamentGarageMgr tgm = GarageTests.Garage();
		tgm._CarBuyMenu = Panel<CarBuyMenu>("CarBuyMenu", menu => {
			menu._GarageCameraController = tgm._GarageCameraController;
			menu._GarageCarInfo = Panel<GarageCarInfo>("GarageCarInfo", info => info.Transformlabel.gameObject.AddComponent<UIColorAnimator>());
		});
		tgm._CarSpecBar = Panel<CarSpecBar>("CarSpecBar");
		tgm._CashButton = Panel<CashButton>("CashButton");
		tgm._FIAApproved = Panel<FIAApproved>("FIAApproved");
		Fill(tgm._GarageCameraController);
		Shots(tgm._GarageCameraController, Vector3.zero, Vector3.forward);
		tgm._GarageCameraController.gameObject.SetActive(true);
		UIDots.instance.dotPrefab = Engine.Prefab("Dot");
		UIDots.instance.dotPrefab.AddComponent<UIDots_Dot>();

		GameObject go = Inactive("UpgradeMgr");
		UpgradeMgr mgr = go.AddComponent<UpgradeMgr>();
		UpgradeCarNode rally = Car(mgr, "Rally", 0, 3000);
		mgr.Cars = new[] { rally, Car(mgr, "Limp", 1, 5000), Car(mgr, "Buggy", 2, 8000) };
		CarUpgradeSetup setup = Fill(rally.gameObject.AddComponent<CarUpgradeSetup>());
		setup.BaseSpec.Stat_TopSpeed_Current = 150f;
		setup.BaseSpec.Stat_Grip_Current = 1f;
		setup.BaseSpec.Stat_BreakingDistance_Current = 40f;
		Transform engine = Child(rally, "Engine").transform;
		engine.gameObject.AddComponent<UpgradeCatagory>();
		Node(engine, "Turbo", UpgradeNode.Spec.F_Spec, 300, UpgradeStatEffects.StatEffects.TopSpeed, 5f);
		Node(engine, "Tires", UpgradeNode.Spec.F_Spec, 200, UpgradeStatEffects.StatEffects.Grip, 0.5f);
		Node(engine, "Brakes", UpgradeNode.Spec.E_Spec, 400, UpgradeStatEffects.StatEffects.BreakingDistance, -2f);

		mgr.upgradeButton = Prefab<UpgradeButton>("CatagoryButton");
		mgr.upgradeSpecButtonPrefab = Prefab<UpgradeSpecButton>("SpecButton");
		mgr.upgradeCardIconPrefab = Prefab<UpgradeCardIcon>("Icon");
		UpgradeNodeButton card = Prefab<UpgradeNodeButton>("UpgradeCard").GetComponent<UpgradeNodeButton>();
		card.iconHooks.gameObject.AddComponent<UITable>();
		Button(Child(card, "BuyButton", true), card.gameObject, "Buy");
		mgr.upgradeNodeButton = card.gameObject;
		Fill(mgr);
		mgr.upgradeNodeHook.AddComponent<UITable>();
		mgr.upgradePanelHook.AddComponent<UITable>();
		mgr.upgradeSpecHook.gameObject.AddComponent<UITable>();
		mgr._CarStatsPanel = Panel<CarStatsPanel>("CarStatsPanel", stats => {
			stats.carObject.AddComponent<CarStats>();
			foreach (FieldInfo f in typeof(CarStatsPanel).GetFields()) {
				if (f.FieldType == typeof(CarStatsRing)) {
					CarStatsRing ring = Fill(Add<CarStatsRing>(stats, f.Name));
					ring.Max = 200f;
					f.SetValue(stats, ring);
				}
			}
		});
		go.SetActive(true);
		Engine.Frame();
		return mgr;
	}

	static UpgradeNodeButton Card(UpgradeMgr mgr, string name) {
		return mgr.upgradeNodeHook.transform.Find(name).GetComponent<UpgradeNodeButton>();
	}

	// The car menu's upgrade button, once the car menu is in.
	static void OpenUpgrades() {
		TournamentGarageMgr.instance.gameObject.SendMessage("CarMenu");
		Engine.Run(1f);
		TournamentGarageMgr.instance.gameObject.SendMessage("UpgradeCar");
		Engine.Run(1.2f);
	}

	static void Buy(UpgradeNodeButton card) {
		card.transform.Find("BuyButton").gameObject.SendMessage("OnClick");
	}

	// The fly-through ends on the last shot's end pose; "o" swaps to the spin view around the car, and the
	// garage can switch back to the fly-through.
	[Fact]
	public void GarageCameraFliesThroughItsShotsAndSpinsOnO() {
		GarageCameraController rig = Panel<GarageCameraController>("GarageCamera", r => {
			r.ShouldLoop = false;
			r.timer = 2f;
			Shots(r, Vector3.zero, new Vector3(10f, 0f, 0f), new Vector3(0f, 5f, 0f), new Vector3(0f, 5f, 10f));
		});
		Engine.Run(5f);
		Assert.True(Vector3.Distance(new Vector3(0f, 5f, 10f), rig.cameraTransform.position) < 0.01f);

		Tap("o");
		Assert.Equal(GarageCameraController.state.spinning, rig._state);
		Assert.Same(rig.SpinCamHookZoom, rig.mainCamera.transform.parent);
		Assert.Equal(new Vector3(0f, 1.75f, 4.33f), rig.SpinCamHook.localPosition);
		Engine.Run(1.1f);
		Assert.True(rig.mainCamera.transform.localPosition.magnitude < 0.01f);

		rig.SwitchToAnimation();
		Engine.Run(1.1f);
		Assert.Equal(GarageCameraController.state.animating, rig._state);
		Assert.Same(rig.cameraTransform, rig.mainCamera.transform.parent);
		Assert.Empty(Engine.Errors);
	}

	// The dealer lists the picked maker's cars on the turntable and in the buy panel, whose info toggle turns
	// the camera to the car's details; buying one debits the wallet, marks it bought under the key the unlock codes
	// write, and makes it the player's car.
	[Fact]
	public void DealerShowsAMakersCarsAndBuyingOnePaysForIt() {
		UpgradeMgr mgr = Scene();
		TournamentGarageMgr tgm = TournamentGarageMgr.instance;
		tgm.manfactButton = Engine.Prefab("MakerButton");
		ManufacturerButton maker = tgm.manfactButton.AddComponent<ManufacturerButton>();
		maker.texture = tgm.manfactButton.AddComponent<UITexture>();
		maker.menuButton = Button(tgm.manfactButton, null, "SelectManfac");
		tgm._ManufacturerLists.Manufacturers[0] = new Manufacturer { isManufacturer = true, TextureName = "Maker", Cars = new[] { mgr.Cars[1], mgr.Cars[0] } };
		Texture2D logo = new Texture2D(2, 2);
		Resources.Register("GUIExtras/Maker", logo);
		CashMgr.addCash(6000, false);
		tgm.gameObject.SendMessage("CarMenu");
		Engine.Run(1f);
		tgm.gameObject.SendMessage("BuyCarMenu");
		Engine.Run(2f);
		Assert.Same(logo, tgm.manfactHook.GetChild(0).GetComponent<UITexture>().mainTexture);
		tgm.manfactHook.GetChild(0).gameObject.SendMessage("OnClick");
		Engine.Run(3f);
		CarBuyMenu menu = tgm._CarBuyMenu;
		Assert.Equal(CarBuyMenu.state.Open, menu._state);
		Assert.Equal("Limp", menu.carNameLabel.text);
		Assert.Equal("5000", menu.lableCost.text);
		Assert.StartsWith("Car_Limp_SR2", tgm.CarHook.GetChild(0).name);
		UICheckbox info = new GameObject("InfoToggle").AddComponent<UICheckbox>();
		info.eventReceiver = menu.gameObject;
		info.functionName = "ShowInfo";
		info.gameObject.SendMessage("OnClick");
		Assert.Equal(GarageCameraController.state.InfoCam, tgm._GarageCameraController._state);
		Assert.Same(tgm._GarageCameraController.InfoCamTrans, tgm._GarageCameraController.mainCamera.transform.parent);
		Assert.Equal(GarageCarInfo.state.Moving, menu._GarageCarInfo._state);
		info.gameObject.SendMessage("OnClick");

		menu.gameObject.SendMessage("Right");
		Engine.Run(1.5f);
		Assert.Equal("Rally", menu.carNameLabel.text);
		Assert.Equal("3000", menu.lableCost.text);
		Assert.StartsWith("Car_Rally_SR2", tgm.CarHook.GetChild(0).name);
		menu.gameObject.SendMessage("Left");
		Engine.Run(1.5f);

		menu.gameObject.SendMessage("Buy");
		Assert.Equal(1000, CashMgr.getTotalCash());
		Assert.Equal(1, PlayerPrefs.GetInt("LimpPurcased"));
		Assert.Equal(1, PlayerPrefs.GetInt("currentCar"));
		Assert.Equal(1, mgr.totalBought);
		Assert.Equal(Language.Get("PURCHASED", "MAIN_MENU"), menu.lableCost.text);
		Assert.Equal("GrayButton", menu.buttonSprite.spriteName);
		Engine.Run(2f);
		Assert.Equal("1000", tgm._CashButton.cashLable.text);
		Assert.Empty(Engine.Errors);
	}

	// The all-cars list shows its first car in the buy panel and swaps it onto the turntable.
	[Fact]
	public void AllCarsListPutsItsFirstCarOnTheTurntable() {
		UpgradeMgr mgr = Scene();
		TournamentGarageMgr tgm = TournamentGarageMgr.instance;
		tgm._ManufacturerLists.Manufacturers = new Manufacturer[7];
		for (int i = 0; i < 7; i++) {
			tgm._ManufacturerLists.Manufacturers[i] = new Manufacturer { Cars = new[] { mgr.Cars[1] } };
		}
		tgm.gameObject.SendMessage("SelectManfacAll");
		Engine.Run(1f);
		Assert.Equal("Limp", tgm._CarBuyMenu.carNameLabel.text);
		Assert.Equal(1, tgm.currentCarNumber);
		Assert.StartsWith("Car_Limp_SR2", tgm.CarHook.GetChild(0).name);
	}

	// The challenge menu with its wrong-car dialog (car buttons send Car1-Car3 to it) and a card, code 2, for Limp
	// or Buggy, of which the player owns Limp. The card stands still (Moving): its own slide is the challenge menu's.
	static ChallengeCard WrongCarCard() {
		Scene();
		PlayerPrefs.SetInt("LimpPurcased", 1);
		Panel<MenuSounds>("MenuSounds");
		GameObject cards = new GameObject("Cards");
		cards.tag = "ChallengeCardMgr";
		cards.AddComponent<ChallengeCardMgr>();
		Panel<ChallengeMgr>("ChallengeMgr");
		Panel<SwapCarMessageBox>("SwapCarMessageBox", dialog => {
			dialog.CarMenuButton1._MenuButtonMessage = new MenuButtonMessage { target = dialog.gameObject, Function = "Car1" };
			dialog.CarMenuButton2._MenuButtonMessage = new MenuButtonMessage { target = dialog.gameObject, Function = "Car2" };
		}, typeof(MenuButton));
		ChallengeCard card = Panel<ChallengeCard>("Card", null, typeof(MenuButton));
		card.code = 2;
		card.requiredCars = new[] { 1, 2 };
		card._state = ChallengeCard.state.Moving;
		Engine.Frame();
		ChallengeCardMgr.instance.Show(card.gameObject);
		Engine.Run(1f);
		return card;
	}

	// A card needing another car asks for one of its cars; picking an owned one swaps and saves it, and the
	// card is opened again.
	[Fact]
	public void WrongCarDialogSwapsToAnOwnedCarAndReopensTheCard() {
		ChallengeCard card = WrongCarCard();
		SwapCarMessageBox dialog = SwapCarMessageBox.instance;
		TournamentGarageMgr tgm = TournamentGarageMgr.instance;
		Assert.Equal(SwapCarMessageBox.state.Open, dialog._state);
		Assert.Equal("Limp", dialog.CarMenuButton1.label.text);
		Assert.Equal("Buggy", dialog.CarMenuButton2.label.text);
		Assert.True(tgm.GUIDisable.collider.enabled);

		dialog.CarMenuButton1.gameObject.SendMessage("OnClick");
		Engine.Run(1.5f);
		Assert.Equal(1, PlayerPrefs.GetInt("currentCar"));
		Assert.StartsWith("Car_Limp_SR2", tgm.CarHook.GetChild(0).name);
		Assert.Same(card, ChallengeCardMgr.instance.tempCard);
		Assert.Equal(2, PlayerPrefs.GetInt("CardPlayed"));
		Assert.Equal(SwapCarMessageBox.state.Closed, dialog._state);
		Assert.False(tgm.GUIDisable.collider.enabled);
		Assert.Empty(Engine.Errors);
	}

	// A car the player has not bought is greyed out in the dialog, and even a tap that gets through keeps the car.
	[Fact]
	public void UnboughtCarInTheDialogIsIgnored() {
		WrongCarCard();
		SwapCarMessageBox dialog = SwapCarMessageBox.instance;
		Assert.True(dialog.CarMenuButton2.Disabled);
		dialog.CarMenuButton2.gameObject.SendMessage("OnClick");
		Assert.Equal(SwapCarMessageBox.state.Open, dialog._state);
		dialog.gameObject.SendMessage("Car2");
		Engine.Run(1.5f);
		Assert.Equal(0, TournamentGarageMgr.instance.currentCarNumber);
		Assert.False(PlayerPrefs.HasKey("currentCar"));
		Assert.Empty(Engine.Errors);
	}

	// The car menu's MyCars browses the owned cars in the buy panel; the select button makes the one shown
	// the player's car, which back leaves on the turntable and the next match plays with.
	[Fact]
	public void MyCarsPicksAnOwnedCarForTheNextMatch() {
		Scene();
		PlayerPrefs.SetInt("RallyPurcased", 1);
		PlayerPrefs.SetInt("LimpPurcased", 1);
		TournamentGarageMgr tgm = TournamentGarageMgr.instance;
		CarBuyMenu menu = tgm._CarBuyMenu;
		tgm.gameObject.SendMessage("CarMenu");
		Engine.Run(1f);
		tgm.gameObject.SendMessage("MyCars");
		Engine.Run(2f);
		Assert.Equal("Rally", menu.carNameLabel.text);
		Assert.Equal(Language.Get("PURCHASED", "MAIN_MENU"), menu.lableCost.text);
		menu.gameObject.SendMessage("Left");
		Engine.Run(1.5f);
		Assert.Equal("Limp", menu.carNameLabel.text);
		Assert.StartsWith("Car_Limp_SR2", tgm.CarHook.GetChild(0).name);
		tgm.SelectButtonCallBack();
		Assert.Equal(1, PlayerPrefs.GetInt("currentCar"));

		tgm.BackButtonCallBack();
		Engine.Run(2f);
		Assert.Equal(TournamentGarageMgr.MenuState.CarsMenuOpen, tgm._MenuState);
		Assert.Equal(CarBuyMenu.state.Closed, menu._state);
		Assert.Equal(1, tgm.currentCarNumber);
		Assert.Empty(Engine.Errors);
	}

	// Buying the last F part lifts the car to grade E: the spec bar swaps its grade and the FIA approval plays
	// until a tap; taps while it closes are ignored, so its emitters end where they started.
	[Fact]
	public void GradeRisePlaysOnTheSpecBarAndTheApprovalWaitsForATap() {
		UpgradeMgr mgr = Scene();
		Texture2D badge = new Texture2D(2, 2);
		Resources.Register("GUIExtras/CarSpec_FIA", badge);
		PlayerPrefs.SetInt("Rally_F_Tur", 1);
		CashMgr.addCash(1000, false);
		TournamentGarageMgr tgm = TournamentGarageMgr.instance;
		FIAApproved approval = tgm._FIAApproved;
		Vector3 logo = approval.LogoEmitter.localPosition;
		OpenUpgrades();
		Buy(Card(mgr, "1_200"));
		Assert.Equal(1, mgr.Cars[0].getSpec());
		Assert.Same(badge, approval.texture1.mainTexture);
		Engine.Run(1.6f);
		Assert.Equal("CarSpec_E", tgm._CarSpecBar.SpecSprite.spriteName);
		Engine.Run(4f);
		Assert.Equal(FIAApproved.state.Open, approval._state);
		Assert.False(approval.done);

		Tap("space");
		Engine.Run(0.3f);
		Tap("space");
		Engine.Run(1f);
		Assert.True(approval.done);
		Assert.Equal(FIAApproved.state.Closed, approval._state);
		Assert.True(Vector3.Distance(logo, approval.LogoEmitter.localPosition) < 0.01f);
		Assert.Empty(Engine.Errors);
	}

	// From the garage's main menu, a signed-in player's Facebook capture grabs the frame with the logo and no
	// GUI, posts it (the stand-in's post fails) and alerts; a signed-out press only asks to sign in.
	[Fact]
	public void GarageScreenshotIsPostedToFacebook() {
		GarageTests.Garage();
		List<string> log = new List<string>();
		Debug.Listener = (type, line) => log.Add(line);
		Application.platform = RuntimePlatform.Android;
		CaptureScreen screen = Panel<CaptureScreen>("MainCamera", s => s.gameObject.AddComponent<Camera>());
		CaptureButtons buttons = Panel<CaptureButtons>("CaptureButtons", b => b._CaptureScreen = screen);
		Engine.Frame();
		buttons.gameObject.SendMessage("CaptureFB");
		Engine.Frames(3);
		Assert.Null(screen.image);

		FacebookUseExample.IsAuntifivated = true;
		buttons.gameObject.SendMessage("CaptureFB");
		Assert.True(screen.logo.activeSelf);
		Assert.False(screen.guiCamera.enabled);
		Engine.Frames(3);
		FacebookUseExample.IsAuntifivated = false;
		Assert.Equal(Screen.width, screen.image.width);
		Assert.False(screen.logo.activeSelf);
		Assert.True(screen.guiCamera.enabled);
		Assert.Contains("Alert: FaceBook: Post failed.", log);
		Singletone<SPFacebook>.instance.dispatch("post_succeeded");
		Assert.Contains("Alert: FaceBook: Post Complete.", log);
		Debug.Listener = null;
		Assert.Empty(Engine.Errors);
	}

	// The car menu's upgrade button lists the parts of the car's grade with their prices and stat icons, the
	// stats show the car as bought; centring a card previews its part on the rings.
	[Fact]
	public void UpgradeCarListsTheGradesPartsAndCentringOnePreviewsIt() {
		UpgradeMgr mgr = Scene();
		OpenUpgrades();
		Assert.Equal(2, mgr.upgradeNodeHook.transform.childCount);
		UpgradeNodeButton turbo = Card(mgr, "1_300");
		Assert.Equal("x300", turbo.BuyLabel1.text);
		Assert.Equal("CarSpec_F", turbo.specSprite.spriteName);
		UpgradeCardIcon icon = turbo.iconHooks.GetChild(0).GetComponent<UpgradeCardIcon>();
		Assert.Equal("+5 km/h", icon.InfoLabel.text);
		Assert.Equal("Stats_Big_TopSpeed", icon.IconSprite.spriteName);
		CarStatsRing power = mgr._CarStatsPanel.PowerBar;
		Assert.Equal(150f, power.amountFloat, 3);

		turbo.gameObject.SendMessage("OnCenter");
		Engine.Run(1.2f);
		Assert.Equal(155f, power.amountFloat, 3);
		Assert.Equal(0.75f, power.TopBar.fillAmount, 3);
		Assert.Equal(0.775f, power.ExtraBar.fillAmount, 3);
		Assert.Equal(40f, mgr._CarStatsPanel.BrakesBar.amountFloat, 3);
		Assert.Empty(Engine.Errors);
	}

	// The grade and category builders: one spec button a grade from start to max, a category's bought count of the
	// chosen grade's parts, and that grade's cards only.
	[Fact]
	public void SpecAndCategoryListsFollowTheChosenGrade() {
		UpgradeMgr mgr = Scene();
		mgr.AddSpecMenu(0);
		Assert.Equal(3, mgr.upgradeSpecHook.childCount);
		Assert.Equal("Upgrades for D-Spec", mgr.upgradeSpecHook.GetChild(2).GetComponent<UpgradeSpecButton>().label.text);

		mgr.AddUpgradesMenu(0, 1);
		Engine.Run(0.1f);
		UpgradeButton engine = mgr.upgradePanelHook.transform.GetChild(0).GetComponent<UpgradeButton>();
		Assert.Equal("Purchased - 0/1", engine.total.text);
		mgr.AddUpgradesNodesMenu(0, engine._UpgradeCatagory);
		Assert.Equal(1, mgr.upgradeNodeHook.transform.childCount);
		Assert.Equal("BUY - $400", mgr.upgradeNodeHook.transform.GetChild(0).GetComponent<UpgradeNodeButton>().BuyLabel1.text);
		Assert.Empty(Engine.Errors);
	}

	// Buying a card's part debits the wallet, saves the part under its car, grade and title, and the cards
	// and stats show it bought; the grade stays until every F part is bought.
	[Fact]
	public void BuyingAnUpgradePaysForItAndSavesIt() {
		UpgradeMgr mgr = Scene();
		CashMgr.addCash(1000, false);
		OpenUpgrades();
		Buy(Card(mgr, "1_300"));
		Assert.Equal(700, CashMgr.getTotalCash());
		Assert.Equal(1, PlayerPrefs.GetInt("Rally_F_Tur"));
		Assert.Equal(300, StatsTracker.CashSpent);
		Engine.Run(2f);
		UpgradeNodeButton turbo = Card(mgr, "2_300");
		Assert.Equal(Language.Get("PURCHASED", "MAIN_MENU"), turbo.BuyLabel1.text);
		Assert.False(turbo.coinGO.activeSelf);
		Assert.Equal(2, mgr.upgradeNodeHook.transform.childCount);
		Assert.Equal(155f, mgr._CarStatsPanel.PowerBar.amountFloat, 3);
		Assert.Equal(UpgradeMgr.SPEC_MODES.UPGRADED, mgr.Cars[0].currentSpec);
		Assert.Equal(0, mgr.Cars[0].getSpec());
		Assert.Equal(FIAApproved.state.Closed, TournamentGarageMgr.instance._FIAApproved._state);
		Assert.Equal("700", TournamentGarageMgr.instance._CashButton.cashLable.text);
		Assert.Empty(Engine.Errors);
	}

	// Neither a car nor a part is bought, nor the wallet touched, when the coins fall short; a bought part is not
	// paid for twice.
	[Fact]
	public void PurchasesNeedEnoughCoins() {
		UpgradeMgr mgr = Scene();
		CashMgr.addCash(250, false);
		CarBuyMenu menu = TournamentGarageMgr.instance._CarBuyMenu;
		menu.car = mgr.Cars[1];
		menu.updateInfo();
		menu.gameObject.SendMessage("Buy");
		Assert.False(mgr.Cars[1].Purcased);

		OpenUpgrades();
		Buy(Card(mgr, "1_300"));
		Assert.Equal(0, PlayerPrefs.GetInt("Rally_F_Tur"));
		UpgradeNodeButton tires = Card(mgr, "1_200");
		Buy(tires);
		Buy(tires);
		Assert.Equal(50, CashMgr.getTotalCash());
		Assert.Equal(1, PlayerPrefs.GetInt("Rally_F_Tir"));
		Assert.Empty(Engine.Errors);
	}

	// A car gets its base values plus the bought parts' effects (the tiers baked from the car's prefab); the
	// AI's car is blended from the base car toward its highest grade in use.
	[Fact]
	public void BoughtAndBlendedUpgradesAreAppliedToCars() {
		GameObject prefab = Engine.Prefab("Car_Rally_SR2");
		prefab.AddComponent<Rigidbody>().mass = 1000f;
		prefab.AddComponent<CarDynamics>();
		prefab.AddComponent<Drivetrain>();
		prefab.AddComponent<Axles>();
		prefab.AddComponent<CarStats>();
		Resources.Register("Car_Rally_SR2", prefab);
		GameObject go = Inactive("UpgradeMgr");
		UpgradeMgr mgr = go.AddComponent<UpgradeMgr>();
		UpgradeCarNode rally = Car(mgr, "Rally", 0, 3000);
		mgr.Cars = new[] { rally };
		CarUpgradeSetup setup = Fill(rally.gameObject.AddComponent<CarUpgradeSetup>());
		Transform engine = Child(rally, "Engine").transform;
		engine.gameObject.AddComponent<UpgradeCatagory>();
		UpgradeNode turbo = Node(engine, "Turbo", UpgradeNode.Spec.F_Spec, 300, UpgradeStatEffects.StatEffects.TopSpeed, 5f);
		turbo.upgradeEffectList._list.Add(new UpgradeEffects { effects = UpgradeEffects.Effects.Drivetrain_Multiplier, EffectStrength = 0.1f });
		turbo.upgradeEffectList._list.Add(new UpgradeEffects { effects = UpgradeEffects.Effects.RigidBody_Mass, EffectStrength = -50f });
		go.SetActive(true);
		setup.FindUpgrades();
		PlayerPrefs.SetInt("Rally_F_Tur", 1);

		GameObject car1 = (GameObject)UnityEngine.Object.Instantiate(prefab);
		mgr.AppleUpgrades(car1, 0);
		Assert.Equal(1.1f, car1.GetComponent<Drivetrain>().powerMultiplier, 3);
		Assert.Equal(1.1f, car1.GetComponent<Drivetrain>().powerMultiplierTemp, 3);
		Assert.Equal(950f, car1.rigidbody.mass, 3);

		setup.FSpec.specUsed = true;
		setup.FSpec.Drivetrain_Multiplier_Target = 1.4f;
		GameObject car2 = (GameObject)UnityEngine.Object.Instantiate(prefab);
		mgr.AppleUpgradesAverage(car2, 0, 0.5f);
		Assert.Equal(1.2f, car2.GetComponent<Drivetrain>().powerMultiplier, 3);
		Assert.Empty(Engine.Errors);
	}
}
