using System.Collections.Generic;
using UnityEngine;
using Xunit;

// J01 boot and J02 loading screen.
public class BootTests : GameTest {
	// The loading screen as FirstScene holds it (host/Program.cs builds the same): camera and spare listener,
	// cover and ring with their materials, the tip table; the tips are what its Setup() fills in.
	public static LoadingScreen LoadingScreenInScene() {
		GameObject go = Inactive("LoadingScreen");
		LoadingScreen screen = go.AddComponent<LoadingScreen>();
		screen._camera = go.AddComponent<Camera>();
		screen.listener = go.AddComponent<AudioListener>();
		screen.coverRender = Child(go, "Cover").AddComponent<MeshRenderer>();
		screen.coverRender.material = new Material(Shader.Find("Cover"));
		screen.ringRender = Child(go, "Ring").AddComponent<MeshRenderer>();
		screen.ringRender.material = new Material(Shader.Find("Ring"));
		screen.panel = Child(go, "Panel").AddComponent<UIPanel>();
		screen.table = Child(go, "Table").AddComponent<UITable>();
		screen.firstLine = Child(screen.table.gameObject, "1").AddComponent<UILabel>();
		screen.secondLine = Child(screen.table.gameObject, "2").AddComponent<UILabel>();
		screen.loadingText = Child(screen.table.gameObject, "3").AddComponent<UILabel>();
		screen.Setup();
		go.SetActive(true);
		return screen;
	}

	// Records the scenes loaded, in order.
	public static List<string> Record(params string[] scenes) {
		List<string> loads = new List<string>();
		foreach (string scene in scenes) {
			string name = scene;
			Engine.Scenes[name] = () => loads.Add(name);
		}
		return loads;
	}

	// J01: boot scene → FirstScene → "Menus_Main" behind the loading screen; pause handling lives on.
	[Fact]
	public void BootReachesTheMainMenuThroughTheLoadingScreen() {
		List<string> loads = Record("Empty", "Menus_Main");
		Engine.Scenes["FirstScene"] = () => {
			new GameObject("HOTweenStarter").AddComponent<HOTweenStarter>();
			new GameObject("PauseResume").AddComponent<PauseResume>();
			LoadingScreenInScene();
			new GameObject("LoadMainMenu").AddComponent<LoadMainMenu>();
		};
		new GameObject("Boot").AddComponent<LoadSceneOnInit>();
		Engine.Frames(2);
		Assert.Equal("FirstScene", Application.loadedLevelName);
		Engine.Run(6f);

		Assert.Equal(new[] { "Empty", "Menus_Main" }, loads);
		Assert.Equal("Menus_Main", Application.loadedLevelName);
		Assert.Equal(0f, LoadingScreen.instance.coverMatAlpha);
		Assert.False(LoadingScreen.instance._camera.enabled);
		Engine.ApplicationPause(true);
		Assert.Equal(0f, Time.timeScale);
		Engine.ApplicationPause(false);
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Engine.Errors);
	}

	// Beta builds show the beta GUI instead of loading; LoadEmpty goes to "Empty" only.
	[Fact]
	public void LoadMainMenuBetaShowsItsGuiAndLoadEmptyStaysEmpty() {
		List<string> loads = Record("Empty", "Menus_Main");
		LoadingScreenInScene();
		GameObject go = Inactive("LoadMainMenu");
		LoadMainMenu beta = go.AddComponent<LoadMainMenu>();
		beta.Beta = true;
		beta.betaGUI = Engine.Prefab("BetaGUI");
		go.SetActive(true);
		Engine.Run(6f);
		Assert.Empty(loads);
		Assert.NotNull(GameObject.Find("BetaGUI(Clone)"));

		GameObject empty = Inactive("LoadMainMenu");
		empty.AddComponent<LoadMainMenu>().LoadEmpty = true;
		empty.SetActive(true);
		Engine.Run(6f);
		Assert.Equal(new[] { "Empty", "Empty" }, loads);
	}

	// J02: the cover and a tip come up, "Empty" then the scene load, the cover goes and the tip advances. A
	// second call while loading is a mistake the screen checks for: it is only logged.
	[Fact]
	public void LoadNewLevelLoadsEmptyThenTheSceneBehindTheCover() {
		PlayerPrefs.SetInt("loadingInfoCount", 1);
		List<string> loads = Record("Empty", "X", "Y");
		LoadingScreen screen = LoadingScreenInScene();
		Engine.Frame();
		screen.LoadNewLevel("X");
		screen.LoadNewLevel("Y");
		Engine.Run(1.4f);
		Assert.True(screen._camera.enabled);
		Assert.Equal(Language.Get("MESSAGE_1_1", "LOADING_SCREEN"), screen.firstLine.text);
		Assert.False(screen.secondLine.gameObject.activeSelf);
		Assert.Empty(loads);

		Engine.Run(5f);
		Assert.Equal(new[] { "Empty", "X" }, loads);
		Assert.Equal(0f, screen.coverMatAlpha);
		Assert.False(screen._camera.enabled);
		Assert.Equal(2, PlayerPrefs.GetInt("loadingInfoCount"));
		Assert.Empty(Engine.Errors);
	}

	// The interstitial after a load: only into the garage scene, without a purchase, past career stage 6 and
	// once the refresh time has passed.
	[Fact]
	public void InterstitialFollowsALoadIntoTheGarageOnlyWithoutPurchase() {
		Application.levels.AddRange(new[] { "Boot", "FirstScene", "Empty", "Menus_Main", "Menu_TournamentView" });
		Assert.Equal(4, TournamentGarageMgr.SceneNumber);
		PlayerPrefs.SetInt("careerStage", 7);
		PlayerPrefs.SetInt("IAPDONE", 1);
		Chartboost.TestCacheInterstitial("Default");
		LoadingScreen screen = LoadingScreenInScene();
		screen.timer = RemoteSettings.CBRefreshTime + 1f;
		Engine.Frame();
		screen.LoadNewLevel("Menu_TournamentView");
		Engine.Run(6f);
		Assert.True(Chartboost.hasInterstitial("Default"));

		PlayerPrefs.SetInt("IAPDONE", 0);
		screen.LoadNewLevel("Menus_Main");
		Engine.Run(6f);
		Assert.True(Chartboost.hasInterstitial("Default"));
		screen.LoadNewLevel("Menu_TournamentView");
		Engine.Run(6f);
		Assert.False(Chartboost.hasInterstitial("Default"));
		Assert.InRange(screen.timer, 0f, 3f);
	}

	// ReLoadScene reloads the scene once; repeats are ignored until the scene has loaded.
	[Fact]
	public void ReLoadSceneIgnoresRepeatsUntilTheSceneHasLoaded() {
		List<string> loads = Record("Match");
		LoadingScreen screen = LoadingScreenInScene();
		Application.LoadLevel("Match");
		Engine.Frame();
		screen.ReLoadScene();
		screen.ReLoadScene();
		Engine.Frame();
		screen.ReLoadScene();
		Engine.Frame();
		Assert.Equal(new[] { "Match", "Match", "Match" }, loads);
	}
}
