// Stand-in for the Unity 4 engine's Debug: messages go to the console (and to Debug.Listener when set);
// the drawing helpers draw nothing.
using System;

namespace UnityEngine {
	public static class Debug {
		// Where the host or a test wants the log as well as the console: (type, message).
		public static Action<LogType, string> Listener;
		public static bool ToConsole = true;

		public static bool isDebugBuild {
			get { return true; }
		}

		static void Write(LogType type, object message) {
			string text = message == null ? "Null" : message.ToString();
			if (ToConsole) {
				Console.WriteLine((type == LogType.Log ? "" : type + ": ") + text);
			}
			if (Listener != null) {
				Listener(type, text);
			}
		}

		public static void Log(object message) {
			Write(LogType.Log, message);
		}

		public static void Log(object message, Object context) {
			Write(LogType.Log, message);
		}

		public static void LogWarning(object message) {
			Write(LogType.Warning, message);
		}

		public static void LogWarning(object message, Object context) {
			Write(LogType.Warning, message);
		}

		public static void LogError(object message) {
			Write(LogType.Error, message);
		}

		public static void LogError(object message, Object context) {
			Write(LogType.Error, message);
		}

		public static void LogException(Exception exception) {
			Write(LogType.Exception, exception);
		}

		public static void DrawLine(Vector3 start, Vector3 end) {
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color) {
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) {
		}

		public static void DrawRay(Vector3 start, Vector3 dir) {
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color) {
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) {
		}

		public static void Break() {
		}
	}

	public enum LogType {
		Error = 0,
		Assert = 1,
		Warning = 2,
		Log = 3,
		Exception = 4
	}
}
