/*
 * Builds one fade-in sequence for the background and label and replays it in either direction.
 * Show plays it forward and Hide plays it backwards, so hiding is the same fade reversed. Start
 * has to run before Show or Hide, since that is where the sequence is created.
 */
using UnityEngine;
using Holoville.HOTween;

public class Ticker : MonoBehaviour {




	Sequence sequence;
	
	public GameObject BG;
	
	public GameObject lable;
	
	// Use this for initialization
	void Start () {
		
		// AutoKill(false) keeps the sequence alive once it finishes, so it can be played again in
		// either direction.
		sequence = new Sequence(new SequenceParms().AutoKill(false));
		sequence.Insert(0.05f,HOTween.To(BG.GetComponent<UIColorAnimator>(),0.5f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo)));
		sequence.Insert(0.05f,HOTween.To(lable.GetComponent<UIColorAnimator>(),0.5f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo)));
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	
	
	public void Show () {
		
		sequence.PlayForward();
	}
		
		
		public void Hide () {
		
		sequence.PlayBackwards();
	}
	
	
	
}
