/*
 * Holds one tutorial stage's settings, which TutorialMgr reads as it sets up, passes and restarts
 * stages. It also latches the stage's result, so only the first pass or fail of an attempt reaches
 * the manager, and Reset clears that latch when the manager restarts a failed stage.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Title and multiline text of a stage message; the manager localizes StartMessage but shows the
/// title as given.
/// </summary>
[System.Serializable]
public class Message
{
    public string title;
    [Multiline] public string StartMessage;
}


public class TutorialSet : MonoBehaviour
{


    public TutorialMgr _TutorialMgr;
    public bool _active;
    public Message _message;
    public Message[] FailMessages;
    public Message[] PassMessages;
    [Multiline] public string ObjectiveText;
    public bool extra;
    public string SubObjectiveText;
    public bool failed;
    public bool passed;
    public bool reparent;
    public Transform NextCameraTarget;
    public string NextCameraTargetName;
    public bool useStartLights;
    public bool ControlMessage;
	
    public Transform carSpawn;
    public bool FadeOnComplete;
    public Transform introSet;

    public bool InputShowGO;
    public bool InputShowStop;
    public bool InputShowBoost;
    public bool InputShowSteer;
    public bool InputShowAll;
    public bool Parent2Car;
    public bool HideControlsOnPass;

    public bool changeMatchState;
    public MatchMgr.GameStateID _state;
    public bool enableCar;
    public bool EnablePause;
    public float progress;
    void Awake()
    {
        _TutorialMgr = FindObjectOfType(typeof(TutorialMgr)) as TutorialMgr;

    }
    void Start()
    {
        // A non-empty name overrides NextCameraTarget only when an object with that name is found.
        if (!string.IsNullOrEmpty(NextCameraTargetName))
        {
            GameObject fuck = GameObject.Find(NextCameraTargetName);
            if (fuck)
            {
                NextCameraTarget =fuck.transform;
            }
        }
    }

    /// <summary>
    /// Recursively sets every descendant's active state, deepest first.
    /// </summary>
    void OnOff(GameObject obj, bool _active)
    {
        IEnumerator ie = obj.transform.GetEnumerator();

        while (ie.MoveNext())
        {

            Transform childTrans = (Transform)ie.Current;
            OnOff(childTrans.gameObject, _active);
            childTrans.gameObject.SetActive(_active);
        }
    }

    public void Fail()
    {

        // Pass and Fail share one latch: once either fires, both are ignored until Reset.
        if (!passed && !failed)
        {
            _TutorialMgr.Fail();
            failed = true;
        }
    }

    public void Pass()
    {
        if (!passed && !failed)
        {
			_TutorialMgr.Pass();
            passed = true;
            if (HideControlsOnPass)
            {
                // The controls are hidden after the manager has already shown the next stage's
                // prompts.
                _TutorialMgr._InputMgr.Hide();
            }
        }
    }

    public void Reset()
    {
        failed = false;
        passed = false;
    }

}
