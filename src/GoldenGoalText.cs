/*
 * Plays a flip-book animation: 78 assigned GameObjects are shown one at a time in numbered order,
 * each for a fixed delay, and then all are hidden. Start hides every frame and plays the sequence
 * once. Later runs come from Play, from setting the public play flag, which Update picks up, or
 * from PlayAfter after a delay. Play, the GoalSequence coroutine and OnDisable share the private
 * playing flag, so only one sequence runs at a time. Every Screen field is used with no null
 * check, so an unassigned frame throws when SetActive reaches it and stops that method there.
 */
using UnityEngine;
using System.Collections;

public class GoldenGoalText : MonoBehaviour {
	 
	 public float temp;
	 
	/// <summary>
	/// Frames of the animation, shown in the order of their number. All 78 must be assigned in the
	/// Inspector, because DisableAll and GoalSequence call SetActive on each one directly.
	/// </summary>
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
	public GameObject Screen36;
	public GameObject Screen37;
	public GameObject Screen38;
	public GameObject Screen39;
	public GameObject Screen40;
	public GameObject Screen41;
	public GameObject Screen42;
	public GameObject Screen43;
	public GameObject Screen44;
	public GameObject Screen45;
	public GameObject Screen46;
	public GameObject Screen47;
	public GameObject Screen48;
	public GameObject Screen49;
	public GameObject Screen50;
	public GameObject Screen51;
	public GameObject Screen52;
	public GameObject Screen53;
	public GameObject Screen54;
	public GameObject Screen55;
	public GameObject Screen56;
	public GameObject Screen57;
	public GameObject Screen58;
	public GameObject Screen59;
	public GameObject Screen60;
	public GameObject Screen61;
	public GameObject Screen62;
	public GameObject Screen63;
	public GameObject Screen64;
	public GameObject Screen65;
	public GameObject Screen66;
	public GameObject Screen67;
	public GameObject Screen68;
	public GameObject Screen69;
	public GameObject Screen70;
	public GameObject Screen71;
	public GameObject Screen72;
	public GameObject Screen73;
	public GameObject Screen74;
	public GameObject Screen75;
	public GameObject Screen76;
	public GameObject Screen77;
	public GameObject Screen78;
  
  /// <summary>
  /// Trigger that can be set from the Inspector or by other scripts. Update clears it on the frame
  /// it is seen and calls Play once. If a sequence is already running, that request is dropped, not
  /// queued.
  /// </summary>
  public bool play;
	/// <summary>
	/// True from Play until the sequence's last line, or until the object is disabled. It guards
	/// against starting a second run at the same time.
	/// </summary>
	private bool playing;

	/// <summary>
	/// Disabling stops the running coroutine, so the guard is released here for later runs.
	/// </summary>
	void OnDisable () {
		playing = false;
	}

	/// <summary>
	/// Polls the play flag every frame. This lets a bool field start the sequence without a direct
	/// call to Play.
	/// </summary>
	void Update () {
		if (play) {
			// Cleared before Play is called, so one setting of the flag gives exactly one Play
			// attempt, not one per frame.
			play = false;
			Play ();
		}
	}
	
	/// <summary>
	/// Runs once, when the component is first enabled, so the animation plays automatically at
	/// startup with every frame hidden first.
	/// </summary>
	void Start () {
		DisableAll();
		Play();
	}
	
	/// <summary>
	/// Returns without doing anything while a run is in progress. Otherwise it sets the guard
	/// before starting the coroutine. It also hides all frames, which clears any frame left visible
	/// when OnDisable cut a previous run short.
	/// </summary>
	public void Play () {
		if (!playing) {
			playing = true;
			DisableAll();
			// Unity runs the coroutine up to its first yield inside this call, so Screen01 is
			// already active when Play returns.
			StartCoroutine(GoalSequence());
		}
	}
	
	/// <summary>
	/// Each call starts its own waiting coroutine. For example, two calls of PlayAfter(1) a moment
	/// apart start the sequence once, and the second Play lands while playing is true, so it is
	/// ignored. WaitForSeconds uses scaled time, so a Time.timeScale of 0 holds the wait
	/// indefinitely.
	/// </summary>
	public void PlayAfter (float delay) {
		StartCoroutine(PlayAfterAfter(delay));
	}
	
	/// <summary>
	/// Disabling the object stops this wait along with any running sequence, so the delayed Play
	/// never happens.
	/// </summary>
	private IEnumerator PlayAfterAfter (float delay) {
		yield return new WaitForSeconds(delay);
		Play();
	}
	
