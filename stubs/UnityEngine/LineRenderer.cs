// Stand-in for the Unity 4 engine's LineRenderer: a Renderer that draws a line.
namespace UnityEngine {
	public class LineRenderer : Renderer {
	}
}
