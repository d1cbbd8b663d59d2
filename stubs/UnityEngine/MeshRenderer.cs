// Stand-in for the Unity 4 engine's MeshRenderer: a Renderer that draws a MeshFilter's mesh.
namespace UnityEngine {
	public class MeshRenderer : Renderer {
	}
}
