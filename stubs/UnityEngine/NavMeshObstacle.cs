// Stand-in for the Unity 4 engine's NavMeshObstacle: an object that agents would steer around.
namespace UnityEngine {
	public class NavMeshObstacle : Behaviour {
	}
}
