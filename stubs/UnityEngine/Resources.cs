// Stand-in for the Unity 4 engine's Resources: assets that the host or a test registers (prefabs are engine
// assets like scenes and are not written), text files under the game's Resources folder as TextAsset, and
// pictures there as blank placeholder textures.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public static class Resources {
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly string[] textTypes = { ".txt", ".xml", ".bytes", ".json", ".csv" };
		static readonly string[] pictureTypes = { ".png", ".jpg", ".jpeg", ".tga", ".psd" };
		// The folder that holds the game's Resources (copied beside the build).
		public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

		internal static void Reset() {
			assets.Clear();
		}

		// Registers what Resources.Load(path) returns, as a build's Resources folder would hold it.
		public static void Register(string path, Object asset) {
			GameObject go = asset as GameObject;
			if (go != null && !go.isAsset) {
				throw new ArgumentException("A registered prefab must be made with Engine.Prefab.");
			}
			assets[path] = asset;
		}

		public static Object Load(string path) {
			Object found;
			if (assets.TryGetValue(path, out found)) {
				return found;
			}
			found = LoadFile(path);
			if (found != null) {
				assets[path] = found;
			}
			return found;
		}

		public static Object Load(string path, Type systemTypeInstance) {
			Object found = Load(path);
			return found != null && systemTypeInstance.IsInstanceOfType(found) ? found : null;
		}

		public static T Load<T>(string path) where T : Object {
			return Load(path, typeof(T)) as T;
		}

		static Object LoadFile(string path) {
			string basePath = Path.Combine(root, path);
			foreach (string ext in textTypes) {
				if (File.Exists(basePath + ext)) {
					TextAsset text = new TextAsset(File.ReadAllBytes(basePath + ext));
					text.name = Path.GetFileName(path);
					return text;
				}
			}
			foreach (string ext in pictureTypes) {
				if (File.Exists(basePath + ext)) {
					Texture2D picture = new Texture2D(2, 2);
					picture.name = Path.GetFileName(path);
					return picture;
				}
			}
			return null;
		}

		public static Object[] FindObjectsOfTypeAll(Type type) {
			List<Object> found = new List<Object>();
			foreach (Object asset in assets.Values) {
				if (type.IsInstanceOfType(asset)) {
					found.Add(asset);
				}
			}
			foreach (GameObject go in Engine.SceneObjects()) {
				if (type.IsInstanceOfType(go)) {
					found.Add(go);
				}
				foreach (Component c in go.components) {
					if (type.IsInstanceOfType(c)) {
						found.Add(c);
					}
				}
			}
			return Object.TypedArray(found, type);
		}

		public static AsyncOperation UnloadUnusedAssets() {
			AsyncOperation op = new AsyncOperation();
			op.done = true;
			return op;
		}

		public static void UnloadAsset(Object assetToUnload) {
		}
	}

	public class TextAsset : Object {
		readonly byte[] data;

		public TextAsset() : this(new byte[0]) {
		}

		internal TextAsset(byte[] data) {
			this.data = data;
		}

		public string text {
			get { return System.Text.Encoding.UTF8.GetString(data); }
		}

		public byte[] bytes {
			get { return data; }
		}
	}
}
