using System;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Base of every test: a fresh engine with its saved data in a new temporary folder; and the helpers that build a
// scene's objects and prefabs.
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

	// A child object of parent: a part of a prefab (itself an asset) or of a scene object.
	protected static GameObject Child(Component parent, string name, bool asset = false) {
		GameObject go = asset ? Engine.Prefab(name) : new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	protected static GameObject Child(GameObject parent, string name, bool asset = false) {
		return Child(parent.transform, name, asset);
	}

	// A child holding T.
	protected static T Add<T>(Component parent, string name, bool asset = false) where T : Component {
		return Child(parent, name, asset).AddComponent<T>();
	}

	// Gives each empty field of part that holds an object, a transform or an engine or NGUI component what its scene
	// or prefab holds there: a child named after the field (an asset in a prefab) with that component. The game's
	// own parts named in game get one too, filled in turn.
	protected static T Fill<T>(T part, bool asset = false, params Type[] game) where T : Component {
		foreach (FieldInfo f in part.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			Type t = f.FieldType;
			bool own = Array.IndexOf(game, t) >= 0;
			bool engine = typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t.Assembly == typeof(Object).Assembly;
			if (f.GetValue(part) as Object != null || t != typeof(GameObject) && !engine && !own) {
				continue;
			}
			GameObject go = Child(part, f.Name, asset);
			Component c = t == typeof(GameObject) || t == typeof(Transform) ? go.transform : go.AddComponent(t);
			f.SetValue(part, t == typeof(GameObject) ? go : own ? Fill(c, asset, game) : (object)c);
		}
		return part;
	}

	// A prefab (an asset) holding T, filled.
	protected static GameObject Prefab<T>(string name, params Type[] game) where T : Component {
		GameObject go = Engine.Prefab(name);
		Fill(go.AddComponent<T>(), true, game);
		return go;
	}

	// A scene object holding T: filled, set as the scene sets it, then started.
	protected static T Panel<T>(string name, Action<T> set = null, params Type[] game) where T : Component {
		GameObject go = Inactive(name);
		T part = Fill(go.AddComponent<T>(), false, game);
		if (set != null) {
			set(part);
		}
		go.SetActive(true);
		return part;
	}

	// A menu button that sends function to target when clicked.
	protected static MenuButton Button(GameObject go, GameObject target = null, string function = null) {
		MenuButton button = go.AddComponent<MenuButton>();
		button._MenuButtonMessage.target = target;
		button._MenuButtonMessage.Function = function;
		return button;
	}

	// A scene object named after its tag.
	protected static GameObject Tagged(string tag) {
		GameObject go = new GameObject(tag);
		go.tag = tag;
		return go;
	}

	// A key pressed for one frame.
	protected static void Tap(string key) {
		Input.SetKey(key, true);
		Engine.Frame();
		Input.SetKey(key, false);
		Engine.Frame();
	}

	// A goal's trigger: goal 1 is team 1's own goal.
	protected static Transform Goal(string tag, float x) {
		GameObject go = Tagged(tag);
		go.transform.position = new Vector3(x, 0f, 0f);
		go.transform.localScale = new Vector3(2f, 4f, 8f);
		go.AddComponent<BoxCollider>().isTrigger = true;
		go.AddComponent<goalTrigger>();
		return go.transform;
	}

	protected static TournamentTeams Team(string name, bool player = false) {
		TournamentTeams team = new GameObject(name).AddComponent<TournamentTeams>();
		team.name_long = name;
		team.playersTeam = player;
		return team;
	}

	// A tournament's fixture by round and place.
	protected static TournamentMatch Fixture(Tournament cup, int round, int number) {
		return cup._MatchSchedule[round].transform.GetChild(number).GetComponent<TournamentMatch>();
	}
}
