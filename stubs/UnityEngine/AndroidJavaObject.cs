// Stand-in for the Unity 4 engine's AndroidJavaObject: there is no Java here, so a Java class is the
// stand-in class of the same full name in this library (an Android plugin's), when there is one; calls to
// any other class do nothing.
using System;
using System.Reflection;

namespace UnityEngine {
	public class AndroidJavaObject {
		readonly Type type;
		readonly object instance;

		public AndroidJavaObject(string className, params object[] args) {
			type = typeof(AndroidJavaObject).Assembly.GetType(className);
			if (type != null && !(this is AndroidJavaClass)) {
				instance = Activator.CreateInstance(type, args);
			}
		}

		public void Call(string methodName, params object[] args) {
			if (instance != null) {
				type.GetMethod(methodName).Invoke(instance, args);
			}
		}

		public T GetStatic<T>(string fieldName) {
			FieldInfo field = type != null ? type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static) : null;
			return field != null ? (T)field.GetValue(null) : default(T);
		}
	}
}
