/*
 * Plays a 35-step flipbook by switching a set of GameObjects on one at a time. Start hides all of
 * them and then calls Play. Play runs GoalSequence only if no run is in progress. GoalSequence
 * shows each object for 0.0666 s, which is about 2.33 s for all 35, and then hides everything and
 * clears the flag. PlayAfter defers Play by a delay through its own coroutine. All 35 Screen
 * fields must be assigned, since DisableAll and GoalSequence call SetActive on each one with no
 * null check.
 */
using UnityEngine;
using System.Collections;

public class ExtraTimeText : MonoBehaviour {

	public float temp;
	public GameObject Screen01;
	public GameObject Screen02;
	public GameObject Screen03;
	public GameObject Screen04;
	public GameObject Screen05;
	public GameObject Screen06;
	public GameObject Screen07;
	public GameObject Screen08;
	public GameObject Screen09;
	public GameObject Screen10;
	public GameObject Screen11;
	public GameObject Screen12;
	public GameObject Screen13;
	public GameObject Screen14;
	public GameObject Screen15;
	public GameObject Screen16;
	public GameObject Screen17;
	public GameObject Screen18;
	public GameObject Screen19;
	public GameObject Screen20;
	public GameObject Screen21;
	public GameObject Screen22;
	public GameObject Screen23;
	public GameObject Screen24;
	public GameObject Screen25;
	public GameObject Screen26;
	public GameObject Screen27;
	public GameObject Screen28;
	public GameObject Screen29;
	public GameObject Screen30;
	public GameObject Screen31;
	public GameObject Screen32;
	public GameObject Screen33;
	public GameObject Screen34;
	public GameObject Screen35;
	
	/// <summary>
	/// True from the moment Play starts GoalSequence until that coroutine's last line. It is what
	/// stops a second run from switching the same objects in parallel.
	/// </summary>
	bool playing;
	
	/// <summary>
	/// DisableAll runs before Play so that only Screen01 is visible on the first step, even if
	/// several Screen objects start active in the scene.
	/// </summary>
	void Start () {
		DisableAll();
		Play();
	}
	
	/// <summary>
	/// A call made during a run is dropped, not queued. The flag is set before StartCoroutine, so
	/// the coroutine always sees playing as true.
	/// </summary>
	public void Play () {
		if (!playing) {
			playing = true;
			StartCoroutine(GoalSequence());
		}
	}
	
	/// <summary>
	/// Each call starts its own waiting coroutine, so several pending calls each reach Play in
	/// turn. Any that land during a run are ignored by the playing flag.
	/// </summary>
	public void PlayAfter (float delay) {
		StartCoroutine(PlayAfterAfter(delay));
	}
	
	IEnumerator PlayAfterAfter (float delay) {
		// WaitForSeconds uses scaled time, so a Time.timeScale of 0 holds the delay here and also
		// each step of GoalSequence.
		yield return new WaitForSeconds(delay);
		Play();
	}
	
	void DisableAll () {
		Screen01.SetActive(false);
		Screen02.SetActive(false);
		Screen03.SetActive(false);
		Screen04.SetActive(false);
		Screen05.SetActive(false);
		Screen06.SetActive(false);
		Screen07.SetActive(false);
		Screen08.SetActive(false);
		Screen09.SetActive(false);
		Screen10.SetActive(false);
		Screen11.SetActive(false);
		Screen12.SetActive(false);
		Screen13.SetActive(false);
		Screen14.SetActive(false);
		Screen15.SetActive(false);
		Screen16.SetActive(false);
		Screen17.SetActive(false);
		Screen18.SetActive(false);
		Screen19.SetActive(false);
		Screen20.SetActive(false);
		Screen21.SetActive(false);
		Screen22.SetActive(false);
		Screen23.SetActive(false);
		Screen24.SetActive(false);
		Screen25.SetActive(false);
		Screen26.SetActive(false);
		Screen27.SetActive(false);
		Screen28.SetActive(false);
		Screen29.SetActive(false);
		Screen30.SetActive(false);
		Screen31.SetActive(false);
		Screen32.SetActive(false);
		Screen33.SetActive(false);
		Screen34.SetActive(false);
		Screen35.SetActive(false);
	}
	
