// Stands in for NGUI 2.x's UISlider, UIScrollBar and UICheckbox: values that tell of each change, the slider
// and checkbox by message (to eventReceiver, or to their own object when it is not set).
using UnityEngine;

public class UISlider : MonoBehaviour {
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	// More than one step snaps the value to that many evenly spaced stops.
	public int numberOfSteps;
	public Transform thumb;
	public Vector2 fullSize = Vector2.zero;
	float mValue = 1f;

	public float sliderValue {
		get { return mValue; }
		set {
			float v = Mathf.Clamp01(value);
			if (numberOfSteps > 1) {
				v = Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
			}
			if (v == mValue) {
				return;
			}
			mValue = v;
			if (!string.IsNullOrEmpty(functionName)) {
				(eventReceiver != null ? eventReceiver : gameObject).SendMessage(functionName, v, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}

public class UIScrollBar : MonoBehaviour {
	public delegate void OnScrollBarChange(UIScrollBar sb);

	public OnScrollBarChange onChange;
	float mValue;

	public float scrollValue {
		get { return mValue; }
		set {
			float v = Mathf.Clamp01(value);
			if (v != mValue) {
				mValue = v;
				if (onChange != null) {
					onChange(this);
				}
			}
		}
	}
}

public class UICheckbox : MonoBehaviour {
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	// Checkboxes under one root act as radio buttons: checking one unchecks the others, a click never unchecks.
	public Transform radioButtonRoot;
	bool mChecked;

	public bool isChecked {
		get { return mChecked; }
		set {
			if (value == mChecked) {
				return;
			}
			if (value && radioButtonRoot != null) {
				foreach (UICheckbox other in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true)) {
					if (other != this && other.radioButtonRoot == radioButtonRoot) {
						other.isChecked = false;
					}
				}
			}
			mChecked = value;
			if (!string.IsNullOrEmpty(functionName)) {
				(eventReceiver != null ? eventReceiver : gameObject).SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void OnClick() {
		if (enabled && (radioButtonRoot == null || !mChecked)) {
			isChecked = !mChecked;
		}
	}
}
