// Stand-in for the Unity 4 engine's Random number source (seedable, so a sequence can be repeated).

namespace UnityEngine {
	public static class Random {
		static int _seed = System.Environment.TickCount;
		static System.Random _rng = new System.Random(_seed);

		// Setting the seed starts the sequence again, so the same seed gives the same numbers.
		public static int seed {
			get { return _seed; }
			set {
				_seed = value;
				_rng = new System.Random(value);
			}
		}

		// 0 to 1, both included.
		public static float value {
			get { return (float)(_rng.Next() / (double)(int.MaxValue - 1)); }
		}

		// min to max, both included.
		public static float Range(float min, float max) {
			return min + (max - min) * value;
		}

		// min included, max excluded; min when they are equal; (max, min] when max is less than min, as in Unity.
		public static int Range(int min, int max) {
			if (min < max) {
				return min + (int)(_rng.NextDouble() * ((long)max - min));
			}
			if (min > max) {
				return min - (int)(_rng.NextDouble() * ((long)min - max));
			}
			return min;
		}
	}
}
