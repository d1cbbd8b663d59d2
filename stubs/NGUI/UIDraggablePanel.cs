// Stands in for NGUI 2.x's scrolling parts: UIDraggablePanel, UIDragPanelContents, SpringPanel and UICenterOnChild
// (with this game's recenterNumber / ReCenterNow and its "OnCenter" message). No touch drags them here.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour {
}

public class UIDragPanelContents : MonoBehaviour {
}

// Pulls a panel to a target position; the clip area moves the other way so it stays put on screen.
public class SpringPanel : MonoBehaviour {
	public Vector3 target;
	public float strength = 10f;

	void Update() {
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, 1f - (float)System.Math.Exp(-strength * Time.deltaTime));
		if ((after - target).magnitude < 0.01f) {
			after = target;
			enabled = false;
		}
		transform.localPosition = after;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) {
			panel.clipRange.x -= after.x - before.x;
			panel.clipRange.y -= after.y - before.y;
		}
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength) {
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) {
			sp = go.AddComponent<SpringPanel>();
		}
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}
}

// Springs its panel so that one child sits at the centre of the clip area, and tells that child "OnCenter".
public class UICenterOnChild : MonoBehaviour {
	public float springStrength = 8f;
	public int recenterNumber;
	public bool ReCenterNow;
	GameObject mCenteredObject;

	public GameObject centeredObject {
		get { return mCenteredObject; }
	}

	void OnEnable() {
		Recenter();
	}

	void Update() {
		if (ReCenterNow) {
			ReCenterNow = false;
			if (recenterNumber >= 0 && recenterNumber < transform.childCount) {
				CenterOn(transform.GetChild(recenterNumber));
			}
		}
	}

	// Centres on the active child nearest to the centre.
	void Recenter() {
		UIPanel panel = UIPanel.Find(transform, false);
		if (panel == null) {
			return;
		}
		Transform closest = null;
		float min = float.MaxValue;
		foreach (Transform child in transform) {
			float d = Offset(panel, child).magnitude;
			if (child.gameObject.activeSelf && d < min) {
				min = d;
				closest = child;
			}
		}
		CenterOn(closest);
	}

	void CenterOn(Transform target) {
		UIPanel panel = UIPanel.Find(transform, false);
		if (panel == null || target == null) {
			return;
		}
		mCenteredObject = target.gameObject;
		SpringPanel.Begin(panel.gameObject, panel.cachedTransform.localPosition - Offset(panel, target), springStrength);
		target.gameObject.SendMessage("OnCenter", SendMessageOptions.DontRequireReceiver);
	}

	// Where the child is from the centre of the clip area, in the panel's space.
	static Vector3 Offset(UIPanel panel, Transform child) {
		Vector3 p = panel.cachedTransform.InverseTransformPoint(child.position);
		return new Vector3(p.x - panel.clipRange.x, p.y - panel.clipRange.y, 0f);
	}
}