	/// <summary>
	/// Hides every frame in numbered order. It is used before a run starts and again after the last
	/// frame, so no frame stays visible outside a run.
	/// </summary>
	private void DisableAll () {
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
		Screen36.SetActive(false);
		Screen37.SetActive(false);
		Screen38.SetActive(false);
		Screen39.SetActive(false);
		Screen40.SetActive(false);
		Screen41.SetActive(false);
		Screen42.SetActive(false);
		Screen43.SetActive(false);
		Screen44.SetActive(false);
		Screen45.SetActive(false);
		Screen46.SetActive(false);
		Screen47.SetActive(false);
		Screen48.SetActive(false);
		Screen49.SetActive(false);
		Screen50.SetActive(false);
		Screen51.SetActive(false);
		Screen52.SetActive(false);
		Screen53.SetActive(false);
		Screen54.SetActive(false);
		Screen55.SetActive(false);
		Screen56.SetActive(false);
		Screen57.SetActive(false);
		Screen58.SetActive(false);
		Screen59.SetActive(false);
		Screen60.SetActive(false);
		Screen61.SetActive(false);
		Screen62.SetActive(false);
		Screen63.SetActive(false);
		Screen64.SetActive(false);
		Screen65.SetActive(false);
		Screen66.SetActive(false);
		Screen67.SetActive(false);
		Screen68.SetActive(false);
		Screen69.SetActive(false);
		Screen70.SetActive(false);
		Screen71.SetActive(false);
		Screen72.SetActive(false);
		Screen73.SetActive(false);
		Screen74.SetActive(false);
		Screen75.SetActive(false);
		Screen76.SetActive(false);
		Screen77.SetActive(false);
		Screen78.SetActive(false);
	}
	
