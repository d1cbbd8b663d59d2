// Stand-in for the Unity 4 engine's MeshFilter: the mesh of an object; mesh makes the object its own copy
// of the shared mesh on first use, as in the engine.
namespace UnityEngine {
	public class MeshFilter : Component {
		public Mesh sharedMesh;
		bool instanced;

		public Mesh mesh {
			get {
				if (!instanced && sharedMesh != null) {
					sharedMesh = (Mesh)Instantiate(sharedMesh);
					instanced = true;
				}
				return sharedMesh;
			}
		}
	}
}
