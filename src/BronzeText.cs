/*
 * Plays a flipbook of about three seconds by activating 63 GameObjects one after another, each
 * shown alone for a fixed hold and then hidden. Start hides them all, Play starts the GoalSequence
 * coroutine unless one is already running, and PlayAfter starts it after a delay. The playing flag
 * is the only shared state: Play sets it and GoalSequence clears it after the last frame, so a
 * second Play in between is ignored. All holds use WaitForSeconds, which counts scaled time, so a
 * Time.timeScale below 1 stretches the whole sequence.
 */
using UnityEngine;
using System.Collections;

public class BronzeText : MonoBehaviour {

	public float temp=0;
	
	
	/// <summary>
	/// Frames in play order, from Screen01 first to Screen63 last. Every one must be assigned,
	/// because SetActive on a missing one throws and stops the coroutine.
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

	

	/// <summary>
	/// True from Play until GoalSequence finishes; it prevents overlapping runs, which would show
	/// two frames at once.
	/// </summary>
	bool playing=false;
	
	
	
	
	// Use this for initialization
	void Start() {
		// Hides every frame before anything can call Play, so none shows while idle.
		DisableAll();
	}
	
	
	public void Play ()
	{
		
		// Calls made while a run is in progress are dropped, not queued.
		if(!playing)
		{
			
			playing = true;
			// The run belongs to this MonoBehaviour and ends early if its GameObject is
			// deactivated.
			StartCoroutine (GoalSequence());	
		}
		
	}
	
	public void PlayAfter (float delay)
	{
		// Not guarded itself: each call waits its delay and then goes through Play, so the playing
		// check applies when the delay ends, not when PlayAfter is called.
		StartCoroutine(PlayAfterAfter(delay));
	}
	
	/// <summary>
	/// Coroutine behind PlayAfter; it also stops if this GameObject is deactivated before the delay
	/// ends.
	/// </summary>
	IEnumerator PlayAfterAfter (float delay)
	{
		// This wait is in scaled time, so a slowed timeScale lengthens the delay.
		yield return new WaitForSeconds(delay);
		Play();
	}
	
	
	/// <summary>
	/// Deactivates all 63 frames; it is used at start and again after the last frame.
	/// </summary>
	void DisableAll ()
	{
		// Order follows the fields, so adding a frame means adding a field, a line here and a step
		// in GoalSequence.
		Screen01.SetActive (false);
		Screen02.SetActive (false);
		Screen03.SetActive (false);
		Screen04.SetActive (false);
		Screen05.SetActive (false);
		Screen06.SetActive (false);
		Screen07.SetActive (false);
		Screen08.SetActive (false);
		Screen09.SetActive (false);
		Screen10.SetActive (false);
		Screen11.SetActive (false);
		Screen12.SetActive (false);
		Screen13.SetActive (false);
		Screen14.SetActive (false);
		Screen15.SetActive (false);
		Screen16.SetActive (false);
		Screen17.SetActive (false);
		Screen18.SetActive (false);
		Screen19.SetActive (false);
		Screen20.SetActive (false);
		Screen21.SetActive (false);
		Screen22.SetActive (false);
		Screen23.SetActive (false);
		Screen24.SetActive (false);
		Screen25.SetActive (false);
		Screen26.SetActive (false);
		Screen27.SetActive (false);
		Screen28.SetActive (false);
		Screen29.SetActive (false);
		Screen30.SetActive (false);
		Screen31.SetActive (false);
		Screen32.SetActive (false);
		Screen33.SetActive (false);
		Screen34.SetActive (false);
		Screen35.SetActive (false);
		Screen36.SetActive (false);
		Screen37.SetActive (false);
		Screen38.SetActive (false);
		Screen39.SetActive (false);
		Screen40.SetActive (false);
		Screen41.SetActive (false);
		Screen42.SetActive (false);
		Screen43.SetActive (false);
		Screen44.SetActive (false);
		Screen45.SetActive (false);
		Screen46.SetActive (false);
		Screen47.SetActive (false);
		Screen48.SetActive (false);
		Screen49.SetActive (false);
		Screen50.SetActive (false);
		Screen51.SetActive (false);
		Screen52.SetActive (false);
		Screen53.SetActive (false);
		Screen54.SetActive (false);
		Screen55.SetActive (false);
		Screen56.SetActive (false);
		Screen57.SetActive (false);
		Screen58.SetActive (false);
		Screen59.SetActive (false);
		Screen60.SetActive (false);
		Screen61.SetActive (false);
		Screen62.SetActive (false);
		Screen63.SetActive (false);
		
		
	}

