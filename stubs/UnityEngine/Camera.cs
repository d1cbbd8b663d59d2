// Stand-in for the Unity 4 engine's Camera: its view settings and the projection of world points onto the
// screen (or its target texture). Nothing is drawn.
namespace UnityEngine {
	public class Camera : Behaviour {
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float depth;
		public int cullingMask = -1;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public RenderTexture targetTexture;

		public Rect pixelRect {
			get {
				float w = targetTexture != null ? targetTexture.width : Screen.width;
				float h = targetTexture != null ? targetTexture.height : Screen.height;
				return new Rect(rect.x * w, rect.y * h, rect.width * w, rect.height * h);
			}
		}

		// Pixels from the bottom left of the view, and the distance in front of the camera as z.
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Rect view = pixelRect;
			float halfHeight = orthographic ? orthographicSize : p.z * (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float halfWidth = halfHeight * view.width / view.height;
			return new Vector3(view.x + (p.x / halfWidth + 1f) * 0.5f * view.width, view.y + (p.y / halfHeight + 1f) * 0.5f * view.height, p.z);
		}

		public bool RenderToCubemap(Cubemap cubemap, int faceMask) {
			return true;
		}
	}
}
