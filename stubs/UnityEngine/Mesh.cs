// Stand-in for the Unity 4 engine's Mesh: the vertices of a model.
namespace UnityEngine {
	public class Mesh : Object {
		Vector3[] points = new Vector3[0];

		// A copy, as in the engine.
		public Vector3[] vertices {
			get { return (Vector3[])points.Clone(); }
			set { points = (Vector3[])value.Clone(); }
		}
	}
}
