/*
 * Slides a music panel and its title on and off screen with HOTween sequences. Awake publishes the
 * component as a static instance, which OnDestroy clears, and Start parks both transforms 2000
 * units off screen on opposite sides. Show and Hide each kill any running sequence before building
 * a new auto-killing one, and set Open to match.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class MusicCard : MonoBehaviour {
	public static MusicCard instance;
	Transform thisTrans;
	public Transform titleTrans;
	Sequence sequence;

	public bool Open;

	void OnDestroy()
	{
		instance = null;
	}
	void Awake () {
		instance = this;
		thisTrans = transform;
	}
	void Start () {
		thisTrans.localPosition = Vector3.right * 2000;
		titleTrans.localPosition = Vector3.left*2000 + Vector3.up * 270 + Vector3.back * 48;

	}


	public void Show()
	{
		if (sequence != null)
			sequence.Kill();;
		sequence = new Sequence(new SequenceParms().AutoKill(true));
		// The card starts moving at 0.4 s and settles at x = -220, while the title starts at 0.5 s
		// and settles at x = 150, so the title trails in just behind.
		sequence.Insert(0.4f,HOTween.To(thisTrans,1,new TweenParms().Prop("localPosition",Vector3.left * 220).Ease(EaseType.EaseOutExpo)));
		sequence.Insert(0.5f,HOTween.To(titleTrans,1,new TweenParms().Prop("localPosition",Vector3.right * 150 + Vector3.up * 270 + Vector3.back * 48).Ease(EaseType.EaseOutExpo)));
		sequence.Play();

		Open = true;

	}

	public void Hide()
	{
		if (sequence != null)
			sequence.Kill();;
		sequence = new Sequence(new SequenceParms().AutoKill(true));
		sequence.Insert(0.1f,HOTween.To(thisTrans,1,new TweenParms().Prop("localPosition",Vector3.right * 2000 ).Ease(EaseType.EaseInExpo)));
		// On the way out the title leaves first, at 0, and the card follows at 0.1 s, which
		// reverses the order used by Show.
		sequence.Insert(0,HOTween.To(titleTrans,1,new TweenParms().Prop("localPosition",Vector3.left*2000 + Vector3.up * 270 + Vector3.back * 48).Ease(EaseType.EaseInExpo)));
		sequence.Play();
		Open = false;
	}

	void Update () {
	
	}
}
