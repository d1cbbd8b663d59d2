// Stand-in for the Unity 4 engine's Texture: the size of an image.
namespace UnityEngine {
	public class Texture : Object {
		public int width;
		public int height;
	}
}
