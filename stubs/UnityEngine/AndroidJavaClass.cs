// Stand-in for the Unity 4 engine's AndroidJavaClass: a Java class reached by name for its statics (see
// AndroidJavaObject).
namespace UnityEngine {
	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {
		}
	}
}