	/// <summary>
	/// Each step activates one frame, waits its hold, then deactivates it before the next, so at
	/// most one frame is visible. WaitForSeconds resumes on the first rendered frame after the time
	/// passes, so a 0.0333 s hold lasts at least one frame and longer at low frame rates. From the
	/// call, the run takes 0.1 s of start delay, about 1.2 s for Screen01 to Screen31 and about 1.7
	/// s for Screen32 to Screen63, about 3 s in all.
	/// </summary>
	IEnumerator GoalSequence()
    {
		
		
		// ADJUST DELAY
		yield return new WaitForSeconds(0.1f);// 0.1	


		//INTRO ZOOM IN! 500kb

		Screen01.SetActive(true);
		// The first frame holds for twice the usual 0.0333 s.
		yield return new WaitForSeconds(0.0667f);	
		Screen01.SetActive(false);
		
		Screen02.SetActive(true);
		// Screen02 through Screen29 each hold for 0.0333 s, about a thirtieth of a second, which
		// makes 28 frames and about 0.93 s in all.
		yield return new WaitForSeconds(0.0333f);	
		Screen02.SetActive(false);
		
		Screen03.SetActive(true);
		yield return new WaitForSeconds(0.0333f);	
		Screen03.SetActive(false);
		
		Screen04.SetActive(true);
		yield return new WaitForSeconds(0.0333f);	
		Screen04.SetActive(false);
		
		Screen05.SetActive(true);
		yield return new WaitForSeconds(0.0333f);	
		Screen05.SetActive(false);
		
		Screen06.SetActive(true);
		yield return new WaitForSeconds(0.0333f);	
		Screen06.SetActive(false);
		
		Screen07.SetActive(true);
		yield return new WaitForSeconds(0.0333f);	
		Screen07.SetActive(false);
		
		Screen08.SetActive(true);
		yield return new WaitForSeconds(0.0333f);	
		Screen08.SetActive(false);
		
		Screen09.SetActive(true);
		yield return new WaitForSeconds(0.0333f);	
		Screen09.SetActive(false);
		
		Screen10.SetActive(true);
		yield return new WaitForSeconds(0.0333f);	
		Screen10.SetActive(false);
		
		Screen11.SetActive(true);
		yield return new WaitForSeconds(0.0333f);	
		Screen11.SetActive(false);
		
		Screen12.SetActive(true);
		yield return new WaitForSeconds(0.0333f);	
		Screen12.SetActive(false);
		
		Screen13.SetActive(true);
		yield return new WaitForSeconds(0.0333f);	
		Screen13.SetActive(false);
		
		Screen14.SetActive(true);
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
		yield return new WaitForSeconds(0.0333f);	
		Screen18.SetActive(false);
		
		Screen19.SetActive(true);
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
		// Screen30 holds four times as long, 0.1333 s, before Screen31's 0.0667 s.
		yield return new WaitForSeconds(0.1333f);	
		Screen30.SetActive(false);
		
		Screen31.SetActive(true);
		yield return new WaitForSeconds(0.0667f);	
		Screen31.SetActive(false);
		
		
		
		
		// TEXT S02:04 WHITE
		// TYPE-IN SPEED 0.067
		
		Screen32.SetActive(true);
		// Screen32 holds for 0.0667 s; Screen33 and Screen34 then hold for 0.1 s, three times the
		// base step.
		yield return new WaitForSeconds(0.0667f);	
		Screen32.SetActive(false);
		
		Screen33.SetActive(true);
		yield return new WaitForSeconds(0.1f);	
		Screen33.SetActive(false);
		
		
		// S04:06
		
		Screen34.SetActive(true); // REUSED
		yield return new WaitForSeconds(0.1f);	
		Screen34.SetActive(false);
		
		Screen35.SetActive(true);// REUSED
		// Screen35 to Screen39 hold for 0.1333, 0.0333, 0.1667, 0.1667 and 0.1333 s, the longest
		// holds in the sequence.
		yield return new WaitForSeconds(0.1333f);	
		Screen35.SetActive(false);
		
		Screen36.SetActive(true);// REUSED
		yield return new WaitForSeconds(0.0333f);	
		Screen36.SetActive(false);
		
		// S06:16
		
		Screen37.SetActive(true);// REUSED
		yield return new WaitForSeconds(0.1667f);	
		Screen37.SetActive(false);
		
		Screen38.SetActive(true);// REUSED
		yield return new WaitForSeconds(0.1667f);	
		Screen38.SetActive(false);
		
		Screen39.SetActive(true);// REUSED
		yield return new WaitForSeconds(0.1333f);	
		Screen39.SetActive(false);
		
		
		// S16 - WHITE
		Screen40.SetActive(true);
		// Screen40 through Screen63 return to 0.0333 s each, which makes 24 frames and about 0.8
		// s.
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
		yield return new WaitForSeconds(0.0333f);	
		Screen46.SetActive(false);
		
		Screen47.SetActive(true);
		yield return new WaitForSeconds(0.0333f);	
		Screen47.SetActive(false);
		
		Screen48.SetActive(true);
		yield return new WaitForSeconds(0.0333f);	
		Screen48.SetActive(false);
		
		Screen49.SetActive(true);
		yield return new WaitForSeconds(0.0333f);	
		Screen49.SetActive(false);
		
		Screen50.SetActive(true);
		yield return new WaitForSeconds(0.0333f);	
		Screen50.SetActive(false);
		
		Screen51.SetActive(true);
		yield return new WaitForSeconds(0.0333f);	
		Screen51.SetActive(false);
		
		Screen52.SetActive(true);
		yield return new WaitForSeconds(0.0333f);	
		Screen52.SetActive(false);
		
		Screen53.SetActive(true);
		yield return new WaitForSeconds(0.0333f);	
		Screen53.SetActive(false);
		
		Screen54.SetActive(true);
		yield return new WaitForSeconds(0.0333f);	
		Screen54.SetActive(false);
		
		Screen55.SetActive(true);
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
		// Screen63 is hidden like every other frame, so nothing stays on screen at the end.
		Screen63.SetActive(false);


		// Leaves all 63 frames inactive, whatever else activated them during the run.
		DisableAll ();
		// Cleared only after the last hold, so Play can start a new run only from this point on.
		playing = false;

        yield break;
    }
}
