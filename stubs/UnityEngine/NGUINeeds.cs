// Stand-ins for engine types that the NGUI stand-in (stubs/NGUI) needs and the engine stand-in does not have yet.
namespace UnityEngine {
	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size;
	}

	public class Material : Object {
	}

	public class Shader : Object {
	}

	public struct RaycastHit {
		public Vector3 point;
	}
}
