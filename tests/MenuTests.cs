/*
 * Each test builds the main menu through Menu as an inactive hierarchy, adds anything extra, and
 * then activates it so the components start with every field already set. The tests then drive the
 * menu with SendMessage calls and simulated time, and check PlayerPrefs, transforms, the camera
 * mask and panel states. Button and Buttons wire menu buttons onto options panels. Tap gets past
 * the tap-to-start screen. Every test ends by requiring that Engine.Errors is empty.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The main menu, its panels and extras, the graphics and language options, deleting save data.
public class MenuTests : GameTest {
	// A menu button as the scenes hold it (no colour or scale targets), under an inactive parent.
	static MenuButton Button(GameObject parent, string name) {
		GameObject go = Child(parent, name);
		// This two-argument method cannot call itself with one argument, so this is the
		// one-argument Button overload. The label is added afterwards because the tests read
		// careerButton.label.text.
		MenuButton button = Button(go);
		button.label = go.AddComponent<UILabel>();
		return button;
	}

	// Fills every MenuButton field of an options panel with a button named after it, sending function to the panel.
	static void Buttons(MonoBehaviour panel, string function) {
		// GetFields with no binding flags returns only public fields, so every public MenuButton
		// field gets a button, including ones a test never uses.
		foreach (System.Reflection.FieldInfo f in panel.GetType().GetFields()) {
			if (f.FieldType == typeof(MenuButton)) {
				// Each button is a child of the panel and is named after its field, so the panel's
				// own field and the object's name match.
				MenuButton button = Button(panel.gameObject, f.Name);
				// OnClick on a button sends Function to the panel itself. The language test relies
				// on this to reach SelectLang; the graphics test passes null and sends its
				// messages directly.
				button._MenuButtonMessage.target = panel.gameObject;
				button._MenuButtonMessage.Function = function;
				f.SetValue(panel, button);
			}
		}
	}

	// Menus_Main's manager with the panels it drives; root is inactive until the test starts the scene.
	internal static MainMenuMgr Menu(GameObject root) {
		// The root is still inactive, so none of these components start until the test activates
		// the root.
		MainMenuMgr menu = root.AddComponent<MainMenuMgr>();
		menu.MainCamera = Child(root, "Camera").AddComponent<Camera>();
		// The panel test expects the mask to drop to 0 while a panel covers the menu and to come
		// back to this same 5.
		menu.MainCamera.cullingMask = 5;
		menu.MainMenuBar = Child(root, "MainMenuBar").transform;
		menu.MusicMgrTrans = Child(root, "MusicMgr").transform;
		menu.BackTrans = Child(root, "Back").transform;
		menu.StartText = Child(root, "StartText");
		menu.StartText.AddComponent<UILabel>();
		menu.coverSprite = Child(root, "Cover").AddComponent<UISprite>();
		menu._MainOptions = Child(root, "Options").AddComponent<MainOptions>();
		menu.DeleteOption = Child(root, "DeleteOptions").AddComponent<MainOptions>();
		menu.careerButton = Button(root, "Career");
		// The LoadXML object is created outside root, so activating the menu does not activate it.
		menu.xmler = Inactive("LoadXML").AddComponent<LoadXML>();
		menu._tab = Child(root, "NewsTab").AddComponent<NewsTab>();
		menu.news = Child(root, "News").AddComponent<NewPanel>();
		menu.news.TitleTrans = Child(root, "NewsTitle").transform;
		// The MusicCard is not kept in a local because the extras test reaches it through
		// MusicCard.instance.
		Child(root, "MusicCard").AddComponent<MusicCard>().titleTrans = Child(root, "MusicTitle").transform;
		CreditsPanel credits = Child(root, "Credits").AddComponent<CreditsPanel>();
		credits.panel = credits.gameObject.AddComponent<UIPanel>();
		return menu;
	}

	static void Tap() {
		// The key is held for exactly one frame, so it counts as one press.
		Input.SetKey("space", true);
		Engine.Frame();
		Input.SetKey("space", false);
	}

	// First launch, tap to start, then head-to-head.
	[Fact]
	public void TapToStartThenH2HSetsTheModeAndLoadsTheGarage() {
		// These are set to non-zero values so the test can see the H2H message reset them to 0.
		PlayerPrefs.SetInt("H2HSetup", 2);
		PlayerPrefs.SetInt("PlayedChallenge", 1);
		// The list records each scene load, and the test compares it with these two names at the
		// end.
		List<string> loads = BootTests.Record("Empty", "Menu_TournamentView");
		Program.BuildLoadingScreen();
		GameObject root = Inactive("MainMenuMgr");
		MainMenuMgr menu = Menu(root);
		root.SetActive(true);
		Engine.Run(1f);
		Assert.Equal(1, PlayerPrefs.GetInt("FirstLoad"));
		Assert.Equal(1, PlayerPrefs.GetInt("GO_TR"));
		// Before any tap, the menu bar waits 180 units below its place.
		Assert.Equal(Vector3.down * 180, menu.MainMenuBar.localPosition);

		Tap();
		Engine.Run(1.5f);
		// After the tap and 1.5 s, the bar has slid up to zero.
		Assert.Equal(Vector3.zero, menu.MainMenuBar.localPosition);
		// careerStage was never set, so the career button shows the first-launch text.
		Assert.Equal("START HERE", menu.careerButton.label.text);
		root.SendMessage("H2H");
		Assert.Equal(1, PlayerPrefs.GetInt("H2HMode"));
		Assert.Equal(0, PlayerPrefs.GetInt("H2HSetup"));
		Assert.Equal(0, PlayerPrefs.GetInt("PlayedChallenge"));
		Assert.Equal(1, PlayerPrefs.GetInt("GarageType"));
		// The 6 s give the loading screen time to pass through Empty and on to the garage scene.
		Engine.Run(6f);
		Assert.Equal(new[] { "Empty", "Menu_TournamentView" }, loads);
		Assert.Empty(Engine.Errors);
	}

	// A panel opens behind the cover, which then hides the menu scene, and back shows the menu again;
	// back from the delete panel returns to the options (also after the credits were seen), and so does deleting.
	[Fact]
	public void PanelsOpenBehindTheCoverAndBackRestoresTheMenu() {
		// A stage of 9 makes the later deleteAll visible as a reset to 0.
		PlayerPrefs.SetInt("careerStage", 9);
		GameObject root = Inactive("MainMenuMgr");
		MainMenuMgr menu = Menu(root);
		// DeleteAll sits on root, so the deleteAll message sent to root reaches it.
		root.AddComponent<DeleteAll>();
		root.SetActive(true);
		Engine.Run(1f);
		root.SendMessage("Credits");
		Engine.Run(3f);
		// With a panel open, the menu camera draws nothing (mask 0), the cover turns opaque white
		// and the back button slides to zero.
		Assert.Equal(0, menu.MainCamera.cullingMask);
		Assert.Equal(Color.white, menu.coverSprite.color);
		Assert.Equal(Vector3.zero, menu.BackTrans.localPosition);
		root.SendMessage("BackButtonCallBack");
		Engine.Run(2f);
		Assert.Equal(5, menu.MainCamera.cullingMask);
		Assert.Equal(Color.clear, menu.coverSprite.color);
		// Back parks the back button 200 units to the left again.
		Assert.Equal(Vector3.left * 200, menu.BackTrans.localPosition);
		Assert.Equal(Vector3.zero, menu.MainMenuBar.localPosition);

		root.SendMessage("Options");
		Engine.Run(2f);
		root.SendMessage("DeleteDataMenu");
		Engine.Run(2f);
		// Opening the delete panel closes the options panel.
		Assert.Equal(MainOptions.state.Open, menu.DeleteOption._state);
		Assert.Equal(MainOptions.state.Closed, menu._MainOptions._state);
		root.SendMessage("BackButtonCallBack");
		Engine.Run(2f);
		Assert.Equal(MainOptions.state.Open, menu._MainOptions._state);
		// Returning to the options keeps the back button shown and the menu camera blank, because
		// a panel is still open.
		Assert.Equal(Vector3.zero, menu.BackTrans.localPosition);
		Assert.Equal(0, menu.MainCamera.cullingMask);
		root.SendMessage("DeleteDataMenu");
		Engine.Run(2f);
		root.SendMessage("deleteAll");
		Engine.Run(2f);
		// Deleting resets careerStage and, like back, returns from the delete panel to the
		// options.
		Assert.Equal(0, PlayerPrefs.GetInt("careerStage"));
		Assert.Equal(MainOptions.state.Closed, menu.DeleteOption._state);
		Assert.Equal(MainOptions.state.Open, menu._MainOptions._state);

		root.SendMessage("BackButtonCallBack");
		Engine.Run(2f);
		Assert.Equal(5, menu.MainCamera.cullingMask);
		// Only this second back leaves the options and restores the menu scene.
		Assert.Equal(MainOptions.state.Closed, menu._MainOptions._state);
		Assert.Equal(Vector3.left * 200, menu.BackTrans.localPosition);
		Assert.Empty(Engine.Errors);
	}

	// Menu extras: music waits for the menu bar to stop sliding; the plus button shows an interstitial; the
	// team links and the cross-promotion card open their addresses.
	[Fact]
	public void ExtrasOpenMusicTheAdAndTheLinks() {
		GameObject root = Inactive("MainMenuMgr");
		Menu(root);
		GameObject card = Child(root, "Badlands");
		DevInfoButton dev = card.AddComponent<DevInfoButton>();
		dev.devString = "Badlands";
		dev.devLabel = Child(card, "Dev").AddComponent<UILabel>();
		dev.titleLabel = Child(card, "Title").AddComponent<UILabel>();
		dev.icon_Texture = Child(card, "Icon").AddComponent<UITexture>();
		root.SetActive(true);
		Engine.Run(1f);
		Tap();
		root.SendMessage("MusicMgr");
		// A press while the menu bar is still sliding after the tap is ignored.
		Assert.False(MusicCard.instance.Open);
		Engine.Run(1.5f);
		root.SendMessage("MusicMgr");
		// After the 1.5 s slide has finished, the same message opens the music card.
		Assert.True(MusicCard.instance.Open);

		// A test interstitial is cached first, so the plus button has one to show, and showing it
		// consumes the cache.
		Chartboost.TestCacheInterstitial("Default");
		root.SendMessage("PlusButton");
		Assert.False(Chartboost.hasInterstitial("Default"));
		root.SendMessage("debug2");
		// Application.lastURL records the last address the game opened.
		Assert.Equal("https://twitter.com/lee_example", Application.lastURL);
		dev.Show();
		Engine.Run(1f);
		Assert.Equal(DevInfoButton.state.Open, dev._state);
		// Show fills the labels from the entry matching devString; after 1 s the card is open.
		Assert.Equal("Frogmind", dev.devLabel.text);
		dev.Press();
		Assert.Equal("market://details?id=com.frogmind.badland", Application.lastURL);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// The option handlers read the chosen value from the sender's name, "0" or "1".
	/// </summary>
	static GameObject Named(string name) {
		return new GameObject(name);
	}

	// The option buttons (named "0", "1") save the settings; anti-aliasing, the paint texture size, the car
	// shader and the shadows follow them.
	[Fact]
	public void GraphicsOptionsSaveAndApplyAntiAliasingTexturesAndShaders() {
		GameObject picker = new GameObject("AA_Picker");
		picker.AddComponent<AA_Picker>();
		// Anti-aliasing starts at 0 once the picker has started.
		Assert.Equal(0, QualitySettings.antiAliasing);
		GameObject maker = Inactive("TextureCreator");
		// The texture maker is given its camera before activation, so TextureMakerNew.instance
		// exists when the options change the texture size.
		maker.AddComponent<TextureMakerNew>()._camera = maker.AddComponent<Camera>();
		maker.SetActive(true);
		GameObject root = Inactive("GraphicOptions");
		GraphicOptions options = root.AddComponent<GraphicOptions>();
		Buttons(options, null);
		root.SetActive(true);
		Engine.Frame();

		root.SendMessage("AASet", Named("1"));
		Assert.Equal(1, PlayerPrefs.GetInt("GO_AA"));
		// Choosing button 1 saves 1, sets anti-aliasing to 2 and highlights AA_On.
		Assert.Equal(2, QualitySettings.antiAliasing);
		Assert.True(options.AA_On.Hightlighted);
		root.SendMessage("TextureResSet", Named("0"));
		Assert.Equal(0, PlayerPrefs.GetInt("GO_TR"));
		// Texture size option 0 makes the team paint target 256 wide.
		Assert.Equal(256, TextureMakerNew.instance.target_Team1_1X.width);
		root.SendMessage("ShadowsSet", Named("0"));
		// Shadow button 0 is saved as 1 under GO_SO, and with that value the car's ShadowSpawner
		// later spawns nothing.
		Assert.Equal(1, PlayerPrefs.GetInt("GO_SO"));
		root.SendMessage("ShaderSet", Named("1"));
		Assert.Equal(1, PlayerPrefs.GetInt("GO_SQ"));

		Material low = new Material(Shader.Find("Car/Low"));
		// The loader builds this resource path from carName "Rally" and the GO_SQ value of 1 saved
		// above.
		Resources.Register("CarShaders/Rally_low", low);
		GameObject car = Inactive("Car");
		car.AddComponent<MeshRenderer>();
		car.AddComponent<CarShaderLoader>().carName = "Rally";
		ShadowSpawner shadow = car.AddComponent<ShadowSpawner>();
		car.SetActive(true);
		Engine.Frames(3);
		Assert.Same(low.shader, car.renderer.material.shader);
		Assert.Null(shadow.spawnedObject);
		Assert.Empty(Engine.Errors);
	}

	// A language button switches the text, swaps in the dynamic font and relabels; the next start keeps it.
	[Fact]
	public void ChosenLanguageSwapsFontsRelabelsAndIsKeptForTheNextStart() {
		Application.systemLanguage = SystemLanguage.English;
		SetLang.NeedDynamic = false;
		UIFont font = new GameObject("Font").AddComponent<UIFont>();
		GameObject atlas = Engine.Prefab("Font_2X_Dynamic");
		UIFont dynamicFont = atlas.AddComponent<UIFont>();
		// The dynamic font is found under this resource name when a language needs it.
		Resources.Register("Font_2X_Dynamic", atlas);
		GameObject loader = Inactive("FontLoader");
		FontLoader fonts = loader.AddComponent<FontLoader>();
		fonts.targetFont = font;
		fonts._2XAtlas = "Font_2X";
		fonts.shouldLoadAlt = true;
		loader.SetActive(true);
		GameObject text = Inactive("Title");
		UILabel label = text.AddComponent<UILabel>();
		text.AddComponent<LocalizedLabel>().labelKey = "TITLE";
		text.SetActive(true);
		// The label is emptied so the relabel on a language change can be seen.
		label.text = "";

		GameObject root = Inactive("LangSelector");
		LangSelector selector = root.AddComponent<LangSelector>();
		Buttons(selector, "SelectLang");
		root.SetActive(true);
		Engine.Frame();
		selector.Italian.gameObject.SendMessage("OnClick");
		// Italian and then Japanese are picked; only the last choice is saved and highlighted.
		selector.Japanese.gameObject.SendMessage("OnClick");

		Assert.Equal("ja", PlayerPrefs.GetString("LANG"));
		Assert.Equal(1, PlayerPrefs.GetInt("LANG_SET"));
		Assert.True(selector.Japanese.Hightlighted);
		Assert.False(selector.Italian.Hightlighted);
		// Japanese swaps the dynamic font in as the target font's replacement.
		Assert.Same(dynamicFont, font.replacement);
		Assert.Equal(Language.Get("TITLE", "MAIN_MENU"), label.text);

		SetLang.NeedDynamic = false;
		// A fresh SetLang reads the saved "ja" and sets NeedDynamic again, as the next start
		// would.
		Inactive("SetLang").AddComponent<SetLang>().gameObject.SetActive(true);
		Assert.True(SetLang.NeedDynamic);
		Assert.Empty(Engine.Errors);
	}
}
