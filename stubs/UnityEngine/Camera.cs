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

		// Half the view's height and width at one unit in front of the camera (or at any depth when orthographic).
		Vector2 HalfView(Rect view) {
			float h = orthographic ? orthographicSize : (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(h * view.width / view.height, h);
		}

		// Pixels from the bottom left of the view, and the distance in front of the camera as z.
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Rect view = pixelRect;
			Vector2 half = HalfView(view) * (orthographic ? 1f : p.z);
			return new Vector3(view.x + (p.x / half.x + 1f) * 0.5f * view.width, view.y + (p.y / half.y + 1f) * 0.5f * view.height, p.z);
		}

		// The ray from the near plane through a screen pixel.
		public Ray ScreenPointToRay(Vector3 position) {
			Rect view = pixelRect;
			Vector2 half = HalfView(view);
			Vector3 at = new Vector3(((position.x - view.x) / view.width * 2f - 1f) * half.x, ((position.y - view.y) / view.height * 2f - 1f) * half.y, 1f);
			if (orthographic) {
				return new Ray(transform.position + transform.rotation * new Vector3(at.x, at.y, nearClipPlane), transform.forward);
			}
			return new Ray(transform.position + transform.rotation * (at * nearClipPlane), transform.rotation * at);
		}

		public bool RenderToCubemap(Cubemap cubemap, int faceMask) {
			return true;
		}
	}
}
