/*
 * Tests the tournament garage manager. A shared builder wires the manager to stub panels, a
 * message dialog, a camera controller, three manufacturers and a registered rally car, then
 * returns it after two frames. Each test drives it by messages, direct calls and engine time, and
 * checks its menu state, touch lock, car swap and challenge start. The challenge test resets the
 * static match settings it changes.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GarageTests : GameTest {
	/// <summary>
	/// Makes a new named object with one T on it and returns that component, so each field gets its
	/// own object in one call.
	/// </summary>
	static T Part<T>(string name) where T : Component {
		return new GameObject(name).AddComponent<T>();
	}

	/// <summary>
	/// Returns a colour animator whose object also carries a sprite, as both standings cover fields
	/// get.
	/// </summary>
	static UIColorAnimator Cover(string name) {
		UIColorAnimator cover = Part<UIColorAnimator>(name);
		cover.gameObject.AddComponent<UISprite>();
		return cover;
	}

	// The garage scene's manager with the panels that its car menu, dealer and dialogs reach, and those that set adds.
	internal static TournamentGarageMgr Garage(System.Action<TournamentGarageMgr> set = null) {
		// Registers the rally car prefab under its name before anything below is activated.
		Resources.Register("Car_Rally_SR2", Engine.Prefab("Car_Rally_SR2"));
		// Built inactive so the hook is assigned before the dots component becomes active.
		GameObject dots = Inactive("UIDots");
		UIDots uiDots = dots.AddComponent<UIDots>();
		uiDots.hook = Part<UIGrid>("DotHook").transform;
		dots.SetActive(true);

		GameObject message = Inactive("GarageMessage");
		GarageMessage garageMessage = message.AddComponent<GarageMessage>();
		garageMessage.MessageField = Part<UILabel>("Message");
		garageMessage.MessageTitleField = Part<UILabel>("Title");
		garageMessage.ButtonTitleField = Part<UILabel>("Button");
		garageMessage.ButtonTitleField2 = Part<UILabel>("Button2");
		garageMessage._cover = Part<UISprite>("Cover");
		message.SetActive(true);

		// The manager stays inactive until every field below is filled, so its start-up runs
		// against the full set of references.
		GameObject go = Inactive("TournamentGarageMgr");
		TournamentGarageMgr tgm = go.AddComponent<TournamentGarageMgr>();
		tgm.BackTrans = new GameObject("Back").transform;
		tgm.SelectTrans = new GameObject("Select").transform;
		tgm.SelectLabel = Part<UILabel>("SelectLabel");
		tgm.MainPanel = new GameObject("MainPanel").transform;
		tgm.CarMenuTrans = new GameObject("CarMenu").transform;
		tgm.CarHook = new GameObject("CarHook").transform;
		tgm.manfactHook = Part<UITable>("Manufacturers").transform;
		tgm.CarListHook = Part<UITable>("CarList").transform;
		tgm.GUIDisable = Part<BoxCollider>("GUIDisable").gameObject;
		tgm.StandingsCover = Cover("StandingsCover");
		tgm.StandingsCoverVin = Cover("StandingsCoverVin");
		tgm._Message = garageMessage;
		tgm._TopBarTitle = Part<TopBarTitle>("Title");
		tgm._TopBarTitle.label = Part<UILabel>("TitleLabel");
		tgm.Menu_CareerMain = Part<DisableList>("CareerMain");
		tgm.Menu_CareerMain.list = new GameObject[] { new GameObject("CareerButtons") };
		tgm._GarageCameraController = Inactive("GarageCamera").AddComponent<GarageCameraController>();
		tgm._GarageCameraController.mainCamera = Part<Camera>("MainCamera");
		tgm._ManufacturerLists = Part<ManufacturerLists>("Lists");
		tgm._ManufacturerLists.Manufacturers = new Manufacturer[] { new Manufacturer(), new Manufacturer(), new Manufacturer() };
		// Runs while the object is still inactive, so a test can add or replace fields before the
		// manager starts.
		if (set != null) {
			set(tgm);
		}
		go.SetActive(true);
		// Two frames let the activation and first updates finish before the test begins.
		Engine.Frames(2);
		return tgm;
	}

	[Fact]
	public void CarMenuAndDealerStepBackToMain() {
		TournamentGarageMgr tgm = Garage();
		GameObject careerButtons = tgm.Menu_CareerMain.list[0];
		tgm.gameObject.SendMessage("CarMenu");
		Assert.Equal(TournamentGarageMgr.MenuState.CarsMenuOpen, tgm._MenuState);
		Assert.False(careerButtons.activeSelf);
		// The dealer waits until the car menu has slid in.
		tgm.gameObject.SendMessage("BuyCarMenu");
		Assert.Equal(TournamentGarageMgr.MenuState.CarsMenuOpen, tgm._MenuState);
		// One second lets the car menu finish sliding in, so the second BuyCarMenu opens the
		// manufacturer list.
		Engine.Run(1f);
		tgm.gameObject.SendMessage("BuyCarMenu");
		Assert.Equal(TournamentGarageMgr.MenuState.CarsManFacOpen, tgm._MenuState);
		Assert.Equal("SELECT MANUFACTURE", tgm._TopBarTitle.label.text);
		// A back press straight after opening is ignored; after two more seconds the same press
		// returns to the car menu.
		tgm.BackButtonCallBack();
		Assert.Equal(TournamentGarageMgr.MenuState.CarsManFacOpen, tgm._MenuState);
		Engine.Run(2f);
		tgm.BackButtonCallBack();
		Assert.Equal(TournamentGarageMgr.MenuState.CarsMenuOpen, tgm._MenuState);
		Engine.Run(1f);
		tgm.BackButtonCallBack();
		Engine.Run(1f);
		Assert.Equal(TournamentGarageMgr.MenuState.Main, tgm._MenuState);
		Assert.True(careerButtons.activeSelf);
		// Returning to main puts the main panel back at the origin and re-enables the career
		// buttons.
		Assert.Equal(Vector3.zero, tgm.MainPanel.localPosition);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MessageLocksTouchUntilClosed() {
		TournamentGarageMgr tgm = Garage();
		tgm._Message.Show("Title", "Text");
		// Showing the message turns on the touch-blocking collider, and only Hide turns it off
		// again.
		Assert.True(tgm.GUIDisable.collider.enabled);
		Engine.Run(1f);
		// Shown again while open, it slides out and in again, touch still locked.
		tgm._Message.Show();
		Engine.Run(2f);
		Assert.Equal(GarageMessage.state.Open, tgm._Message._state);
		Assert.True(tgm.GUIDisable.collider.enabled);
		tgm._Message.Hide();
		Engine.Run(1f);
		Assert.False(tgm.GUIDisable.collider.enabled);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SwapReplacesTheShownCar() {
		TournamentGarageMgr tgm = Garage();
		Resources.Register("Car_Muscle_SR2", Engine.Prefab("Car_Muscle_SR2"));
		// Swaps to car 3 and lets the old car be destroyed; the spawn is not done in the same call
		// but after two frames.
		tgm.swapCarNumber = 3;
		tgm.destroy = true;
		tgm.SwapCarNow();
		Assert.False(tgm.CarSpawnDone);
		Engine.Frames(2);
		Assert.True(tgm.CarSpawnDone);
		Assert.Equal(3, tgm.currentCarNumber);
		Assert.Equal(1, tgm.CarHook.childCount);
		// Exactly one child under the hook and its name starts with the muscle prefab's name, so
		// the rally car was replaced.
		Assert.StartsWith("Car_Muscle_SR2", tgm.CarHook.GetChild(0).name);
	}

	// The challenge menu's start button picks the node and the garage sets up the match and loads the stadium.
	[Fact]
	public void StartChallengeLoadsItsStadium() {
		// Checked below to hold exactly these two scene names, in this order.
		List<string> loads = BootTests.Record("Empty", "MatchScene_Stadium_Dock_Night");
		LoadingScreen screen = Program.BuildLoadingScreen();
		TournamentGarageMgr tgm = Garage();
		tgm._TextureMaker = Inactive("TextureMaker").AddComponent<TextureMakerNew>();
		GameObject node = Engine.Prefab("C1S1N1");
		Challenge challenge = node.AddComponent<Challenge>();
		challenge._ChallengeStyle = Challenge.ChallengeStyle.Waypoint;
		challenge._Stadiums = Challenge.Stadiums.Docks_Night;
		Resources.Register("ChallengeNodes/C1S1N1", node);
		GameObject cards = new GameObject("Cards");
		// The tag lets the card manager be found by tag rather than by reference.
		cards.tag = "ChallengeCardMgr";
		cards.AddComponent<ChallengeCardMgr>();
		GameObject go = Inactive("ChallengeMgr");
		ChallengeMgr challenges = go.AddComponent<ChallengeMgr>();
		challenges.currentCard = Inactive("Card").AddComponent<ChallengeCard>();
		go.SetActive(true);
		Engine.Frame();
		go.SendMessage("StartChallenge", go);
		// Six seconds cover the fades and both scene loads.
		Engine.Run(6f);
		Assert.Equal(new[] { "Empty", "MatchScene_Stadium_Dock_Night" }, loads);
		Assert.Equal(1, MatchSettings.MatchType);
		Assert.Same(node, MatchSettings._ChallengeSetup);
		Assert.Equal(-1, CarSetupSettings.car2_Type);
		Assert.Equal(1, PlayerPrefs.GetInt("PlayedChallenge"));
		Assert.Empty(Engine.Errors);
		// Resets the statics set by starting the challenge, so later tests begin from defaults.
		MatchSettings.ResetSetting();
		CarSetupSettings.car2_Type = 0;
	}
}
