/*
 * Shows the in-match pause button only during play or overtime, or in match type 99 only while the
 * tutorial allows pausing, and pauses the match when the app goes to the background during play.
 * In H2H mode the button moves to the bottom anchor, flipped. Show and Hide play a HOTween
 * sequence and track a Closed, Moving, Open state.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class PauseButton : MonoBehaviour
{
	//connected via inspector
	public GameObject ButtonGO;
	
	public enum state
	{
		Closed,
		Moving,
		Open,
	}
	
	private Transform thisTrans;

	public float tempEnd = 0;
	public Transform bottemTrans;
	
	public state _state = state.Closed;
	
    void OnApplicationPause( bool pauseStatus )
	{
        // pauseStatus is true when the app loses focus; resuming does nothing here.
        if (!pauseStatus) { return; }
		
		if (MatchMgr.instance._state == MatchMgr.GameStateID.inPlay ||
		    MatchMgr.instance._state == MatchMgr.GameStateID.OverTime)
			{
				Pause();
			}
	}
	
	private void Pause()
	{
		print ("Pause");
		MatchGUIMgr.instance.PauseButtonCallBack(); 
	}
	
	void Update ()
	{
		if (MatchMgr.instance._state == MatchMgr.GameStateID.inPlay ||
		    MatchMgr.instance._state == MatchMgr.GameStateID.OverTime )
			ButtonGO.SetActive(true);
		else
			ButtonGO.SetActive(false);
		
		// For match type 99 the tutorial flag overrides the result of the check above.
		if(MatchMgr.instance.matchType == 99)
		{
			if (TutorialMgr.instance.EnablePause)
				ButtonGO.SetActive(true);
			else
				ButtonGO.SetActive(false);
		}
	}
	
	void Awake()
	{
		thisTrans = transform;
	}
	
	//=========================================
	Sequence sequence;
	
	//=========================================
	void Start()
	{
		bottemTrans = GameObject.FindGameObjectWithTag("Anchor_Bottem").transform;
		//In H2H mode attach to the bottom anchor, flipped
		if (DData.GetInt("H2HMode") == 1)
		{
			thisTrans.parent = bottemTrans;
			thisTrans.localScale = new Vector3(1,-1,1);
			thisTrans.localPosition = Vector3.zero;
		}
		else
		{
			thisTrans.localPosition = Vector3.zero;
		}
		// AutoKill(false) keeps the sequence alive after it finishes, so Show and Hide can play it
		// forward and backward again.
		sequence = new Sequence(new SequenceParms().AutoKill(false));
	}
	
	//=========================================
	private void setOpen(){
		MatchSettings.quickRestart = false;
		_state = state.Open;
	}
	//=========================================
	private void setClosed(){
		_state = state.Closed;
	}
	
	//=========================================
	public void Show()
	{
		// Only starts from Closed, so a second Show while moving or open does nothing.
		if (_state == state.Closed)
		{
			_state = state.Moving;
			sequence.PlayForward();
		}
	}
	
	//=========================================
	public void Hide()
	{
		_state = state.Moving;
		sequence.PlayBackwards();
		_state = state.Moving;
	}
	
	//=========================================
	//=========================================
	private IEnumerator ReShow()
	{
		_state = state.Moving;
		// Waits each frame until something sets the state back to Closed, then shows again.
		while (_state != state.Closed)
		{
			yield return null;
		}
		Show ();
	}
	
	//=========================================
	public void updateInfo()
	{
		
	}

}
