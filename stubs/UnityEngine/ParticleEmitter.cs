// Stand-in for the Unity 4 engine's legacy ParticleEmitter: keeps its emit flag and counts the particles emitted
// (none is drawn, and none dies here).
namespace UnityEngine {
	public class ParticleEmitter : Component {
		public bool emit = true;
		public int particleCount { get; private set; }

		public void Emit(int count) {
			particleCount += count;
		}

		public void Emit(Vector3 pos, Vector3 velocity, float size, float energy, Color color) {
			particleCount++;
		}
	}
}
