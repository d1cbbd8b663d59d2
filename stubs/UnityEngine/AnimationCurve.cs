// Stand-in for the Unity 4 engine's AnimationCurve and Keyframe (Hermite curve, clamped outside its keys).
using System.Collections.Generic;

namespace UnityEngine {
	public struct Keyframe {
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;

		public Keyframe(float time, float value) {
			this.time = time;
			this.value = value;
			inTangent = 0f;
			outTangent = 0f;
		}

		public Keyframe(float time, float value, float inTangent, float outTangent) {
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
		}
	}

	public class AnimationCurve {
		List<Keyframe> _keys = new List<Keyframe>();

		public AnimationCurve(params Keyframe[] keys) {
			this.keys = keys;
		}

		public AnimationCurve() {
		}

		public Keyframe[] keys {
			get { return _keys.ToArray(); }
			set {
				_keys.Clear();
				if (value != null) {
					_keys.AddRange(value);
				}
				_keys.Sort(delegate(Keyframe a, Keyframe b) { return a.time.CompareTo(b.time); });
			}
		}

		public int length { get { return _keys.Count; } }

		// Index of the new key, or -1 when a key already sits at that time.
		public int AddKey(Keyframe key) {
			int i = 0;
			while (i < _keys.Count && _keys[i].time < key.time) {
				i++;
			}
			if (i < _keys.Count && _keys[i].time == key.time) {
				return -1;
			}
			_keys.Insert(i, key);
			return i;
		}

		public float Evaluate(float time) {
			int n = _keys.Count;
			if (n == 0) {
				return 0f;
			}
			// Times before the first key or after the last always clamp to that key's value,
			// because this stub has no preWrapMode or postWrapMode, unlike Unity, whose curves can
			// also loop or ping-pong outside their keys.
			if (time <= _keys[0].time) {
				return _keys[0].value;
			}
			if (time >= _keys[n - 1].time) {
				return _keys[n - 1].value;
			}
			int i = 1;
			while (_keys[i].time < time) {
				i++;
			}
			Keyframe k0 = _keys[i - 1];
			Keyframe k1 = _keys[i];
			float dt = k1.time - k0.time;
			if (dt <= 0f) {
				return k1.value;
			}
			// An infinite tangent makes a step.
			if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) {
				return k0.value;
			}
			float s = (time - k0.time) / dt;
			float s2 = s * s;
			float s3 = s2 * s;
			float h00 = 2f * s3 - 3f * s2 + 1f;
			float h10 = s3 - 2f * s2 + s;
			float h01 = -2f * s3 + 3f * s2;
			float h11 = s3 - s2;
			return h00 * k0.value + h10 * dt * k0.outTangent + h01 * k1.value + h11 * dt * k1.inTangent;
		}
	}
}
