/*
 * Slides a panel and its title in from opposite sides and back out with one HOTween sequence,
 * which each Show or Hide call replaces. Open records the last direction asked for. _state is set
 * to Closed on wake and by the rewind callback, and ReShow polls it once per frame before showing
 * again.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class NewPanel : MonoBehaviour {

	/// <summary>
	/// AutoKill(false) keeps the sequence alive after it finishes, so it can still be killed or
	/// rewound later.
	/// </summary>
	private Sequence sequence;

	public enum state { Closed, Moving, Open }
	public state _state;
	public int PlayistCount;
	public UILabel PlayListLable;
	public Transform TitleTrans;
	public bool Open = false;
	public bool hidden = false;

	void Awake(){
		sequence = new Sequence( new SequenceParms().AutoKill(false) );
		_state = state.Closed;
		// Both start at the off-screen positions that Hide sends them to, so the first Show slides
		// them in from there.
		transform.localPosition = Vector3.left * 1750;
		TitleTrans.localPosition = new Vector3(2050, 270, -48);
	}

	void setOpen(){
		OnOff(gameObject, true);
		_state = state.Open;
	}
	void setClosed(){
		OnOff(gameObject, false);
		_state = state.Closed;
	}

	public void Show(){
		Open = true;
		if( sequence != null)
		{
			// Killing the running sequence first stops an unfinished tween from fighting the new
			// one over the same positions.
			sequence.Kill();
		}
		sequence = new Sequence( new SequenceParms().AutoKill(false) );

		// The title starts at 0.1 s and the panel at 0.3 s, and each lasts 0.75 s, so the panel
		// lands about 1.05 s after the call.
		sequence.Insert( 0.1f, HOTween.To( TitleTrans, .75f,
		                                       new TweenParms().Prop ("localPosition", new Vector3(-195, 270, -48)).Ease(EaseType.EaseInOutExpo)));
		sequence.Insert( 0.3f, HOTween.To( transform, .75f,
		                                  new TweenParms().Prop ("localPosition", Vector3.zero).Ease(EaseType.EaseInOutExpo).OnStart(updateInfo).OnRewinded(setClosed)));

		sequence.Play(); 
	}

	public void Hide(){
		Open = false;
		if( sequence != null)
		{
			sequence.Kill();
		}
		sequence = new Sequence( new SequenceParms().AutoKill(false) );

		sequence.Insert( 0.1f, HOTween.To( TitleTrans, .75f,
		                                  new TweenParms().Prop ("localPosition", new Vector3(2050, 270, -48)).Ease(EaseType.EaseInOutExpo)));
		sequence.Insert( 0.3f, HOTween.To( transform, .75f,
		                                  new TweenParms().Prop ("localPosition", Vector3.left * 1750).Ease(EaseType.EaseInOutExpo).OnStart(updateInfo).OnRewinded(setClosed)));
		
		sequence.Play(); 
	}

	IEnumerator ReShow(){
		while (_state != state.Closed) {
				yield return null;
		}
		Show ();
	}

	IEnumerator CloseAfter(float time){
		yield return new WaitForSeconds(time);
		Hide ();
	}

	void updateInfo(){
	}

	void OnOff(GameObject obj, bool active){
		// Recurses depth-first over every descendant but leaves obj itself as it was.
		foreach (Transform child in obj.transform) {
				OnOff(child.gameObject, active);
			child.gameObject.SetActive(active);
		}
	}

	IEnumerator waitAndHide(float delay){
		yield return new WaitForSeconds (delay);
		hidden = true;		
	}

	string timeToString(float time){
		string str = " ";
		int min=0;
		float sec=0;
		// Subtracts whole minutes: 125 gives min 2 and sec 5, shown as "2:05". Fractions are
		// dropped, so 59.9 shows as "0:59".
		while (time >= 60) {
				min++;
				time-=60;
				sec = time;
		}
		if (min == 0) {
						sec = time;
				}
				
				if ((int)sec == 0) {
						str = min + ":00";
				} else if ((int)sec < 10) {
						str = min + ":0" + (int)sec;
				} else {
						str = min + ":" + (int)sec;
				}

				return str;
		}

	}
