// Stand-in for the Unity 4 engine's ContactPoint: one point of a Collision.
namespace UnityEngine {
	public struct ContactPoint {
		public readonly Vector3 point;
		public readonly Vector3 normal;
		public readonly Collider thisCollider;
		public readonly Collider otherCollider;

		internal ContactPoint(Vector3 point, Vector3 normal, Collider thisCollider, Collider otherCollider) {
			this.point = point;
			this.normal = normal;
			this.thisCollider = thisCollider;
			this.otherCollider = otherCollider;
		}
	}
}
