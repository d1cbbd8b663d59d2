using UnityEngine;

// Holds a colour that tweens animate (HOTween Prop("color")) and copies it to the widget beside it every frame.
[ExecuteInEditMode]
public class UIColorAnimator : MonoBehaviour {
	public Color color = Color.white;
	UIWidget mWidget;

	void Awake() {
		mWidget = GetComponent<UIWidget>();
	}

	void Update() {
		if (mWidget != null) {
			mWidget.color = color;
		}
	}
}
