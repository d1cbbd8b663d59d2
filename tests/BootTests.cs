using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The boot and the loading screen.
public class BootTests : GameTest {
	// Records the scenes loaded, in order.
	public static List<string> Record(params string[] scenes) {
		List<string> loads = new List<string>();
		foreach (string scene in scenes) {
			string name = scene;
			Engine.Scenes[name] = () => loads.Add(name);
		}
		return loads;
	}

	// Boot scene → FirstScene → "Menus_Main" behind the loading screen; pause handling lives on.
	[Fact]
	public void BootReachesTheMainMenuThroughTheLoadingScreen() {
		List<string> loads = Record("Empty", "Menus_Main");
		Engine.Scenes["FirstScene"] = Program.BuildFirstScene;
		Program.BuildBootScene();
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
		Program.BuildLoadingScreen();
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

	// The cover and a tip come up, "Empty" then the scene load, the cover goes and the tip advances. A
	// second call while loading is a mistake the screen checks for: it is only logged.
	[Fact]
	public void LoadNewLevelLoadsEmptyThenTheSceneBehindTheCover() {
		PlayerPrefs.SetInt("loadingInfoCount", 1);
		List<string> loads = Record("Empty", "X", "Y");
		LoadingScreen screen = Program.BuildLoadingScreen();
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
		LoadingScreen screen = Program.BuildLoadingScreen();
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
		LoadingScreen screen = Program.BuildLoadingScreen();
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
