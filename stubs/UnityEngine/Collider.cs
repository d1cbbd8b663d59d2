// Stand-in for the Unity 4 engine's Collider: the enabled and trigger flags, the body it belongs to, and a
// world-space box (from the transform) that Physics uses for trigger overlaps, contacts and raycasts.
namespace UnityEngine {
	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;

		// The Rigidbody on this object or the nearest parent.
		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body != null) {
						return body;
					}
				}
				return null;
			}
		}

		// The box around the collider in world space; a plain collider is the unit cube of its transform.
		internal virtual Bounds WorldBounds() {
			return Box(Vector3.zero, Vector3.one);
		}

		protected Bounds Box(Vector3 center, Vector3 size) {
			Matrix4x4 m = transform.localToWorldMatrix;
			Bounds b = new Bounds(m.MultiplyPoint3x4(center), Vector3.zero);
			for (int i = 0; i < 8; i++) {
				Vector3 corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
				b.Encapsulate(m.MultiplyPoint3x4(center + Vector3.Scale(corner, size)));
			}
			return b;
		}
	}
}
