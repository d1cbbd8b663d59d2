// The start. A Unity game has no Main: the engine loads the first scene and calls its scripts. This program
// plays the engine's part for the boot scenes only: it creates their objects with the game's own boot classes,
// runs the frame loop for a while and prints the game's log.
using System;
using UnityEngine;

static class Program {
	static void Main(string[] args) {
		float seconds = args.Length > 0 ? float.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture) : 10f;
		Engine.Reset(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "car-football"));
		Debug.Listener = null;
		Application.levels.AddRange(new string[] { "Boot", "FirstScene" });
		Engine.Scenes["FirstScene"] = BuildFirstScene;
		Application.LoadLevel("Boot");
		Engine.Scenes["Boot"] = BuildBootScene;
		string level = null;
		for (float t = 0f; t < seconds; t += 1f / 30f) {
			Engine.Frame(1f / 30f);
			if (Application.loadedLevelName != level) {
				level = Application.loadedLevelName;
				Console.WriteLine("[host] t=" + Time.realtimeSinceStartup.ToString("0.00") + "s scene \"" + level + "\" loaded");
			}
		}
		Engine.ApplicationQuit();
	}

	// Scene 0: only LoadSceneOnInit, which moves on to FirstScene.
	static void BuildBootScene() {
		new GameObject("LoadSceneOnInit").AddComponent<LoadSceneOnInit>();
	}

	// FirstScene: the objects that live for the whole session.
	static void BuildFirstScene() {
		new GameObject("PauseResume").AddComponent<PauseResume>();
	}
}
