// Stands in for NGUI 2.x's TweenColor: fades the colour of the widget on its object over a duration.
using UnityEngine;

public class TweenColor : MonoBehaviour {
	public Color from = Color.white;
	public Color to = Color.white;
	public float duration = 1f;
	float mFactor;

	public Color color {
		get {
			UIWidget w = GetComponent<UIWidget>();
			return w != null ? w.color : Color.white;
		}
		set {
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) {
				w.color = value;
			}
		}
	}

	/// <summary>
	/// Plays once and linearly, moved by scaled frame time; NGUI's TweenColor, a UITweener, also
	/// has play styles, easing curves and a callback when it finishes.
	/// </summary>
	void Update() {
		mFactor = duration > 0f ? mFactor + Time.deltaTime / duration : 1f;
		if (mFactor >= 1f) {
			mFactor = 1f;
			enabled = false;
		}
		color = Color.Lerp(from, to, mFactor);
	}

	public static TweenColor Begin(GameObject go, float duration, Color color) {
		TweenColor tc = go.GetComponent<TweenColor>();
		if (tc == null) {
			tc = go.AddComponent<TweenColor>();
		}
		tc.from = tc.color;
		tc.to = color;
		tc.duration = duration;
		tc.mFactor = 0f;
		tc.enabled = true;
		if (duration <= 0f) {
			tc.color = color;
			tc.enabled = false;
		}
		return tc;
	}
}
