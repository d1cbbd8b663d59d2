/*
 * Plays a fixed flip-book animation by showing 25 GameObjects one at a time, each for its own
 * hard-coded time. Start hides every frame object, Play launches the GoalSequence coroutine, and
 * the playing flag turns further Play calls into no-ops until the run ends. A run lasts about 1.77
 * s in total, and the last frame is hidden at the end so nothing stays on screen.
 */
using System.Collections;
using UnityEngine;

public class FullTimeText : MonoBehaviour
{
	public float temp;

	/// <summary>
	/// Frame objects in display order; each must be assigned, because DisableAll and GoalSequence
	/// call SetActive on every one without a null check.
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

	/// <summary>
	/// True from the moment Play starts the coroutine until the coroutine's last step, so two runs
	/// never toggle the same frames at once.
	/// </summary>
	private bool playing;

	private void Start()
	{
		// Hides all frames at startup so that only the coroutine decides which one is visible.
		DisableAll();
	}


	private void DisableAll()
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
	}

	public void Play()
	{
		// A call made while a run is in progress is ignored; it does not restart the animation.
		if (!playing)
		{
			playing = true;
			StartCoroutine(GoalSequence());
		}
	}

	IEnumerator GoalSequence()
	{
		// Waits until the current frame has finished rendering before the first frame object
		// appears.
		yield return new WaitForEndOfFrame();
		Screen01.SetActive(true);
		// Each step hides the previous object and shows the next, so exactly one is active at a
		// time. The waits are multiples of about 0.0333 s; for example, 0.1667 is five of them.
		// WaitForSeconds resumes on the first frame after the time has passed, so real step
		// lengths depend on the frame rate.
		yield return new WaitForSeconds(0.1667f);
		Screen01.SetActive(false);
		Screen02.SetActive(true);
		yield return new WaitForSeconds(0.0333f);
		Screen02.SetActive(false);
		Screen03.SetActive(true);
		yield return new WaitForSeconds(0.0333f);
		Screen03.SetActive(false);
		Screen04.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		Screen04.SetActive(false);
		Screen05.SetActive(true);
		yield return new WaitForSeconds(0.1333f);
		Screen05.SetActive(false);
		Screen06.SetActive(true);
		yield return new WaitForSeconds(0.0333f);
		Screen06.SetActive(false);
		Screen07.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		Screen07.SetActive(false);
		Screen08.SetActive(true);
		yield return new WaitForSeconds(0.2333f);
		Screen08.SetActive(false);
		Screen09.SetActive(true);
		yield return new WaitForSeconds(0.0667f);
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
		yield return new WaitForSeconds(0.0667f);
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
		yield return new WaitForSeconds(0.1333f);
		Screen19.SetActive(false);
		Screen20.SetActive(true);
		yield return new WaitForSeconds(0.0333f);
		Screen20.SetActive(false);
		Screen21.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		Screen21.SetActive(false);
		Screen22.SetActive(true);
		yield return new WaitForSeconds(0.0333f);
		Screen22.SetActive(false);
		Screen23.SetActive(true);
		yield return new WaitForSeconds(0.0333f);
		Screen23.SetActive(false);
		Screen24.SetActive(true);
		yield return new WaitForSeconds(0.0667f);
		Screen24.SetActive(false);
		Screen25.SetActive(true);
		yield return new WaitForSeconds(0.0333f);
		Screen25.SetActive(false);

		// Cleared only here, so Play can start a new run once Screen25 has been hidden.
		playing = false;
	}
}
