using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Base of every test: a fresh engine with its saved data in a new temporary folder.
public abstract class GameTest {
	protected GameTest() {
		Debug.ToConsole = false;
		Engine.Reset();
	}

	// Builds an object as a scene holds it: components and fields are set before Awake runs, on activation.
	protected static GameObject Inactive(string name) {
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}
}
