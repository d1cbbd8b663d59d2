// Stand-in for the Unity 4 engine's legacy ParticleEmitter: keeps its emit flag; no particles are drawn.
namespace UnityEngine {
	public class ParticleEmitter : Component {
		public bool emit = true;

		public void Emit(int count) {
		}

		public void Emit(Vector3 pos, Vector3 velocity, float size, float energy, Color color) {
		}
	}
}
