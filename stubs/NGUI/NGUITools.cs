// Stands in for NGUI 2.x's NGUITools and NGUIMath helpers that the game calls.
using UnityEngine;

public static class NGUITools {
	public static bool GetActive(GameObject go) {
		return go != null && go.activeInHierarchy;
	}

	public static T FindInParents<T>(GameObject go) where T : Component {
		for (Transform t = go != null ? go.transform : null; t != null; t = t.parent) {
			T c = t.GetComponent<T>();
			if (c != null) {
				return c;
			}
		}
		return null;
	}

	// A copy of prefab under parent, at its origin, unrotated, at unit scale, on its layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (parent != null) {
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	// A box collider around the widgets on go and below it, so that it can be touched.
	public static BoxCollider AddWidgetCollider(GameObject go) {
		if (go == null) {
			return null;
		}
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null) {
			box = go.AddComponent<BoxCollider>();
		}
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(go.transform);
		box.center = b.center;
		box.size = new Vector3(b.size.x, b.size.y, 0f);
		return box;
	}
}

public static class NGUIMath {
	public static Bounds CalculateRelativeWidgetBounds(Transform trans) {
		return CalculateRelativeWidgetBounds(trans, trans);
	}

	// The box around the rectangles of the active widgets on child and below it, in root's space.
	public static Bounds CalculateRelativeWidgetBounds(Transform root, Transform child) {
		bool any = false;
		Bounds b = new Bounds(Vector3.zero, Vector3.zero);
		foreach (UIWidget w in child.GetComponentsInChildren<UIWidget>()) {
			Vector2 min = w.minCorner;
			Vector2 size = w.relativeSize;
			for (int i = 0; i < 4; i++) {
				Vector3 corner = new Vector3(min.x + size.x * (i % 2), min.y + size.y * (i / 2), 0f);
				Vector3 p = root.InverseTransformPoint(w.transform.TransformPoint(corner));
				if (any) {
					b.Encapsulate(p);
				} else {
					b = new Bounds(p, Vector3.zero);
					any = true;
				}
			}
		}
		return b;
	}
}
