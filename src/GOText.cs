/*
 * Shows 27 GameObjects one after another on a fixed schedule and raises the public greenLit flag
 * when the nineteenth object appears. Awake sets a static instance reference so other code can
 * reach the live component, and OnDestroy clears it. Play starts a run unless one is already
 * going, StartLightIn starts one after a delay, and STOP halts every coroutine on this component
 * and hides all frames.
 */
using System;
using System.Collections;
using UnityEngine;

public class GOText : MonoBehaviour
{
    /// <summary>
    /// Holds the most recently awakened copy; destroying any copy sets it to null, even if another
    /// copy is still alive.
    /// </summary>
    public static GOText instance;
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

	/// <summary>
	/// False from the start of a run until the nineteenth frame appears, about 3.1 s after Play. It
	/// then stays true until the next Play or StartLightIn resets it.
	/// </summary>
	public bool greenLit;
	private bool playing;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

	void Start()
	{
		DisableAll();
	}
	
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
	}

    public void STOP()
    {
        // Stopping all coroutines also cancels a pending StartLightInAfter delay, not only
        // GoalSequence.
        StopAllCoroutines();
        DisableAll();
    }

	public void Play()
	{
		if (!playing)
		{
			playing = true;
			// Reset on every new run so that callers polling greenLit never see the value left
			// from the previous run.
			greenLit = false;
			StartCoroutine(GoalSequence());
		}
	}

	public void StartLightIn(float delay)
	{
		// Cleared at once rather than when the delayed Play runs, so the flag reads false for the
		// whole delay.
		greenLit = false;
		StartCoroutine(StartLightInAfter(delay));
	}

	IEnumerator StartLightInAfter(float delay)
	{
		yield return new WaitForSeconds(delay);
		// Goes through Play, so if a run is still under way when the delay ends, this call does
		// nothing.
		Play();
	}

	IEnumerator GoalSequence()
	{
		// The waits up to Screen19 add up to about 3.10 s (0.1 + 0.3667 + 0.6 + 0.2667 + ...). The
		// whole run takes about 4.13 s.
		yield return new WaitForSeconds(0.1f);
		Screen01.SetActive(true);
		yield return new WaitForSeconds(0.3667f);
		Screen01.SetActive(false);
		Screen02.SetActive(true);
		yield return new WaitForSeconds(0.6f);//0.6
		Screen02.SetActive(false);
		Screen03.SetActive(true);
		yield return new WaitForSeconds(0.2667f);//0.2667
		Screen03.SetActive(false);
		Screen04.SetActive(true);
		yield return new WaitForSeconds(0.1333f);
		Screen04.SetActive(false);
		Screen05.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		Screen05.SetActive(false);
		Screen06.SetActive(true);
		yield return new WaitForSeconds(0.3333f);
		Screen06.SetActive(false);
		Screen07.SetActive(true);
		yield return new WaitForSeconds(0.2667f);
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
        // Forces a full garbage collection while Screen11 is showing; it blocks the main thread
        // during this step.
        GC.Collect();
		yield return new WaitForSeconds(0.0333f);
		Screen11.SetActive(false);
		Screen12.SetActive(true);
		yield return new WaitForSeconds(0.0667f);
		Screen12.SetActive(false);
		Screen13.SetActive(true);
		yield return new WaitForSeconds(0.2667f);
		Screen13.SetActive(false);
		Screen14.SetActive(true);
		yield return new WaitForSeconds(0.0333f);
		Screen14.SetActive(false);
		Screen15.SetActive(true);
		yield return new WaitForSeconds(0.1333f);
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

		// Set when Screen19 appears. This frame then gets the longest hold in the sequence, 0.6667
		// s.
		greenLit = true;
 
		yield return new WaitForSeconds(0.6667f);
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
		yield return new WaitForSeconds(0.1f);
		Screen23.SetActive(false);
		Screen24.SetActive(true);
		yield return new WaitForSeconds(0.0333f);
		Screen24.SetActive(false);
		Screen25.SetActive(true);
		yield return new WaitForSeconds(0.0333f);
		Screen25.SetActive(false);
		Screen26.SetActive(true);
		yield return new WaitForSeconds(0.0667f);
		Screen26.SetActive(false);
		Screen27.SetActive(true);
		yield return new WaitForSeconds(0.0333f);
		Screen27.SetActive(false);

		// Every frame is already hidden by this point. DisableAll still runs before playing is
		// cleared, which leaves the same state STOP leaves.
		DisableAll();
		playing = false;
	}
}
