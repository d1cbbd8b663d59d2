// Stand-ins for the Unity 4 engine's components that the core refers to. Physics.Step is the hook the frame
// loop calls on each fixed step.
namespace UnityEngine {
	public partial class Rigidbody : Component {
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class Camera : Behaviour {
	}

	public class Light : Behaviour {
	}

	public class AudioSource : Behaviour {
	}

	public class Animation : Behaviour {
	}

	public class ParticleSystem : Component {
	}

	public class ParticleEmitter : Component {
	}

	public class Texture : Object {
		public int width;
		public int height;
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public static class Physics {
		internal static void Step(float deltaTime) {
		}
	}
}
