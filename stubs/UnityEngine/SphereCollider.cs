// Stand-in for the Unity 4 engine's SphereCollider: a sphere of the given local centre and radius, scaled
// by the largest axis of the transform; Physics tests the box around it.
namespace UnityEngine {
	public class SphereCollider : Collider {
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		internal override Bounds WorldBounds() {
			Vector3 s = transform.lossyScale;
			float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * r));
		}
	}
}
