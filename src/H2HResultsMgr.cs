using UnityEngine;

/// <summary>
/// Keeps the head-to-head round history: one H2HResult child per round played. It survives scene
/// loads, so a rematch adds to the same list; a second copy brought in by a later load removes
/// itself.
/// </summary>
public class H2HResultsMgr : MonoBehaviour {

	static H2HResultsMgr instance;

	public GameObject ResultPrefab;

	void Awake() {
		if (instance && instance != this) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}
}
