// Stand-in for the Unity 4 engine's Physics: the frame loop calls Step on each fixed step, which moves the
// bodies (and the nav-mesh agents) and sends the trigger and collision messages of overlapping collider
// boxes, with no collision response. Raycasts test the ray against the collider boxes.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Physics {
		public const int DefaultRaycastLayers = -5;
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		// The pairs of colliders that touched at the last step, by their ids.
		static Dictionary<long, Touching> touching = new Dictionary<long, Touching>();
		static int steps;

		class Touching {
			public Collider a;
			public Collider b;
			public bool trigger;
			public int step;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
			return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers);
		}

		// The nearest collider box on the ray within distance whose layer is in layerMask; a box that holds
		// the ray's origin is not hit, as in the engine.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) {
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider c in Engine.LiveComponents<Collider>()) {
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) {
					continue;
				}
				Bounds b = c.WorldBounds();
				float d;
				if (b.Contains(ray.origin) || !b.IntersectRay(ray, out d) || d > distance || (found && d >= hitInfo.distance)) {
					continue;
				}
				found = true;
				hitInfo.collider = c;
				hitInfo.distance = d;
				hitInfo.point = ray.GetPoint(d);
				hitInfo.normal = FaceNormal(b, hitInfo.point);
			}
			return found;
		}

		// The outward normal of the box face nearest to a point on its surface.
		static Vector3 FaceNormal(Bounds b, Vector3 p) {
			Vector3 q = p - b.center;
			Vector3 e = b.extents;
			float dx = e.x - Mathf.Abs(q.x), dy = e.y - Mathf.Abs(q.y), dz = e.z - Mathf.Abs(q.z);
			if (dx <= dy && dx <= dz) {
				return new Vector3(Sign(q.x), 0f, 0f);
			}
			return dy <= dz ? new Vector3(0f, Sign(q.y), 0f) : new Vector3(0f, 0f, Sign(q.z));
		}

		internal static float Sign(float f) {
			return f < 0f ? -1f : 1f;
		}

		internal static void Step(float deltaTime) {
			steps++;
			foreach (Rigidbody body in Engine.LiveComponents<Rigidbody>()) {
				body.Step(deltaTime);
			}
			foreach (NavMeshAgent agent in Engine.LiveComponents<NavMeshAgent>()) {
				agent.Step(deltaTime);
			}
			List<Collider> colliders = Engine.LiveComponents<Collider>().FindAll(c => c.enabled);
			List<KeyValuePair<Collider, Bounds>> boxes = new List<KeyValuePair<Collider, Bounds>>();
			foreach (Collider c in colliders) {
				boxes.Add(new KeyValuePair<Collider, Bounds>(c, c.WorldBounds()));
			}
			for (int i = 0; i < boxes.Count; i++) {
				for (int j = i + 1; j < boxes.Count; j++) {
					Collider a = boxes[i].Key, b = boxes[j].Key;
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					bool trigger = a.isTrigger || b.isTrigger;
					// Triggers need a body on one side, contacts a moving body; parts of one body never touch.
					if ((ra == null && rb == null) || ReferenceEquals(ra, rb) || !boxes[i].Value.Intersects(boxes[j].Value)) {
						continue;
					}
					if (!trigger && (ra == null || ra.isKinematic) && (rb == null || rb.isKinematic)) {
						continue;
					}
					long key = a.instanceID < b.instanceID ? ((long)a.instanceID << 32) | (uint)b.instanceID : ((long)b.instanceID << 32) | (uint)a.instanceID;
					Touching t;
					bool entered = !touching.TryGetValue(key, out t);
					if (entered) {
						t = new Touching { a = a, b = b, trigger = trigger };
						touching[key] = t;
					}
					t.step = steps;
					Notify(t, entered ? "Enter" : "Stay", boxes[i].Value, boxes[j].Value);
				}
			}
			foreach (KeyValuePair<long, Touching> pair in new List<KeyValuePair<long, Touching>>(touching)) {
				Touching t = pair.Value;
				if (t.step == steps) {
					continue;
				}
				touching.Remove(pair.Key);
				// A collider that went away or was switched off leaves without a message, as in the engine.
				if (t.a && t.b && t.a.enabled && t.b.enabled && t.a.gameObject.activeInHierarchy && t.b.gameObject.activeInHierarchy) {
					Notify(t, "Exit", t.a.WorldBounds(), t.b.WorldBounds());
				}
			}
		}

		static void Notify(Touching t, string phase, Bounds boxA, Bounds boxB) {
			if (t.trigger) {
				Send(t.a, "OnTrigger" + phase, t.b);
				Send(t.b, "OnTrigger" + phase, t.a);
			} else {
				Send(t.a, "OnCollision" + phase, new Collision(t.a, t.b, boxA, boxB));
				Send(t.b, "OnCollision" + phase, new Collision(t.b, t.a, boxB, boxA));
			}
		}

		// The collider's object hears the message, and so does the object of its body when that is another.
		static void Send(Collider to, string message, object value) {
			if (!to) {
				return;
			}
			Messages.Send(to.gameObject, message, value);
			Rigidbody body = to.attachedRigidbody;
			if (body != null && body.gameObject != to.gameObject) {
				Messages.Send(body.gameObject, message, value);
			}
		}
	}
}
