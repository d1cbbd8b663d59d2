/*
 * Plays a flip-book animation by switching 78 assigned GameObjects on one at a time, each held for
 * a fixed time, then hiding them all again. Start hides every frame, Play launches the
 * GoalSequence coroutine unless one is already running, and PlayAfter calls Play after a delay.
 * The playing flag is the only state shared between these calls: Play sets it and GoalSequence
 * clears it after its last frame, so requests that overlap a running animation are dropped, not
 * queued or restarted.
 */
using UnityEngine;
using System.Collections;

public class GoldText : MonoBehaviour
{
	public float temp;
	/// <summary>
	/// Screen01 to Screen78 are the animation frames in play order. Every one must be assigned,
	/// because DisableAll and GoalSequence call SetActive on each field with no null check. The
	/// first unassigned field throws a NullReferenceException and stops the method at that point.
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
	/// Stays true from the moment Play starts GoalSequence until the final step of that sequence.
	/// Play checks it so that a second call during the animation does nothing.
	/// </summary>
	bool playing;

	// Use this for initialization
	void Start () 
	{
		// Hides all 78 frames before the first Play, so only the frame GoalSequence turns on is
		// visible. Frames left active in the scene would otherwise show from the start and overlap
		// the animation.
		DisableAll ();
	}
	
	public void Play()
	{
		// Repeated calls during an animation are ignored rather than restarting it. Two running
		// GoalSequence coroutines would switch the same frames on and off out of step with each
		// other.
		if(!playing)
		{
			playing = true;
			StartCoroutine (GoalSequence());
		}
	}
	
	public void PlayAfter(float delay)
	{
		// Each call starts its own waiting coroutine, so two PlayAfter calls schedule two Play
		// calls. Any Play that lands while an animation is still running is dropped by the playing
		// check.
		StartCoroutine (PlayAfterAfter(delay));
	}
	
	IEnumerator PlayAfterAfter(float delay)
	{
		// WaitForSeconds counts scaled game time. A Time.timeScale of 0 holds the delay
		// indefinitely, and a Time.timeScale of 2 halves it in real seconds.
		yield return new WaitForSeconds (delay);
		Play();
	}
	
