// Stand-in for the Unity 4 engine's RenderTexture: a render target of a size (nothing is drawn into it).
namespace UnityEngine {
	public class RenderTexture : Texture {
		public static RenderTexture active;
		public int depth;

		public RenderTexture(int width, int height, int depth) {
			this.width = width;
			this.height = height;
			this.depth = depth;
		}
	}
}
