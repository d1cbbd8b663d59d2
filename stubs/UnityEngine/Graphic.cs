// Stand-in for the Unity 4 engine's UnityEngine.UI namespace, which one game file names in a using line
// and nothing calls: its base UI element only.
namespace UnityEngine.UI {
	public abstract class Graphic : MonoBehaviour {
	}
}
