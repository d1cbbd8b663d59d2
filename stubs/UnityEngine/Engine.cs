// The frame loop of the engine stand-in: the one class that the real engine does not have. The host and the
// tests call it to advance time frame by frame (Start, FixedUpdate and physics, Update, Invoke, coroutines,
// LateUpdate, destroys, rendering messages, end-of-frame coroutines and level loads) and to reset everything
// between tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		static List<GameObject> scene = new List<GameObject>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<Invocation> invokes = new List<Invocation>();
		static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static float fixedAccumulator;
		internal static string pendingLevel;
		internal static bool pendingAdditive;
		internal static List<AsyncOperation> pendingOperations = new List<AsyncOperation>();

		// What each scene holds: the host or a test builds a scene's objects when it is loaded.
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		// Exceptions thrown by game code during messages, logged as the engine does and kept for tests.
		public static readonly List<Exception> Errors = new List<Exception>();

		class Invocation {
			public MonoBehaviour owner;
			public string method;
			public float time;
			public float rate;
		}

		// Forgets every object, asset, coroutine, key and setting, and points the saved data at dataPath
		// (a new temporary folder when null).
		public static void Reset(string dataPath = null) {
			foreach (GameObject go in SceneObjects()) {
				if (!go.destroyed && go.transform.parentField == null) {
					go.DestroyNow();
				}
			}
			scene = new List<GameObject>();
			coroutines = new List<Coroutine>();
			invokes = new List<Invocation>();
			destroys = new List<KeyValuePair<Object, float>>();
			fixedAccumulator = 0f;
			pendingLevel = null;
			pendingOperations = new List<AsyncOperation>();
			Scenes.Clear();
			Errors.Clear();
			Time.Reset();
			Input.Reset();
			Screen.Reset();
			Resources.Reset();
			Application.Reset(dataPath ?? System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N")));
			PlayerPrefs.Reset();
			Random.seed = 0;
			QualitySettings.antiAliasing = 0;
			QualitySettings.vSyncCount = 1;
			Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.DontShow);
			Handheld.StopActivityIndicator();
			LightmapSettings.lightmaps = new LightmapData[0];
			LightmapSettings.lightProbes = null;
			RenderTexture.active = null;
			Physics.gravity = new Vector3(0f, -9.81f, 0f);
		}

		// Makes a prefab: an asset that is not in the scene, so that nothing runs on it until it is instantiated.
		public static GameObject Prefab(string name) {
			return new GameObject(name, true);
		}

		public static void Run(float seconds, float deltaTime = 1f / 60f) {
			for (float t = 0f; t < seconds - 1e-5f; t += deltaTime) {
				Frame(deltaTime);
			}
		}

		public static void Frames(int count, float deltaTime = 1f / 60f) {
			for (int i = 0; i < count; i++) {
				Frame(deltaTime);
			}
		}

		public static void Frame(float deltaTime = 1f / 60f) {
			Time.BeginFrame(deltaTime);
			RunStarts();
			fixedAccumulator += Time.deltaTime;
			while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f) {
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.BeginFixed();
				CallAll("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				Resume(typeof(WaitForFixedUpdate));
				Time.EndFixed();
			}
			CallAll("Update");
			RunInvokes();
			Resume(null);
			// A script made during the frame starts before LateUpdate, as the engine's delayed start does.
			RunStarts();
			CallAll("LateUpdate");
			// Objects are destroyed after the frame's updates and before rendering and end-of-frame coroutines.
			RunDestroys();
			foreach (Camera cam in LiveComponents<Camera>()) {
				if (cam.enabled) {
					// Only these two camera messages are sent, back to back with nothing drawn
					// between them; Unity also sends OnPreCull, OnRenderObject and OnRenderImage
					// around real rendering.
					Messages.Send(cam.gameObject, "OnPreRender", null);
					Messages.Send(cam.gameObject, "OnPostRender", null);
				}
			}
			// OnGUI runs once per frame here, while Unity calls it at least twice a frame (a
			// layout pass and a repaint) and again for each input event.
			CallAll("OnGUI");
			Resume(typeof(WaitForEndOfFrame));
			LoadPendingLevel();
			Input.EndFrame();
		}

		// Sends OnApplicationPause to every running script, as the engine does when the app is backgrounded.
		public static void ApplicationPause(bool paused) {
			foreach (MonoBehaviour mb in LiveBehaviours()) {
				Messages.Call(mb, "OnApplicationPause", paused, false);
			}
		}

		public static void ApplicationQuit() {
			foreach (MonoBehaviour mb in LiveBehaviours()) {
				Messages.Call(mb, "OnApplicationQuit", null, false);
			}
			PlayerPrefs.Save();
		}

		internal static void Register(GameObject go) {
			scene.Add(go);
		}

		internal static List<GameObject> SceneObjects() {
			scene.RemoveAll(go => go.destroyed);
			return new List<GameObject>(scene);
		}

		internal static List<GameObject> Tree(GameObject root) {
			List<GameObject> list = new List<GameObject>();
			AddTree(root.transform, list);
			return list;
		}

		static void AddTree(Transform t, List<GameObject> list) {
			list.Add(t.gameObject);
			foreach (Transform child in t.children) {
				AddTree(child, list);
			}
		}

		internal static List<T> LiveComponents<T>() where T : Component {
			List<T> list = new List<T>();
			foreach (GameObject go in SceneObjects()) {
				if (!go.activeInHierarchy) {
					continue;
				}
				foreach (Component c in go.components) {
					if (c is T) {
						list.Add((T)c);
					}
				}
			}
			return list;
		}

		static List<MonoBehaviour> LiveBehaviours() {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (MonoBehaviour mb in LiveComponents<MonoBehaviour>()) {
				if (mb.live) {
					list.Add(mb);
				}
			}
			return list;
		}

		static void CallAll(string message) {
			foreach (MonoBehaviour mb in LiveBehaviours()) {
				if (mb.live && mb.started) {
					Messages.Call(mb, message, null, false);
				}
			}
		}

		static void RunStarts() {
			for (int pass = 0; pass < 10; pass++) {
				bool any = false;
				foreach (MonoBehaviour mb in LiveBehaviours()) {
					if (!mb.started && mb.live) {
						mb.started = true;
						any = true;
						Messages.Call(mb, "Start", null, false);
					}
				}
				if (!any) {
					return;
				}
			}
		}

		// Brings the scripts of a tree in line with their active and enabled flags: Awake once the object is
		// active, then OnEnable or OnDisable as they start or stop running.
		internal static void Refresh(GameObject root) {
			if (root.isAsset) {
				return;
			}
			foreach (GameObject go in Tree(root)) {
				foreach (Component c in go.components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null) {
						Refresh(mb);
					}
				}
			}
		}

		static void Refresh(MonoBehaviour mb) {
			if (mb.destroyed || mb.gameObject.isAsset) {
				return;
			}
			bool active = mb.gameObject.activeInHierarchy;
			if (active && !mb.awoken) {
				mb.awoken = true;
				Messages.Call(mb, "Awake", null, false);
			}
			bool shouldRun = mb.gameObject.activeInHierarchy && mb.enabledField && !mb.destroyed;
			if (shouldRun && !mb.live) {
				mb.live = true;
				Messages.Call(mb, "OnEnable", null, false);
			} else if (!shouldRun && mb.live) {
				mb.live = false;
				Messages.Call(mb, "OnDisable", null, false);
			}
			if (!mb.gameObject.activeInHierarchy) {
				StopCoroutines(mb, null);
			}
		}

		internal static void Added(Component c) {
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) {
				Refresh(mb);
			}
		}

		internal static void EnabledChanged(Behaviour b) {
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb != null) {
				Refresh(mb);
			}
		}

		internal static void ScheduleDestroy(Object obj, float delay) {
			destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void RunDestroys() {
			List<KeyValuePair<Object, float>> due = destroys.FindAll(d => d.Value <= Time.time);
			destroys.RemoveAll(d => d.Value <= Time.time);
			foreach (KeyValuePair<Object, float> d in due) {
				if (d.Key) {
					d.Key.DestroyNow();
				}
			}
		}

		internal static void DestroyGameObject(GameObject go) {
			List<GameObject> tree = Tree(go);
			foreach (GameObject g in tree) {
				foreach (Component c in g.components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.live) {
						mb.live = false;
						Messages.Call(mb, "OnDisable", null, false);
					}
				}
			}
			foreach (GameObject g in tree) {
				foreach (Component c in g.components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.awoken) {
						Messages.Call(mb, "OnDestroy", null, false);
					}
					c.destroyed = true;
				}
				g.destroyed = true;
			}
			if (go.transform.parentField != null) {
				go.transform.parentField.children.RemoveAll(t => ReferenceEquals(t, go.transform));
			}
			ForgetDestroyed();
		}

		internal static void DestroyComponent(Component c) {
			if (c is Transform) {
				Debug.LogError("Can't destroy Transform component of '" + c.name + "'.");
				return;
			}
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.live) {
				mb.live = false;
				Messages.Call(mb, "OnDisable", null, false);
			}
			if (mb != null && mb.awoken) {
				Messages.Call(mb, "OnDestroy", null, false);
			}
			c.destroyed = true;
			c.gameObject.components.RemoveAll(x => ReferenceEquals(x, c));
			ForgetDestroyed();
		}

		static void ForgetDestroyed() {
			scene.RemoveAll(g => g.destroyed);
			coroutines.RemoveAll(co => co.owner.destroyed);
			invokes.RemoveAll(i => i.owner.destroyed);
		}

		// Level loading, at the end of the frame in which Application.LoadLevel was called.
		static void LoadPendingLevel() {
			if (pendingLevel == null) {
				return;
			}
			string level = pendingLevel;
			bool additive = pendingAdditive;
			pendingLevel = null;
			List<AsyncOperation> operations = pendingOperations;
			pendingOperations = new List<AsyncOperation>();
			if (!additive) {
				foreach (GameObject go in SceneObjects()) {
					if (!go.destroyed && go.transform.parentField == null && !go.keepOnLoad) {
						go.DestroyNow();
					}
				}
				destroys.Clear();
			}
			Application.SetLoaded(level);
			Action build;
			if (Scenes.TryGetValue(level, out build)) {
				build();
			}
			foreach (MonoBehaviour mb in LiveBehaviours()) {
				Messages.Call(mb, "OnLevelWasLoaded", Application.loadedLevel, false);
			}
			foreach (AsyncOperation op in operations) {
				op.done = true;
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName) {
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.methodName = methodName;
			co.stack.Push(routine);
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				co.finished = true;
				return co;
			}
			Step(co);
			if (!co.finished) {
				coroutines.Add(co);
			}
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName) {
			foreach (Coroutine co in coroutines) {
				if (co.owner == owner && (methodName == null || co.methodName == methodName)) {
					co.finished = true;
				}
			}
			coroutines.RemoveAll(co => co.finished);
		}

		static void Step(Coroutine co) {
			while (co.stack.Count > 0) {
				IEnumerator top = co.stack.Peek();
				bool moved;
				try {
					moved = top.MoveNext();
				} catch (Exception e) {
					Report(e);
					co.finished = true;
					return;
				}
				if (!moved) {
					co.stack.Pop();
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator) {
					co.stack.Push((IEnumerator)current);
					continue;
				}
				co.waitingOn = current;
				co.yieldFrame = Time.frameCount;
				WaitForSeconds wait = current as WaitForSeconds;
				if (wait != null) {
					co.resumeTime = Time.time + wait.seconds;
				}
				return;
			}
			co.finished = true;
		}

		static bool Ready(Coroutine co, Type phase) {
			object w = co.waitingOn;
			if (w is WaitForEndOfFrame || w is WaitForFixedUpdate) {
				return w.GetType() == phase;
			}
			if (phase != null) {
				return false;
			}
			if (w is WaitForSeconds) {
				return Time.time >= co.resumeTime;
			}
			if (w is Coroutine) {
				return ((Coroutine)w).finished;
			}
			if (w is IAwaitable) {
				return ((IAwaitable)w).isDone;
			}
			return Time.frameCount > co.yieldFrame;
		}

		static void Resume(Type phase) {
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.finished || co.owner.destroyed) {
					continue;
				}
				if (!co.owner.gameObject.activeInHierarchy) {
					co.finished = true;
					continue;
				}
				if (Ready(co, phase)) {
					Step(co);
				}
			}
			coroutines.RemoveAll(co => co.finished || co.owner.destroyed);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate) {
			Invocation i = new Invocation();
			i.owner = owner;
			i.method = method;
			i.time = Time.time + time;
			i.rate = rate;
			invokes.Add(i);
		}

		internal static void CancelInvokes(MonoBehaviour owner, string method) {
			invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method) {
			return invokes.Exists(i => i.owner == owner && (method == null || i.method == method));
		}

		static void RunInvokes() {
			foreach (Invocation i in invokes.ToArray()) {
				if (!invokes.Contains(i) || i.owner.destroyed || Time.time < i.time) {
					continue;
				}
				if (i.rate > 0f) {
					i.time += i.rate;
				} else {
					invokes.Remove(i);
				}
				if (i.owner.gameObject.activeInHierarchy) {
					Messages.Call(i.owner, i.method, null, true);
				}
			}
		}

		internal static void Report(Exception e) {
			if (e is TargetInvocationException && e.InnerException != null) {
				e = e.InnerException;
			}
			Errors.Add(e);
			Debug.LogException(e);
		}

		static readonly Dictionary<string, Type> typesByName = new Dictionary<string, Type>();

		internal static Type FindType(string name) {
			Type found;
			if (typesByName.TryGetValue(name, out found)) {
				return found;
			}
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				foreach (Type t in SafeTypes(a)) {
					if (t.Name == name && typeof(Component).IsAssignableFrom(t)) {
						found = t;
					}
				}
			}
			typesByName[name] = found;
			return found;
		}

		static Type[] SafeTypes(Assembly a) {
			try {
				return a.GetTypes();
			} catch (ReflectionTypeLoadException e) {
				return Array.FindAll(e.Types, t => t != null);
			}
		}
	}

	// Calls script methods by name, as the engine's messages and SendMessage do.
	internal static class Messages {
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> cache = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

		static MethodInfo[] Methods(Type type, string name) {
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo[] found;
			if (!cache.TryGetValue(key, out found)) {
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
					foreach (MethodInfo m in t.GetMethods(Flags | BindingFlags.DeclaredOnly)) {
						if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) {
							list.Add(m);
						}
					}
				}
				found = list.ToArray();
				cache[key] = found;
			}
			return found;
		}

		static MethodInfo Pick(Type type, string name, object value, out object[] args) {
			MethodInfo noArgs = null;
			MethodInfo oneArg = null;
			foreach (MethodInfo m in Methods(type, name)) {
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) {
					if (noArgs == null) {
						noArgs = m;
					}
				} else if (oneArg == null && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) {
					oneArg = m;
				}
			}
			if (oneArg != null && (value != null || noArgs == null)) {
				args = new object[] { value };
				return oneArg;
			}
			args = null;
			return noArgs;
		}

		// Calls the named method on one script; a method that returns IEnumerator runs as a coroutine unless
		// the caller wants the enumerator itself. Returns what the method returned.
		internal static object Call(MonoBehaviour target, string name, object value, bool returnEnumerator) {
			object[] args;
			MethodInfo m = Pick(target.GetType(), name, value, out args);
			if (m == null) {
				return null;
			}
			object result;
			try {
				result = m.Invoke(target, args);
			} catch (Exception e) {
				Engine.Report(e);
				return null;
			}
			if (!returnEnumerator && result is IEnumerator && !target.destroyed && target.gameObject.activeInHierarchy) {
				target.StartCoroutine((IEnumerator)result);
			}
			return result;
		}

		// Sends a message to every script of an active object; true when one of them has the method.
		internal static bool Send(GameObject go, string name, object value) {
			if (!go.activeInHierarchy) {
				return false;
			}
			bool received = false;
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) {
					continue;
				}
				object[] args;
				if (Pick(mb.GetType(), name, value, out args) != null) {
					received = true;
					Call(mb, name, value, false);
				}
			}
			return received;
		}
	}
}
