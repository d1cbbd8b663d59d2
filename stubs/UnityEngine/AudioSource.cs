// Stand-in for the Unity 4 engine's AudioSource: no sound, but a played clip runs for its length in real
// time (forever when looping), so isPlaying and time read as the engine's would.
namespace UnityEngine {
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		bool playing;
		float startedAt;

		public void Play() {
			playing = true;
			startedAt = Time.realtimeSinceStartup;
		}

		// The clip starts after the delay: until then it is not playing.
		public void PlayDelayed(float delay) {
			playing = true;
			startedAt = Time.realtimeSinceStartup + delay;
		}

		public void Stop() {
			playing = false;
		}

		public bool isPlaying {
			get {
				float t = Time.realtimeSinceStartup - startedAt;
				return playing && t >= 0f && (loop || clip == null || t < clip.length);
			}
		}

		// Seconds into the clip.
		public float time {
			get {
				if (!isPlaying) {
					return 0f;
				}
				float t = Time.realtimeSinceStartup - startedAt;
				return clip != null && clip.length > 0f ? t % clip.length : t;
			}
		}
	}
}
