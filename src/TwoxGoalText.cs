/*
 * Plays a fixed frame-by-frame animation by switching on fifty GameObjects one at a time. Start
 * hides every frame. Setting play, or calling Play directly, starts the GoalSequence coroutine
 * unless one is already running. The coroutine steps through the frames with hand-tuned delays,
 * then hides everything and clears playing so the sequence can run again.
 */
using UnityEngine;
using System.Collections;

public class TwoxGoalText : MonoBehaviour 
{
	public float temp;
	
	/// <summary>
	/// Frames in display order; each must be assigned, since DisableAll and GoalSequence
	/// dereference every one without a null check and a missing frame throws and halts the run.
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
	
	/// <summary>
	/// Inspector trigger: setting it true starts the sequence on the next Update, which resets it
	/// to false so it acts once per set.
	/// </summary>
	public bool play = false;
	/// <summary>
	/// True from Play until GoalSequence ends; blocks overlapping runs so two coroutines never
	/// toggle the same frames.
	/// </summary>
	private bool playing;

	// Use this for initialization
	void Start () 
	{
		playing = false;
		// Ensures no frame is visible before the first play, whatever state the frames were saved
		// in.
		DisableAll();
	}
	
	void DisableAll () 
	{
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
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(play)
		{
			play = false;
			// Play is public, so other scripts can start the sequence directly without going
			// through the flag.
			Play();
		}
	}
	public void Play () 
	{
		DDebugger.LogError("PLAY");
		// A call made while a sequence runs is dropped, not queued; only the log line still
		// happens.
		if(!playing){
			playing = true;
			
		// The coroutine belongs to this MonoBehaviour, and Unity stops it if this GameObject is
		// deactivated or destroyed.
		StartCoroutine(GoalSequence());
		}
	}
	