	/// <summary>
	/// Switches every frame off, Screen01 through Screen78 in order. It is used at Start and again
	/// after the last frame, so the next Play begins from a fully hidden set.
	/// </summary>
	void DisableAll()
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
	/// Runs the frames as a chain of steps that each hide the previous frame, show the next one and
	/// wait. If all frames started hidden, only one is visible at a time. The holds add up to about
	/// 4.86 seconds of scaled time, and the comments below give the start time of each group.
	/// </summary>
	IEnumerator GoalSequence() 
	{
		Screen01.SetActive(true);
		// Frames 1 to 6 are each held for 0.1333 s, so frame 7 appears at about 0.7998 s.
		yield return new WaitForSeconds(.1333f); 
		
		Screen01.SetActive(false);
		Screen02.SetActive(true);
		yield return new WaitForSeconds(.1333f); 
		
		Screen02.SetActive(false);
		Screen03.SetActive(true);
		yield return new WaitForSeconds(.1333f); 
		
		Screen03.SetActive(false);
		Screen04.SetActive(true);
		yield return new WaitForSeconds(.1333f); 
		
		Screen04.SetActive(false);
		Screen05.SetActive(true);
		yield return new WaitForSeconds(.1333f); 
		
		Screen05.SetActive(false);
		Screen06.SetActive(true);
		yield return new WaitForSeconds(.1333f); 
		
		Screen06.SetActive(false);
		Screen07.SetActive(true);
		// Frames 7 and 8 hold for 0.1 s each, so frame 9 starts at about 0.9998 s.
		yield return new WaitForSeconds(.1f); 
		
		Screen07.SetActive(false);
		Screen08.SetActive(true);
		yield return new WaitForSeconds(.1f); 
		
		Screen08.SetActive(false);
		Screen09.SetActive(true);
		// Frames 9 to 13 hold for 0.1667 s each, five holds totalling about 0.8335 s, so frame 14
		// starts at about 1.8333 s.
		yield return new WaitForSeconds(.1667f); 
		
		Screen09.SetActive(false);
		Screen10.SetActive(true);
		yield return new WaitForSeconds(.1667f); 
		
		Screen10.SetActive(false);
		Screen11.SetActive(true);
		yield return new WaitForSeconds(.1667f); 
		
		Screen11.SetActive(false);
		Screen12.SetActive(true);
		yield return new WaitForSeconds(.1667f); 
		
		Screen12.SetActive(false);
		Screen13.SetActive(true);
		yield return new WaitForSeconds(.1667f); 
		
		Screen13.SetActive(false);
		Screen14.SetActive(true);
		// Frames 14 to 17 switch every 0.0333 s, reaching frame 18 at about 1.9665 s. A coroutine
		// resumes on the first rendered frame after its wait has elapsed, so at low frame rates
		// these short steps last longer than written.
		yield return new WaitForSeconds(.0333f); 
		
		Screen14.SetActive(false);
		Screen15.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen15.SetActive(false);
		Screen16.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen16.SetActive(false);
		Screen17.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen17.SetActive(false);
		Screen18.SetActive(true);
		// Frame 18 breaks the quick run with a single 0.1 s hold, and frame 19 starts at about
		// 2.0665 s.
		yield return new WaitForSeconds(.1f); 
		
		Screen18.SetActive(false);
		Screen19.SetActive(true);
		// Frames 19 to 45 switch every 0.0333 s. These 27 frames take about 0.8991 s, so frame 46
		// starts at about 2.9656 s.
		yield return new WaitForSeconds(.0333f); 
		
		Screen19.SetActive(false);
		Screen20.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen20.SetActive(false);
		Screen21.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen21.SetActive(false);
		Screen22.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen22.SetActive(false);
		Screen23.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen23.SetActive(false);
		Screen24.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen24.SetActive(false);
		Screen25.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen25.SetActive(false);
		Screen26.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen26.SetActive(false);
		Screen27.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen27.SetActive(false);
		Screen28.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen28.SetActive(false);
		Screen29.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen29.SetActive(false);
		Screen30.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen30.SetActive(false);
		Screen31.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen31.SetActive(false);
		Screen32.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen32.SetActive(false);
		Screen33.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen33.SetActive(false);
		Screen34.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen34.SetActive(false);
		Screen35.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen35.SetActive(false);
		Screen36.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen36.SetActive(false);
		Screen37.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen37.SetActive(false);
		Screen38.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen38.SetActive(false);
		Screen39.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen39.SetActive(false);
		Screen40.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen40.SetActive(false);
		Screen41.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen41.SetActive(false);
		Screen42.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen42.SetActive(false);
		Screen43.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen43.SetActive(false);
		Screen44.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen44.SetActive(false);
		Screen45.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen45.SetActive(false);
		Screen46.SetActive(true);
		// Frame 46 holds for 0.1667 s, and frame 47 starts at about 3.1323 s.
		yield return new WaitForSeconds(.1667f); 
		
		Screen46.SetActive(false);
		Screen47.SetActive(true);
		// Frames 47 and 48 hold for 0.0667 s each, so frame 49 starts at about 3.2657 s.
		yield return new WaitForSeconds(.0667f); 
		
		Screen47.SetActive(false);
		Screen48.SetActive(true);
		yield return new WaitForSeconds(.0667f); 
		
		Screen48.SetActive(false);
		Screen49.SetActive(true);
		// Frames 49 and 50 hold for 0.1 s each, and frame 51 starts at about 3.4657 s.
		yield return new WaitForSeconds(.1f); 
		
		Screen49.SetActive(false);
		Screen50.SetActive(true);
		yield return new WaitForSeconds(.1f); 
		
		Screen50.SetActive(false);
		Screen51.SetActive(true);
		// Frame 51 holds for 0.1333 s, frames 52 and 53 for 0.1667 s each, and frame 54 for 0.1333
		// s, so frame 55 starts at about 4.0657 s.
		yield return new WaitForSeconds(.1333f); 
		
		Screen51.SetActive(false);
		Screen52.SetActive(true);
		yield return new WaitForSeconds(.1667f); 
		
		Screen52.SetActive(false);
		Screen53.SetActive(true);
		yield return new WaitForSeconds(.1667f); 
		
		Screen53.SetActive(false);
		Screen54.SetActive(true);
		yield return new WaitForSeconds(.1333f); 
		
		Screen54.SetActive(false);
		Screen55.SetActive(true);
		// Frames 55 to 78 switch every 0.0333 s. These 24 frames take about 0.7992 s, ending the
		// run at about 4.8649 s.
		yield return new WaitForSeconds(.0333f); 
		
		Screen55.SetActive(false);
		Screen56.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen56.SetActive(false);
		Screen57.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen57.SetActive(false);
		Screen58.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen58.SetActive(false);
		Screen59.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen59.SetActive(false);
		Screen60.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen60.SetActive(false);
		Screen61.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen61.SetActive(false);
		Screen62.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen62.SetActive(false);
		Screen63.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen63.SetActive(false);
		Screen64.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen64.SetActive(false);
		Screen65.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen65.SetActive(false);
		Screen66.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen66.SetActive(false);
		Screen67.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen67.SetActive(false);
		Screen68.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen68.SetActive(false);
		Screen69.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen69.SetActive(false);
		Screen70.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen70.SetActive(false);
		Screen71.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen71.SetActive(false);
		Screen72.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen72.SetActive(false);
		Screen73.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen73.SetActive(false);
		Screen74.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen74.SetActive(false);
		Screen75.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen75.SetActive(false);
		Screen76.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen76.SetActive(false);
		Screen77.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen77.SetActive(false);
		Screen78.SetActive(true);
		yield return new WaitForSeconds(.0333f); 
		
		Screen78.SetActive(false);
		// DisableAll runs before playing is cleared, so every frame is already hidden by the time
		// Play can accept a new call.
		DisableAll();
		// Clearing the flag last lets the next Play start a new sequence. Until this point, Play
		// ignores every call.
		playing = false;
	}
}
