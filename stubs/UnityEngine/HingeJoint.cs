// Stand-in for the Unity 4 engine's HingeJoint: keeps its spring switch (there is no joint solver).
namespace UnityEngine {
	public class HingeJoint : Component {
		public bool useSpring;
	}
}