	/// <summary>
	/// Steps through the frames, each time hiding the previous one and showing the next one.
	/// Exactly one frame is active during each wait. The waits add up to about 4.86 seconds over
	/// the 78 frames. WaitForSeconds resumes on the first rendered frame after the time has passed,
	/// so at low frame rates the short waits last at least one frame and the whole run takes
	/// longer.
	/// </summary>
	private IEnumerator GoalSequence () {
		// Shown before the first yield. Frames 01 to 06 each hold for 0.1333 seconds, about 0.8
		// seconds in all.
		Screen01.SetActive(true);
		yield return new WaitForSeconds(0.1333f);
		Screen01.SetActive(false);
		Screen02.SetActive(true);
		yield return new WaitForSeconds(0.1333f);
		Screen02.SetActive(false);
		Screen03.SetActive(true);
		yield return new WaitForSeconds(0.1333f);
		Screen03.SetActive(false);
		Screen04.SetActive(true);
		yield return new WaitForSeconds(0.1333f);
		Screen04.SetActive(false);
		Screen05.SetActive(true);
		yield return new WaitForSeconds(0.1333f);
		Screen05.SetActive(false);
		Screen06.SetActive(true);
		yield return new WaitForSeconds(0.1333f);
		Screen06.SetActive(false);
		Screen07.SetActive(true);
    // Frames 07 and 08 hold for 0.1 seconds each.
    yield return new WaitForSeconds(0.1f);
		Screen07.SetActive(false);
		Screen08.SetActive(true);
    yield return new WaitForSeconds(0.1f);
		Screen08.SetActive(false);
		Screen09.SetActive(true);
		// Frames 09 to 13 hold for 0.1667 seconds each, about 0.83 seconds together, which is the
		// slowest stretch so far.
		yield return new WaitForSeconds(0.1667f);
		Screen09.SetActive(false);
		Screen10.SetActive(true);
		yield return new WaitForSeconds(0.1667f);
		Screen10.SetActive(false);
		Screen11.SetActive(true);
		yield return new WaitForSeconds(0.1667f);
		Screen11.SetActive(false);
		Screen12.SetActive(true);
		yield return new WaitForSeconds(0.1667f);
		Screen12.SetActive(false);
		Screen13.SetActive(true);
		yield return new WaitForSeconds(0.1667f);
		Screen13.SetActive(false);
		Screen14.SetActive(true);
    // Frames 14 to 17 run at 0.0333 seconds each. Frame 18 then holds for 0.1 seconds before the
    // next fast run.
    yield return new WaitForSeconds(0.0333f);
		Screen14.SetActive(false);
		Screen15.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen15.SetActive(false);
		Screen16.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen16.SetActive(false);
		Screen17.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen17.SetActive(false);
		Screen18.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		Screen18.SetActive(false);
		Screen19.SetActive(true);
    // Frames 19 to 45 form the longest uniform run: 27 frames at 0.0333 seconds, about 0.9 seconds
    // in total.
    yield return new WaitForSeconds(0.0333f);
		Screen19.SetActive(false);
		Screen20.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen20.SetActive(false);
		Screen21.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen21.SetActive(false);
		Screen22.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen22.SetActive(false);
		Screen23.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen23.SetActive(false);
		Screen24.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen24.SetActive(false);
		Screen25.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen25.SetActive(false);
		Screen26.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen26.SetActive(false);
		Screen27.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen27.SetActive(false);
		Screen28.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen28.SetActive(false);
		Screen29.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen29.SetActive(false);
		Screen30.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen30.SetActive(false);
		Screen31.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen31.SetActive(false);
		Screen32.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen32.SetActive(false);
		Screen33.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen33.SetActive(false);
		Screen34.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen34.SetActive(false);
		Screen35.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen35.SetActive(false);
		Screen36.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen36.SetActive(false);
		Screen37.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen37.SetActive(false);
		Screen38.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen38.SetActive(false);
		Screen39.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen39.SetActive(false);
		Screen40.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen40.SetActive(false);
		Screen41.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen41.SetActive(false);
		Screen42.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen42.SetActive(false);
		Screen43.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen43.SetActive(false);
		Screen44.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen44.SetActive(false);
		Screen45.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen45.SetActive(false);
		Screen46.SetActive(true);
		// Frame 46 holds for 0.1667 seconds. The waits after it grow, 0.0667 for frames 47 and 48,
		// then 0.1 for 49 and 50, then 0.1333 for 51.
		yield return new WaitForSeconds(0.1667f);
		Screen46.SetActive(false);
		Screen47.SetActive(true);
    yield return new WaitForSeconds(0.0667f);
		Screen47.SetActive(false);
		Screen48.SetActive(true);
    yield return new WaitForSeconds(0.0667f);
		Screen48.SetActive(false);
		Screen49.SetActive(true);
    yield return new WaitForSeconds(0.1f);
		Screen49.SetActive(false);
		Screen50.SetActive(true);
    yield return new WaitForSeconds(0.1f);
		Screen50.SetActive(false);
		Screen51.SetActive(true);
		yield return new WaitForSeconds(0.1333f);
		Screen51.SetActive(false);
		Screen52.SetActive(true);
		// Frames 52 and 53 hold for 0.1667 seconds each, and frame 54 holds for 0.1333 seconds
		// before the closing fast run.
		yield return new WaitForSeconds(0.1667f);
		Screen52.SetActive(false);
		Screen53.SetActive(true);
		yield return new WaitForSeconds(0.1667f);
		Screen53.SetActive(false);
		Screen54.SetActive(true);
		yield return new WaitForSeconds(0.1333f);
		Screen54.SetActive(false);
		Screen55.SetActive(true);
    // Frames 55 to 78 run at 0.0333 seconds each, 24 frames or about 0.8 seconds, which ends the
    // animation.
    yield return new WaitForSeconds(0.0333f);
		Screen55.SetActive(false);
		Screen56.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen56.SetActive(false);
		Screen57.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen57.SetActive(false);
		Screen58.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen58.SetActive(false);
		Screen59.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen59.SetActive(false);
		Screen60.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen60.SetActive(false);
		Screen61.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen61.SetActive(false);
		Screen62.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen62.SetActive(false);
		Screen63.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen63.SetActive(false);
		Screen64.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen64.SetActive(false);
		Screen65.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen65.SetActive(false);
		Screen66.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen66.SetActive(false);
		Screen67.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen67.SetActive(false);
		Screen68.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen68.SetActive(false);
		Screen69.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen69.SetActive(false);
		Screen70.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen70.SetActive(false);
		Screen71.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen71.SetActive(false);
		Screen72.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen72.SetActive(false);
		Screen73.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen73.SetActive(false);
		Screen74.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen74.SetActive(false);
		Screen75.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen75.SetActive(false);
		Screen76.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen76.SetActive(false);
		Screen77.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen77.SetActive(false);
		Screen78.SetActive(true);
    yield return new WaitForSeconds(0.0333f);
		Screen78.SetActive(false);
		// Hides every frame again after Screen78, so the sequence always finishes with all frames
		// inactive.
		DisableAll();
		// Cleared only here, after the last frame, so Play stays blocked for the whole sequence.
		// OnDisable also clears it, since disabling stops the coroutine before this line.
		playing = false;
	}
}
