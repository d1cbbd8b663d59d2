// Stand-in for the Unity 4 engine's GameObject: active flags, tag and layer, components, the Find family and
// SendMessage / BroadcastMessage / SendMessageUpwards by reflection.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfField = true;
		internal bool keepOnLoad;
		// An asset (a prefab that the host or a test registers) is not part of the scene: nothing runs on it.
		internal bool isAsset;
		Transform transformField;

		/// <summary>
		/// Any string is taken as a tag in this stub; Unity rejects a tag that is not defined in
		/// the tag manager.
		/// </summary>
		public string tag = "Untagged";
		/// <summary>
		/// Any number is taken here; Unity logs an error for a layer outside 0 to 31.
		/// </summary>
		public int layer;
		public bool isStatic;

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) : this(name, false) {
		}

		public GameObject(string name, params Type[] components) : this(name) {
			foreach (Type t in components) {
				AddComponent(t);
			}
		}

		internal GameObject(string name, bool asset) {
			this.name = name;
			isAsset = asset;
			transformField = new Transform();
			transformField.Attach(this);
			if (!asset) {
				Engine.Register(this);
			}
		}

		public Transform transform {
			get { return transformField; }
		}

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return activeSelfField; }
		}

		public bool activeInHierarchy {
			get {
				if (destroyed || isAsset) {
					return false;
				}
				for (Transform t = transformField; t != null; t = t.parentField) {
					if (!t.gameObject.activeSelfField) {
						return false;
					}
				}
				return true;
			}
		}

		public bool active {
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value) {
			if (value == activeSelfField) {
				return;
			}
			activeSelfField = value;
			Engine.Refresh(this);
		}

		public void SetActiveRecursively(bool state) {
			SetTree(transformField, state);
			Engine.Refresh(this);
		}

		static void SetTree(Transform t, bool state) {
			t.gameObject.activeSelfField = state;
			foreach (Transform child in t.children) {
				SetTree(child, state);
			}
		}

		public bool CompareTag(string tag) {
			return this.tag == tag;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType) {
			foreach (object attr in componentType.GetCustomAttributes(typeof(RequireComponent), true)) {
				RequireComponent req = (RequireComponent)attr;
				foreach (Type needed in new Type[] { req.m_Type0, req.m_Type1, req.m_Type2 }) {
					if (needed != null && GetComponent(needed) == null) {
						AddComponent(needed);
					}
				}
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			Cloner.InitSerialized(c, 0);
			c.Attach(this);
			Engine.Added(c);
			return c;
		}

		public Component AddComponent(string className) {
			return AddComponent(Engine.FindType(className));
		}

		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components) {
				if (type.IsInstanceOfType(c)) {
					return c;
				}
			}
			return null;
		}

		public Component GetComponent(string type) {
			foreach (Component c in components) {
				if (c.GetType().Name == type) {
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>() where T : Component {
			List<T> found = new List<T>();
			foreach (Component c in components) {
				if (c is T) {
					found.Add((T)c);
				}
			}
			return found.ToArray();
		}

		public Component[] GetComponents(Type type) {
			List<Component> found = new List<Component>();
			foreach (Component c in components) {
				if (type.IsInstanceOfType(c)) {
					found.Add(c);
				}
			}
			return (Component[])TypedArray(found, type);
		}

		public T GetComponentInChildren<T>() where T : Component {
			return (T)GetComponentInChildren(typeof(T));
		}

		public Component GetComponentInChildren(Type type) {
			foreach (Component c in GetComponentsInChildren(type, false)) {
				return c;
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component {
			List<T> found = new List<T>();
			foreach (Component c in GetComponentsInChildren(typeof(T), includeInactive)) {
				found.Add((T)c);
			}
			return found.ToArray();
		}

		public Component[] GetComponentsInChildren(Type type) {
			return GetComponentsInChildren(type, false);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive) {
			List<Component> found = new List<Component>();
			Collect(transformField, type, includeInactive, found);
			return (Component[])TypedArray(found, type);
		}

		static void Collect(Transform t, Type type, bool includeInactive, List<Component> found) {
			if (!includeInactive && !t.gameObject.activeInHierarchy && !t.gameObject.isAsset) {
				return;
			}
			foreach (Component c in t.gameObject.components) {
				if (type.IsInstanceOfType(c)) {
					found.Add(c);
				}
			}
			foreach (Transform child in t.children) {
				Collect(child, type, includeInactive, found);
			}
		}

		public void SendMessage(string methodName) {
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value) {
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options) {
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			if (!Messages.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public void BroadcastMessage(string methodName) {
			BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, object parameter) {
			BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options) {
			BroadcastMessage(methodName, null, options);
		}

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) {
			bool received = false;
			foreach (GameObject go in Engine.Tree(this)) {
				received |= Messages.Send(go, methodName, parameter);
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
			}
		}

		public void SendMessageUpwards(string methodName) {
			SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessageUpwards(string methodName, object value) {
			SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessageUpwards(string methodName, SendMessageOptions options) {
			SendMessageUpwards(methodName, null, options);
		}

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) {
			bool received = false;
			for (Transform t = transformField; t != null; t = t.parentField) {
				received |= Messages.Send(t.gameObject, methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessageUpwards " + methodName + " has no receiver!");
			}
		}

		public static GameObject Find(string name) {
			string path = name.TrimStart('/');
			string[] parts = path.Split('/');
			foreach (GameObject go in Engine.SceneObjects()) {
				if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) {
					continue;
				}
				Transform t = go.transform;
				bool match = true;
				for (int i = parts.Length - 2; i >= 0 && match; i--) {
					t = t.parentField;
					match = t != null && t.name == parts[i];
				}
				if (match && (!name.StartsWith("/") || t.parentField == null)) {
					return go;
				}
			}
			return null;
		}

		public static GameObject FindWithTag(string tag) {
			return FindGameObjectWithTag(tag);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>
		/// A tag that is not defined gives an empty array here (and null from FindGameObjectWithTag
		/// and FindWithTag), unlike Unity, which throws a UnityException.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.SceneObjects()) {
				if (go.activeInHierarchy && go.tag == tag) {
					found.Add(go);
				}
			}
			return found.ToArray();
		}

		internal override Object CloneAsset() {
			throw new InvalidOperationException();
		}

		internal override void DestroyNow() {
			if (!destroyed) {
				Engine.DestroyGameObject(this);
			}
		}

		public Rigidbody rigidbody {
			get { return GetComponent<Rigidbody>(); }
		}

		public Collider collider {
			get { return GetComponent<Collider>(); }
		}

		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}

		public Camera camera {
			get { return GetComponent<Camera>(); }
		}

		public Light light {
			get { return GetComponent<Light>(); }
		}

		public AudioSource audio {
			get { return GetComponent<AudioSource>(); }
		}

		public Animation animation {
			get { return GetComponent<Animation>(); }
		}

		public ParticleSystem particleSystem {
			get { return GetComponent<ParticleSystem>(); }
		}

		public ParticleEmitter particleEmitter {
			get { return GetComponent<ParticleEmitter>(); }
		}
	}

	public enum SendMessageOptions {
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}
}
