// Stand-in for the Unity 4 engine's AudioClip: a sound asset of a length in seconds (its import setting here).
namespace UnityEngine {
	public class AudioClip : Object {
		public float length;
	}
}
