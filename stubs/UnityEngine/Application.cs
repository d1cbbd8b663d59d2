// Stand-in for the Unity 4 engine's Application: level loading by name (done by the frame loop at the end of
// the frame: every object not kept by DontDestroyOnLoad goes, then the host's or a test's builder for that
// scene runs), the platform and language the host or a test sets, and OpenURL, which only logs.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Application {
		// The build's scene list: a level's index is its place here (unknown names are appended).
		public static readonly List<string> levels = new List<string>();
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static int targetFrameRate = -1;
		public static bool runInBackground;
		// The last address passed to OpenURL.
		public static string lastURL;

		public static string loadedLevelName { get; private set; }
		public static int loadedLevel { get; private set; }
		public static string persistentDataPath { get; private set; }

		public static string dataPath {
			get { return persistentDataPath; }
		}

		public static bool isPlaying {
			get { return true; }
		}

		public static bool isEditor {
			get { return false; }
		}

		public static bool isLoadingLevel {
			get { return Engine.pendingLevel != null; }
		}

		internal static void Reset(string dataFolder) {
			levels.Clear();
			platform = RuntimePlatform.LinuxPlayer;
			systemLanguage = SystemLanguage.English;
			targetFrameRate = -1;
			lastURL = null;
			loadedLevelName = "";
			loadedLevel = 0;
			persistentDataPath = dataFolder;
		}

		internal static void SetLoaded(string name) {
			if (!levels.Contains(name)) {
				levels.Add(name);
			}
			loadedLevelName = name;
			loadedLevel = levels.IndexOf(name);
			Time.LevelLoaded();
		}

		public static void LoadLevel(string name) {
			Engine.pendingLevel = name;
			Engine.pendingAdditive = false;
		}

		public static void LoadLevel(int index) {
			LoadLevel(levels[index]);
		}

		public static void LoadLevelAdditive(string name) {
			Engine.pendingLevel = name;
			Engine.pendingAdditive = true;
		}

		public static AsyncOperation LoadLevelAsync(string name) {
			LoadLevel(name);
			AsyncOperation op = new AsyncOperation();
			Engine.pendingOperations.Add(op);
			return op;
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string name) {
			LoadLevelAdditive(name);
			AsyncOperation op = new AsyncOperation();
			Engine.pendingOperations.Add(op);
			return op;
		}

		public static void OpenURL(string url) {
			lastURL = url;
			Debug.Log("OpenURL " + url);
		}

		public static void Quit() {
			Engine.ApplicationQuit();
		}
	}

	public class AsyncOperation : YieldInstruction, IAwaitable {
		internal bool done;

		public bool isDone {
			get { return done; }
		}

		public float progress {
			get { return done ? 1f : 0f; }
		}

		public bool allowSceneActivation = true;
	}

	public enum RuntimePlatform {
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public enum SystemLanguage {
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
	}
}