	/// <summary>
	/// Each step hides the previous object before showing the next, so this sequence keeps only one
	/// Screen object visible at a time.
	/// </summary>
	IEnumerator GoalSequence () {
		Screen01.SetActive(true);
		// The wait ends on a frame boundary, so at low frame rates a step lasts longer than 0.0666
		// s. For example, at 10 fps each step is about 0.1 s.
		yield return new WaitForSeconds(0.0666f);
		Screen01.SetActive(false);
		Screen02.SetActive(true);
		yield return new WaitForSeconds(0.0666f);
		Screen02.SetActive(false);
		Screen03.SetActive(true);
		yield return new WaitForSeconds(0.0666f);
		Screen03.SetActive(false);
		Screen04.SetActive(true);
		yield return new WaitForSeconds(0.0666f);
		Screen04.SetActive(false);
		Screen05.SetActive(true);
		yield return new WaitForSeconds(0.0666f);
		Screen05.SetActive(false);
		Screen06.SetActive(true);
		yield return new WaitForSeconds(0.0666f);
		Screen06.SetActive(false);
		Screen07.SetActive(true);
		yield return new WaitForSeconds(0.0666f);
		Screen07.SetActive(false);
		Screen08.SetActive(true);
		yield return new WaitForSeconds(0.0666f);
		Screen08.SetActive(false);
		Screen09.SetActive(true);
		yield return new WaitForSeconds(0.0666f);
		Screen09.SetActive(false);
		Screen10.SetActive(true);
		yield return new WaitForSeconds(0.0666f);
		Screen10.SetActive(false);
		Screen11.SetActive(true);
		yield return new WaitForSeconds(0.0666f);
		Screen11.SetActive(false);
		Screen12.SetActive(true);
		yield return new WaitForSeconds(0.0666f);
		Screen12.SetActive(false);
		Screen13.SetActive(true);
		yield return new WaitForSeconds(0.0666f);
		Screen13.SetActive(false);
		Screen14.SetActive(true);
		yield return new WaitForSeconds(0.0666f);
		Screen14.SetActive(false);
		Screen15.SetActive(true);
		yield return new WaitForSeconds(0.0666f);
		Screen15.SetActive(false);
		Screen16.SetActive(true);
		yield return new WaitForSeconds(0.0666f);
		Screen16.SetActive(false);
		Screen17.SetActive(true);
		yield return new WaitForSeconds(0.0666f);
		Screen17.SetActive(false);
		Screen18.SetActive(true);
		yield return new WaitForSeconds(0.0666f);
		Screen18.SetActive(false);
		Screen19.SetActive(true);
		yield return new WaitForSeconds(0.0666f);
		Screen19.SetActive(false);
		Screen20.SetActive(true);
		yield return new WaitForSeconds(0.0666f);
		Screen20.SetActive(false);
		Screen21.SetActive(true);
		yield return new WaitForSeconds(0.0666f);
		Screen21.SetActive(false);
		Screen22.SetActive(true);
		yield return new WaitForSeconds(0.0666f);
		Screen22.SetActive(false);
		Screen23.SetActive(true);
		yield return new WaitForSeconds(0.0666f);
		Screen23.SetActive(false);
		Screen24.SetActive(true);
		yield return new WaitForSeconds(0.0666f);
		Screen24.SetActive(false);
		Screen25.SetActive(true);
		yield return new WaitForSeconds(0.0666f);
		Screen25.SetActive(false);
		Screen26.SetActive(true);
		yield return new WaitForSeconds(0.0666f);
		Screen26.SetActive(false);
		Screen27.SetActive(true);
		yield return new WaitForSeconds(0.0666f);
		Screen27.SetActive(false);
		Screen28.SetActive(true);
		yield return new WaitForSeconds(0.0666f);
		Screen28.SetActive(false);
		Screen29.SetActive(true);
		yield return new WaitForSeconds(0.0666f);
		Screen29.SetActive(false);
		Screen30.SetActive(true);
		yield return new WaitForSeconds(0.0666f);
		Screen30.SetActive(false);
		Screen31.SetActive(true);
		yield return new WaitForSeconds(0.0666f);
		Screen31.SetActive(false);
		Screen32.SetActive(true);
		yield return new WaitForSeconds(0.0666f);
		Screen32.SetActive(false);
		Screen33.SetActive(true);
		yield return new WaitForSeconds(0.0666f);
		Screen33.SetActive(false);
		Screen34.SetActive(true);
		yield return new WaitForSeconds(0.0666f);
		Screen34.SetActive(false);
		Screen35.SetActive(true);
		yield return new WaitForSeconds(0.0666f);
		Screen35.SetActive(false);
		// Screen35 is already off at this point. This call also turns off any Screen object that
		// was switched on elsewhere during the run.
		DisableAll();
		// Cleared only after everything is hidden, so a Play that arrives in the same frame starts
		// a new run from a clean state.
		playing = false;
	}
}
