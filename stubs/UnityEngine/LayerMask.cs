// Stand-in for the Unity 4 engine's LayerMask value type.

namespace UnityEngine {
	public struct LayerMask {
		int _mask;

		public int value { get { return _mask; } set { _mask = value; } }

		public static implicit operator int(LayerMask mask) {
			return mask._mask;
		}

		public static implicit operator LayerMask(int intVal) {
			LayerMask mask;
			mask._mask = intVal;
			return mask;
		}
	}
}
