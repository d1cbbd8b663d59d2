// Stand-in for the Unity 4 engine's NavMeshHit: what NavMesh.SamplePosition found.
namespace UnityEngine {
	public struct NavMeshHit {
		public Vector3 position;
		public Vector3 normal;
		public float distance;
		public bool hit;
	}
}
