// Stand-in for the Facebook plugin (SPFacebook with its event listeners, the Singletone base and the plugin's
// example script): no sign-in ever succeeds, so a post ends in "post_failed"; a test can raise any event with
// dispatch.
using System.Collections.Generic;
using UnityEngine;

public delegate void EventHandlerFunction();

// One component of type T, made on its own object the first time it is asked for.
public class Singletone<T> : MonoBehaviour where T : MonoBehaviour {
	static T current;

	public static T instance {
		get {
			if (current == null) {
				current = Object.FindObjectOfType(typeof(T)) as T;
			}
			if (current == null) {
				current = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return current;
		}
	}
}

public class SPFacebook : Singletone<SPFacebook> {
	readonly Dictionary<string, List<EventHandlerFunction>> listeners = new Dictionary<string, List<EventHandlerFunction>>();

	public void addEventListener(string eventName, EventHandlerFunction handler) {
		if (!listeners.ContainsKey(eventName)) {
			listeners[eventName] = new List<EventHandlerFunction>();
		}
		listeners[eventName].Add(handler);
	}

	// Raises an event to its listeners (the plugin's own callbacks, and the hook a test uses).
	public void dispatch(string eventName) {
		if (listeners.ContainsKey(eventName)) {
			foreach (EventHandlerFunction handler in listeners[eventName].ToArray()) {
				handler();
			}
		}
	}

	// No sign-in service: the player stays signed out.
	public void Login(string scopes) {
	}

	public void PostImage(string message, Texture2D image) {
		dispatch("post_failed");
	}
}

// The plugin's example script, which the game asks whether the player is signed in.
public class FacebookUseExample : MonoBehaviour {
	public static bool IsAuntifivated;
}
