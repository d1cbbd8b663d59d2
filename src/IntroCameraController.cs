using Holoville.HOTween;
using System.Collections;
using UnityEngine;

/// <summary>
/// Flies the match camera once through the shots of AnimationSet under a black cover sprite, then
/// hands it to GameCameraHook and sets IntroIsDone. Each child of AnimationSet is one shot whose
/// child 0 is the start pose and child 1 the end pose.
/// </summary>
public class IntroCameraController : MonoBehaviour {

	public Transform cameraTransform;
	public Transform AnimationSet;
	public UISprite cover;
	public Transform GameCameraHook;
	public string AnimSetName = "";
	public bool IntroIsDone;

	/// <summary>
	/// Length in seconds of each shot.
	/// </summary>
	public float timer = 5f;
	Sequence sequence;

	void Start() {
		StartCoroutine(StartAfterFrame());
	}

	/// <summary>
	/// Waits one frame, so that MatchMgr and the challenge have chosen the shots and the hook.
	/// </summary>
	IEnumerator StartAfterFrame() {
		yield return null;
		Start2();
	}

	/// <summary>
	/// (Re)starts the intro with the current AnimationSet, or with the object named AnimSetName.
	/// </summary>
	public void Start2() {
		IntroIsDone = false;
		if (sequence != null) {
			sequence.Kill();
		}
		if (AnimSetName != "") {
			GameObject animSet = GameObject.Find(AnimSetName);
			if (animSet) {
				AnimationSet = animSet.transform;
			}
		}
		if (AnimationSet == null || AnimationSet.childCount == 0) {
			IntroDone();
			return;
		}
		Color clearBlack = new Color(0f, 0f, 0f, 0f);
		sequence = new Sequence(new SequenceParms());
		cameraTransform.parent = null;
		int i = 0;
		foreach (Transform shot in AnimationSet) {
			// Each shot snaps to its start pose, fades in, moves to its end pose and fades out.
			sequence.Insert(timer * i, HOTween.To(cameraTransform, 0, new TweenParms().Prop("position", shot.GetChild(0).position)));
			sequence.Insert(timer * i, HOTween.To(cameraTransform, 0, new TweenParms().Prop("rotation", shot.GetChild(0).rotation)));
			sequence.Insert(timer * i, HOTween.To(cover, 0.5f, new TweenParms().Prop("color", clearBlack).Ease(EaseType.Linear)));
			sequence.Insert(timer * i + 0.01f, HOTween.To(cameraTransform, timer, new TweenParms().Prop("position", shot.GetChild(1).position).Ease(EaseType.Linear)));
			sequence.Insert(timer * i + 0.01f, HOTween.To(cameraTransform, timer, new TweenParms().Prop("rotation", shot.GetChild(1).rotation).Ease(EaseType.Linear)));
			TweenParms fadeOut = new TweenParms().Prop("color", Color.black).Ease(EaseType.Linear);
			if (i == AnimationSet.childCount - 1) {
				fadeOut.OnComplete(IntroDone);
			}
			sequence.Insert(timer * (i + 1) - 0.5f, HOTween.To(cover, 0.5f, fadeOut));
			i++;
		}
		cover.color = Color.black;
		sequence.Play();
	}

	/// <summary>
	/// Puts the camera on its game hook and clears the cover.
	/// </summary>
	void IntroDone() {
		if (GameCameraHook) {
			cameraTransform.parent = GameCameraHook;
			cameraTransform.localPosition = Vector3.zero;
			cameraTransform.localRotation = Quaternion.identity;
		}
		if (cover) {
			HOTween.To(cover, 0.5f, new TweenParms().Prop("color", new Color(0f, 0f, 0f, 0f)).Ease(EaseType.Linear));
		}
		IntroIsDone = true;
	}
}
