/*
 * Decides a stage's result when a rigidbody on the target layer stays inside this trigger, slower
 * than maxVelo, for longer than triggerAfter seconds. It then fails the parent TutorialSet at once
 * or, for a pass, drives the stage's progress toward 1.1 and passes the stage once progress
 * reaches 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class TutorialTrigger_OnTrigger : MonoBehaviour
{


    public float triggerAfter = 1;
    public int targetLayer = 10;
    public TutorialSet _stage;
    public bool SendFail;
    public bool SendPass;
    bool triggered;
    public float currentTime;
    bool Active = true;

    private Rigidbody _rigidbody;
    private bool inside;
    public float maxVelo = 1;
    private float progress;




    void Start()
    {
        _stage = NGUITools.FindInParents<TutorialSet>(gameObject);
    }


    void Update()
    {
        if (inside)
        {
            // Any frame at or above maxVelo restarts the timer; with triggerAfter 1 the body must
            // stay slow for just over a second in a row.
            if(_rigidbody.velocity.magnitude < maxVelo)
            {
                
                 currentTime += Time.deltaTime;
            }
            else
            {
                currentTime = 0f; 
            }
        }

        if (currentTime > triggerAfter)
        { 
            Trigger();
        }

        if (progress > 0)
        {
            // Lerping toward 1.1 rather than 1 makes progress cross 1 in a finite time, which
            // waitForPass waits for.
            _stage.progress = Mathf.Lerp(_stage.progress, progress, Time.deltaTime * 10);
        }
    }

    void Trigger()
    {
        // Fires once until reset, even though Update keeps calling it while the timer stays above
        // the limit.
        if (!triggered && Active)
        {
            print("Trigger");
            triggered = true;
            Active = false;

            if (SendFail)
            {
                _stage.Fail();
            }

            if (SendPass)
            {
                progress = 1.1f;
                StartCoroutine(waitForPass());
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {


        if (!triggered &&
            Active &&
            (other.gameObject.layer == targetLayer))
        {

            inside = true;

            _rigidbody = other.attachedRigidbody;
        }
    }


    void OnTriggerExit(Collider other)
    {
        if (!triggered &&
            Active &&
           (other.gameObject.layer == targetLayer))
        {

            currentTime = 0;
            inside = false;
        }
    }

    IEnumerator waitForPass()
    {
        while (_stage.progress < 1)
        {
            yield return null;
        }
        _stage.Pass();

    }

    /// <summary>
    /// Makes the trigger usable again after the manager restarts a failed stage.
    /// </summary>
    public void reset()
    {
        inside = false;
        currentTime = 0;
        triggered = false;
        Active = true;
    }
}
