// Stand-in for the Unity 4 engine's Collision: what OnCollisionEnter/Stay/Exit tell one side about the
// other. The contact is the middle of the overlap of the two boxes, its normal pointing toward this side.
namespace UnityEngine {
	public class Collision {
		public readonly Vector3 relativeVelocity;
		public readonly Collider collider;
		public readonly ContactPoint[] contacts;

		internal Collision(Collider self, Collider other, Bounds selfBox, Bounds otherBox) {
			collider = other;
			Rigidbody a = self.attachedRigidbody, b = other.attachedRigidbody;
			relativeVelocity = (b != null ? b.velocity : Vector3.zero) - (a != null ? a.velocity : Vector3.zero);
			Vector3 lo = new Vector3(Mathf.Max(selfBox.min.x, otherBox.min.x), Mathf.Max(selfBox.min.y, otherBox.min.y), Mathf.Max(selfBox.min.z, otherBox.min.z));
			Vector3 hi = new Vector3(Mathf.Min(selfBox.max.x, otherBox.max.x), Mathf.Min(selfBox.max.y, otherBox.max.y), Mathf.Min(selfBox.max.z, otherBox.max.z));
			Vector3 depth = hi - lo;
			Vector3 away = selfBox.center - otherBox.center;
			Vector3 normal = depth.x <= depth.y && depth.x <= depth.z ? new Vector3(Physics.Sign(away.x), 0f, 0f)
				: depth.y <= depth.z ? new Vector3(0f, Physics.Sign(away.y), 0f) : new Vector3(0f, 0f, Physics.Sign(away.z));
			contacts = new ContactPoint[] { new ContactPoint((lo + hi) * 0.5f, normal, self, other) };
		}

		public Rigidbody rigidbody {
			get { return collider.attachedRigidbody; }
		}

		public Transform transform {
			get { return collider.transform; }
		}

		public GameObject gameObject {
			get { return collider.gameObject; }
		}
	}
}
