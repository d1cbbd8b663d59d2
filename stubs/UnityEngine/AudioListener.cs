// Stand-in for the Unity 4 engine's AudioListener: the scene's ears (nothing is heard).
namespace UnityEngine {
	public class AudioListener : Behaviour {
	}
}
