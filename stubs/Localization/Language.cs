// Stand-in for the localization package: the current language's text is read from the game's Resources,
// Languages/<code>.txt, where a "[SHEET]" line starts a sheet and each "KEY=text" line gives one entry. A key
// that the file lacks reads as "Missing: KEY".
using System.Collections.Generic;
using UnityEngine;

public enum LanguageCode {
	EN,
	DE,
	FR,
	ES,
	IT,
	RU,
	KO,
	JA,
	ZH_Hans,
	ZH_Hant
}

public static class Language {
	// The language chosen since the game started (a new data folder, Engine.Reset, is a new start), and its text.
	static string session;
	static Dictionary<string, string> entries;

	static void Fresh() {
		if (session == Application.persistentDataPath) {
			return;
		}
		session = Application.persistentDataPath;
		Load(LanguageCode.EN);
	}

	static void Load(LanguageCode code) {
		entries = new Dictionary<string, string>();
		TextAsset file = Resources.Load("Languages/" + code) as TextAsset;
		if (file == null) {
			return;
		}
		string sheet = "";
		foreach (string raw in file.text.Split('\n')) {
			string line = raw.TrimEnd('\r');
			if (line.StartsWith("[") && line.EndsWith("]")) {
				sheet = line.Substring(1, line.Length - 2);
				continue;
			}
			int eq = line.IndexOf('=');
			if (eq > 0) {
				entries[sheet + "/" + line.Substring(0, eq)] = line.Substring(eq + 1);
			}
		}
	}

	public static void SwitchLanguage(LanguageCode code) {
		Fresh();
		Load(code);
	}

	public static string Get(string key, string sheet) {
		Fresh();
		string text;
		return entries.TryGetValue(sheet + "/" + key, out text) ? text : "Missing: " + key;
	}
}
