// Stand-in for the Unity 4 engine's AndroidJavaObject: there is no Java here, so every call is only
// written down in calls (what the host or a test reads), and a static Java field is a stand-in object too.
using System.Collections.Generic;

namespace UnityEngine {
	public class AndroidJavaObject {
		public static readonly List<string> calls = new List<string>();
		readonly string className;

		public AndroidJavaObject(string className, params object[] args) : this(className) {
			calls.Add("new " + className + "(" + string.Join(", ", args) + ")");
		}

		internal AndroidJavaObject(string className) {
			this.className = className;
		}

		public void Call(string methodName, params object[] args) {
			calls.Add(className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		public T GetStatic<T>(string fieldName) {
			calls.Add(className + "." + fieldName);
			object value = typeof(T) == typeof(AndroidJavaObject) ? new AndroidJavaObject(className + "." + fieldName) : null;
			return value == null ? default(T) : (T)value;
		}

		public override string ToString() {
			return className;
		}
	}
}
