// Stands in for NGUI 2.x's UIPanel (with this game's DontUpdate/SingleUpdate), UIRoot, UIAnchor and UIStretch.
// Nothing is drawn: the panel keeps its alpha and clip area and keeps widgets inside that area on request.
using UnityEngine;

public class UIPanel : MonoBehaviour {
	// DontUpdate freezes the panel's per-frame pass; SingleUpdate lets one pass run, then freezes it.
	public bool DontUpdate;
	public bool SingleUpdate;
	// Clip area in the panel's space: centre x, y, then width and height (zero size: the whole screen).
	public Vector4 clipRange;
	float mAlpha = 1f;

	public float alpha {
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public Transform cachedTransform {
		get { return transform; }
	}

	void LateUpdate() {
		if (!DontUpdate && SingleUpdate) {
			DontUpdate = true;
		}
	}

	// The panel that draws trans: the nearest one on it or above it.
	public static UIPanel Find(Transform trans, bool createIfMissing) {
		for (Transform t = trans; t != null; t = t.parent) {
			UIPanel panel = t.GetComponent<UIPanel>();
			if (panel != null) {
				return panel;
			}
		}
		return createIfMissing && trans != null ? trans.gameObject.AddComponent<UIPanel>() : null;
	}

	// Moves target by the least amount that brings targetBounds (panel space) inside the clip area. Always at once.
	public bool ConstrainTargetToBounds(Transform target, ref Bounds targetBounds, bool immediate) {
		Vector2 size = clipRange.z > 0f ? new Vector2(clipRange.z, clipRange.w) : new Vector2(Screen.width, Screen.height);
		Vector3 offset = new Vector3(
			Inside(targetBounds.min.x, targetBounds.max.x, clipRange.x - size.x * 0.5f, clipRange.x + size.x * 0.5f),
			Inside(targetBounds.min.y, targetBounds.max.y, clipRange.y - size.y * 0.5f, clipRange.y + size.y * 0.5f), 0f);
		if (offset.x == 0f && offset.y == 0f) {
			return false;
		}
		target.localPosition += offset;
		targetBounds.center += offset;
		return true;
	}

	static float Inside(float min, float max, float areaMin, float areaMax) {
		if (min < areaMin) {
			return areaMin - min;
		}
		return max > areaMax ? areaMax - max : 0f;
	}
}

public class UIRoot : MonoBehaviour {
	public int manualHeight = 720;
}

public class UIAnchor : MonoBehaviour {
	public Camera uiCamera;
}

public class UIStretch : MonoBehaviour {
	public Camera uiCamera;
}
