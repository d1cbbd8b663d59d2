// Stand-in for the Unity 4 engine's PlayerPrefs: a key/value store kept in memory, read from and written to a
// file under Application.persistentDataPath (Save, and when the application quits).
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {
	public static class PlayerPrefs {
		static Dictionary<string, object> values;

		static string FilePath {
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		/// <summary>
		/// Drops every unsaved change so the next access reads the file again; the engine's
		/// PlayerPrefs has no such call.
		/// </summary>
		internal static void Reset() {
			values = null;
		}

		// One line a key: type letter, tab, key, tab, value; keys and strings escape tabs and new lines.
		static Dictionary<string, object> Values {
			get {
				if (values != null) {
					return values;
				}
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath)) {
					foreach (string line in File.ReadAllLines(FilePath)) {
						string[] parts = line.Split('\t');
						if (parts.Length != 3) {
							continue;
						}
						string key = Unescape(parts[1]);
						switch (parts[0]) {
						case "i": values[key] = int.Parse(parts[2], CultureInfo.InvariantCulture); break;
						case "f": values[key] = float.Parse(parts[2], CultureInfo.InvariantCulture); break;
						default: values[key] = Unescape(parts[2]); break;
						}
					}
				}
				return values;
			}
		}

		static string Escape(string s) {
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s) {
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] == '\\' && i + 1 < s.Length) {
					i++;
					sb.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i] == 'r' ? '\r' : s[i]);
				} else {
					sb.Append(s[i]);
				}
			}
			return sb.ToString();
		}

		public static void Save() {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in Values) {
				string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				string value = pair.Value is float ? ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture)
					: pair.Value is int ? ((int)pair.Value).ToString(CultureInfo.InvariantCulture) : Escape((string)pair.Value);
				lines.Add(type + "\t" + Escape(pair.Key) + "\t" + value);
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, lines);
		}

		public static bool HasKey(string key) {
			return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key) {
			Values.Remove(key);
		}

		public static void DeleteAll() {
			Values.Clear();
		}

		public static void SetInt(string key, int value) {
			Values[key] = value;
		}

		public static void SetFloat(string key, float value) {
			Values[key] = value;
		}

		public static void SetString(string key, string value) {
			Values[key] = value;
		}

		public static int GetInt(string key) {
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue) {
			object v;
			return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static float GetFloat(string key) {
			return GetFloat(key, 0f);
		}

		public static float GetFloat(string key, float defaultValue) {
			object v;
			return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}

		public static string GetString(string key) {
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue) {
			object v;
			return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}
	}
}
