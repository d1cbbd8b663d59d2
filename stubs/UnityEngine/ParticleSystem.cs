// Stand-in for the Unity 4 engine's ParticleSystem: keeps its settings; no particles are drawn.
namespace UnityEngine {
	public class ParticleSystem : Component {
		public float emissionRate = 10f;
		public bool loop = true;
		public Color startColor = Color.white;

		public void Play() {
		}

		public void Stop() {
		}

		public void Emit(int count) {
		}
	}
}
