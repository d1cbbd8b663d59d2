// The start. A Unity game has no Main: the engine loads the first scene and calls its scripts. This program
// plays the engine's part for the boot scenes only: it creates their objects with the game's own boot classes,
// runs the frame loop for a while and prints the game's log.
using System;
using UnityEngine;

public static class Program {
	static void Main(string[] args) {
		float seconds = args.Length > 0 ? float.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture) : 10f;
		Engine.Reset(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "car-football"));
		Debug.Listener = null;
		// The build's scene list: the menu is scene 3 (MainMenuMgr.sceneNumber). Only the boot scenes have objects.
		Application.levels.AddRange(new string[] { "Boot", "FirstScene", "Empty", "Menus_Main" });
		Engine.Scenes["FirstScene"] = BuildFirstScene;
		Engine.Scenes["Empty"] = delegate { };
		Engine.Scenes["Menus_Main"] = delegate { };
		Application.LoadLevel("Boot");
		Engine.Scenes["Boot"] = BuildBootScene;
		string level = null;
		float cover = 0f;
		for (float t = 0f; t < seconds; t += 1f / 30f) {
			Engine.Frame(1f / 30f);
			if (Application.loadedLevelName != level) {
				level = Application.loadedLevelName;
				Console.WriteLine("[host] t=" + Time.realtimeSinceStartup.ToString("0.00") + "s scene \"" + level + "\" loaded");
			}
			LoadingScreen screen = LoadingScreen.instance;
			if (screen != null && (screen.coverMatAlpha == 0f || screen.coverMatAlpha >= 2f) && screen.coverMatAlpha != cover) {
				cover = screen.coverMatAlpha;
				Console.WriteLine("[host] t=" + Time.realtimeSinceStartup.ToString("0.00") + "s loading cover " + (cover > 0f ? "shown" : "cleared"));
			}
		}
		Engine.ApplicationQuit();
	}

	// Scene 0: only LoadSceneOnInit, which moves on to FirstScene.
	public static void BuildBootScene() {
		new GameObject("LoadSceneOnInit").AddComponent<LoadSceneOnInit>();
	}

	// FirstScene: the language, the quality settings, HOTween, the loading screen and pause handling, which live
	// for the whole session, and LoadMainMenu, which sends the game on to the menu through the loading screen.
	public static void BuildFirstScene() {
		new GameObject("SetLang").AddComponent<SetLang>();
		new GameObject("QualityMgr").AddComponent<QualityMgr>();
		new GameObject("AA_Picker").AddComponent<AA_Picker>();
		new GameObject("HOTweenStarter").AddComponent<HOTweenStarter>();
		new GameObject("PauseResume").AddComponent<PauseResume>();
		BuildLoadingScreen();
		new GameObject("LoadMainMenu").AddComponent<LoadMainMenu>();
	}

	// The loading screen as its scene holds it: a camera with the spare audio listener, the cover and the spinning
	// ring drawn with their own materials, and a panel with the tip table. The tips are what its Setup() fills in.
	public static LoadingScreen BuildLoadingScreen() {
		GameObject go = new GameObject("LoadingScreen");
		go.SetActive(false);
		LoadingScreen screen = go.AddComponent<LoadingScreen>();
		GameObject cam = Child(go, "Camera");
		screen._camera = cam.AddComponent<Camera>();
		screen.listener = cam.AddComponent<AudioListener>();
		screen.coverRender = Quad(go, "Cover");
		screen.ringRender = Quad(go, "Ring");
		screen.ringTransform = screen.ringRender.transform;
		screen.panel = Child(go, "Panel").AddComponent<UIPanel>();
		screen.table = Child(screen.panel.gameObject, "Table").AddComponent<UITable>();
		screen.firstLine = Child(screen.table.gameObject, "1_FirstLine").AddComponent<UILabel>();
		screen.secondLine = Child(screen.table.gameObject, "2_SecondLine").AddComponent<UILabel>();
		screen.loadingText = Child(screen.table.gameObject, "3_Loading").AddComponent<UILabel>();
		screen.Setup();
		go.SetActive(true);
		return screen;
	}

	static GameObject Child(GameObject parent, string name) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	static Renderer Quad(GameObject parent, string name) {
		Renderer renderer = Child(parent, name).AddComponent<MeshRenderer>();
		renderer.material = new Material(Shader.Find("Loading/" + name));
		return renderer;
	}
}
