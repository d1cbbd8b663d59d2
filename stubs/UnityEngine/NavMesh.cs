// Stand-in for the Unity 4 engine's NavMesh: the whole world is walkable, so the nearest nav-mesh point to
// a position is the position itself. Layers are the engine's built-in ones.
namespace UnityEngine {
	public static class NavMesh {
		static readonly string[] layers = { "Default", "Not Walkable", "Jump" };

		public static int GetNavMeshLayerFromName(string layerName) {
			return System.Array.IndexOf(layers, layerName);
		}

		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int allowedMask) {
			hit = new NavMeshHit();
			hit.position = sourcePosition;
			hit.normal = Vector3.up;
			hit.hit = (allowedMask & 1) != 0;
			return hit.hit;
		}
	}
}
