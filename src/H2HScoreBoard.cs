using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// The match score board at the top of the screen: team names and the clock. It starts hidden and
/// pops in with Show.
/// </summary>
public class H2HScoreBoard : MonoBehaviour {

	public UILabel Team1Label;
	public UILabel Team2Label;
	public UILabel TimeLabel;

	Tweener tween;

	void Start() {
		transform.localScale = Vector3.zero;
	}

	public void Show() {
		Move(Vector3.one, EaseType.EaseOutBack);
	}

	public void Hide() {
		Move(Vector3.zero, EaseType.EaseInBack);
	}

	public void HideQuick() {
		if (tween != null) {
			tween.Kill();
		}
		transform.localScale = Vector3.zero;
	}

	void Move(Vector3 scale, EaseType ease) {
		if (tween != null) {
			tween.Kill();
		}
		tween = HOTween.To(transform, 0.5f, new TweenParms().Prop("localScale", scale).Ease(ease));
	}
}
