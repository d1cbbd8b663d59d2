// Stand-in for the Unity 4 engine's Cubemap: a six-sided texture that Camera.RenderToCubemap fills.
namespace UnityEngine {
	public class Cubemap : Texture {
	}
}
