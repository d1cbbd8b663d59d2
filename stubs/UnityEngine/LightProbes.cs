// Stand-in for the Unity 4 engine's LightProbes: a baked light-probe asset.
namespace UnityEngine {
	public sealed class LightProbes : Object {
	}
}