	IEnumerator GoalSequence () 
	{
		DDebugger.LogError("PLAYs");
		// Every step hides the current frame before showing the next, so exactly one frame is
		// active at a time. The delays are near whole multiples of 1/30 s: 0.0333 is one step,
		// 0.0667 two, 0.1 three, 0.1333 four, 0.1667 five.
		Screen01.SetActive(true);
		
		// WaitForSeconds uses scaled time and resumes on the first frame after the delay, so each
		// frame stays up at least this long, and longer at low frame rates or a slow time scale.
		yield return new WaitForSeconds(0.1333f);
		Screen01.SetActive(false);
		Screen02.SetActive(true);
		
		
	
		yield return new WaitForSeconds(0.1f);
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
		
		yield return new WaitForSeconds(0.1333f);
		Screen07.SetActive(false);
		Screen08.SetActive(true);
		
		yield return new WaitForSeconds(0.1333f);
		Screen08.SetActive(false);
		Screen09.SetActive(true);
		
		yield return new WaitForSeconds(0.1333f);
		Screen09.SetActive(false);
		Screen10.SetActive(true);
		
		
		// From here the pace doubles to 0.0667 s per frame, apart from the 0.1 s hold on frame 12.
		yield return new WaitForSeconds(0.0667f);
		Screen10.SetActive(false);
		Screen11.SetActive(true);
		
		yield return new WaitForSeconds(0.0667f);
		Screen11.SetActive(false);
		Screen12.SetActive(true);
		
		yield return new WaitForSeconds(0.1f);
		Screen12.SetActive(false);
		Screen13.SetActive(true);
		
		yield return new WaitForSeconds(0.0667f);
		Screen13.SetActive(false);
		Screen14.SetActive(true);
		
		// Frames 14 to 16 get the longest regular holds, 0.1667 s each.
		yield return new WaitForSeconds(0.1667f);
		Screen14.SetActive(false);
		Screen15.SetActive(true);
		
		yield return new WaitForSeconds(0.1667f);
		Screen15.SetActive(false);
		Screen16.SetActive(true);
		
		yield return new WaitForSeconds(0.1667f);
		Screen16.SetActive(false);
		Screen17.SetActive(true);
		
		yield return new WaitForSeconds(0.0667f);
		Screen17.SetActive(false);
		Screen18.SetActive(true);
		
		yield return new WaitForSeconds(0.0667f);
		Screen18.SetActive(false);
		Screen19.SetActive(true);
		
		yield return new WaitForSeconds(0.0667f);
		Screen19.SetActive(false);
		Screen20.SetActive(true);
		
		yield return new WaitForSeconds(0.0667f);
		Screen20.SetActive(false);
		Screen21.SetActive(true);
		
		yield return new WaitForSeconds(0.0667f);
		Screen21.SetActive(false);
		Screen22.SetActive(true);
		
		yield return new WaitForSeconds(0.0667f);
		Screen22.SetActive(false);
		Screen23.SetActive(true);
		
		yield return new WaitForSeconds(0.0667f);
		Screen23.SetActive(false);
		Screen24.SetActive(true);
		
		yield return new WaitForSeconds(0.0667f);
		Screen24.SetActive(false);
		Screen25.SetActive(true);
		
		yield return new WaitForSeconds(0.0667f);
		Screen25.SetActive(false);
		Screen26.SetActive(true);
		
		yield return new WaitForSeconds(0.0667f);
		Screen26.SetActive(false);
		Screen27.SetActive(true);
		
		yield return new WaitForSeconds(0.0667f);
		Screen27.SetActive(false);
		Screen28.SetActive(true);
		
		// Frames 28 to 49 mix one-, two-, three- and four-step holds.
		yield return new WaitForSeconds(0.0333f);
		Screen28.SetActive(false);
		Screen29.SetActive(true);
		
		yield return new WaitForSeconds(0.0333f);
		Screen29.SetActive(false);
		Screen30.SetActive(true);
		
		yield return new WaitForSeconds(0.1f);
		Screen30.SetActive(false);
		Screen31.SetActive(true);
		
		yield return new WaitForSeconds(0.0333f);
		Screen31.SetActive(false);
		Screen32.SetActive(true);
		
		yield return new WaitForSeconds(0.0667f);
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
		
		yield return new WaitForSeconds(0.1f);
		Screen37.SetActive(false);
		Screen38.SetActive(true);
		
		yield return new WaitForSeconds(0.0667f);
		Screen38.SetActive(false);
		Screen39.SetActive(true);
		
		yield return new WaitForSeconds(0.0667f);
		Screen39.SetActive(false);
		Screen40.SetActive(true);
		
		yield return new WaitForSeconds(0.0667f);
		Screen40.SetActive(false);
		Screen41.SetActive(true);
		
		yield return new WaitForSeconds(0.0667f);
		Screen41.SetActive(false);
		Screen42.SetActive(true);
		
		yield return new WaitForSeconds(0.0667f);
		Screen42.SetActive(false);
		Screen43.SetActive(true);
		
		yield return new WaitForSeconds(0.0667f);
		Screen43.SetActive(false);
		Screen44.SetActive(true);
		
		yield return new WaitForSeconds(0.0667f);
		Screen44.SetActive(false);
		Screen45.SetActive(true);
		
		yield return new WaitForSeconds(0.0667f);
		Screen45.SetActive(false);
		Screen46.SetActive(true);
		
		yield return new WaitForSeconds(0.0667f);
		Screen46.SetActive(false);
		Screen47.SetActive(true);
		
		yield return new WaitForSeconds(0.0333f);
		Screen47.SetActive(false);
		Screen48.SetActive(true);
		
		yield return new WaitForSeconds(0.1333f);
		Screen48.SetActive(false);
		Screen49.SetActive(true);
		
		yield return new WaitForSeconds(0.0333f);
		Screen49.SetActive(false);
		Screen50.SetActive(true);
		
		// The last frame stays up for 0.3 s. Across the whole sequence, the 49 transitions total
		// 120 thirtieths (4.0 s), so with this hold a run lasts about 4.3 s.
		yield return new WaitForSeconds(0.3f);
		Screen50.SetActive(false);
		
		// Hides all frames again so the object ends fully blank before playing is cleared.
		DisableAll();
		
		// Cleared last, so a Play call that arrives during the final hold is still ignored.
		playing = false;
	}

}
