// Stand-in for the Unity 4 engine's Rigidbody: keeps velocity and spin, which Physics.Step applies to the
// transform on each fixed step (with gravity and drag); forces change the velocity at once, by ForceMode.
// Torque is divided by the mass (no inertia tensor), and there is no collision response.
namespace UnityEngine {
	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic;

		public void AddForce(Vector3 force) {
			AddForce(force, ForceMode.Force);
		}

		public void AddForce(Vector3 force, ForceMode mode) {
			velocity += Change(force, mode);
		}

		public void AddRelativeForce(Vector3 force, ForceMode mode) {
			AddForce(transform.TransformDirection(force), mode);
		}

		public void AddTorque(Vector3 torque) {
			angularVelocity += Change(torque, ForceMode.Force);
		}

		public void AddTorque(float x, float y, float z) {
			AddTorque(new Vector3(x, y, z));
		}

		public void AddRelativeTorque(float x, float y, float z) {
			AddTorque(transform.TransformDirection(new Vector3(x, y, z)));
		}

		public void AddForceAtPosition(Vector3 force, Vector3 position) {
			AddForce(force);
			AddTorque(Vector3.Cross(position - transform.position, force));
		}

		Vector3 Change(Vector3 f, ForceMode mode) {
			if (isKinematic) {
				return Vector3.zero;
			}
			switch (mode) {
				case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
				case ForceMode.Impulse: return f / mass;
				case ForceMode.VelocityChange: return f;
				default: return f * (Time.fixedDeltaTime / mass);
			}
		}

		// One fixed step of motion: gravity, drag, then the move and the turn.
		internal void Step(float dt) {
			if (isKinematic) {
				return;
			}
			if (useGravity) {
				velocity += Physics.gravity * dt;
			}
			velocity *= Mathf.Max(0f, 1f - drag * dt);
			angularVelocity *= Mathf.Max(0f, 1f - angularDrag * dt);
			transform.position += velocity * dt;
			float speed = angularVelocity.magnitude;
			if (speed > 0f) {
				transform.rotation = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, angularVelocity / speed) * transform.rotation;
			}
		}
	}

	public enum ForceMode {
		Force = 0,
		Impulse = 1,
		VelocityChange = 2,
		Acceleration = 5
	}
}
