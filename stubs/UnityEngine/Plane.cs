// Stand-in for the Unity 4 engine's Plane value type.

namespace UnityEngine {
	public struct Plane {
		Vector3 _normal;
		float _distance;

		public Plane(Vector3 inNormal, Vector3 inPoint) {
			_normal = inNormal.normalized;
			_distance = -Vector3.Dot(_normal, inPoint);
		}

		public Vector3 normal { get { return _normal; } set { _normal = value; } }
		public float distance { get { return _distance; } set { _distance = value; } }

		// enter is negative when the plane is behind the ray, and 0 when the ray runs along it.
		public bool Raycast(Ray ray, out float enter) {
			float a = Vector3.Dot(ray.direction, _normal);
			float num = -Vector3.Dot(ray.origin, _normal) - _distance;
			if (Mathf.Approximately(a, 0f)) {
				enter = 0f;
				return false;
			}
			enter = num / a;
			return enter > 0f;
		}
	}
}
