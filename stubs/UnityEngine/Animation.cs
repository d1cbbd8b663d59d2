// Stand-in for the Unity 4 engine's Animation component (the game only reaches it through the shortcut).
namespace UnityEngine {
	public class Animation : Behaviour {
	}
}
