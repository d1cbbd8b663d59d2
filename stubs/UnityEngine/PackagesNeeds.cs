// Engine members that the stand-ins of the outside packages need and the engine stand-in does not have yet: the
// Rigidbody values CarDynamics drives, and AndroidJavaObject/AndroidJavaClass, where a Java class stands for the
// stand-in class of the same full name in this library, if there is one (else calls do nothing).
using System;
using System.Reflection;

namespace UnityEngine {
	public partial class Rigidbody {
		public float mass = 1f;
		public Vector3 velocity;
	}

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
			FieldInfo f = type != null ? type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static) : null;
			return f != null ? (T)f.GetValue(null) : default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {
		}
	}
}
