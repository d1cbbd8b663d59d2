// Stand-in for the Unity 4 engine's NavMeshAgent: walks straight toward its destination at its speed, on
// each physics step, facing the way it goes (the whole world counts as nav mesh).
namespace UnityEngine {
	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		public float stoppingDistance;
		Vector3 target;
		bool hasPath;

		public Vector3 destination {
			get { return hasPath ? target : transform.position; }
			set {
				target = value;
				hasPath = true;
			}
		}

		internal void Step(float dt) {
			if (!enabled || !hasPath) {
				return;
			}
			Vector3 to = target - transform.position;
			float distance = to.magnitude;
			if (distance <= stoppingDistance) {
				return;
			}
			float move = Mathf.Min(speed * dt, distance - stoppingDistance);
			transform.position += to / distance * move;
			if (to.x != 0f || to.z != 0f) {
				transform.rotation = Quaternion.LookRotation(new Vector3(to.x, 0f, to.z));
			}
		}
	}
}
