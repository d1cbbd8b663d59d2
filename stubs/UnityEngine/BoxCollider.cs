// Stand-in for the Unity 4 engine's BoxCollider: a box of the given centre and size in local space.
namespace UnityEngine {
	public class BoxCollider : Collider {
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override Bounds WorldBounds() {
			return Box(center, size);
		}
	}
}
