/*
 * Decides whether the ball turns golden in a match, triggers it, and times it out. Awake and Start
 * disable the component for matches that do not qualify and roll a random trigger point. Update
 * then fires the golden ball either from the triggerNow flag or when the ball is in the zone while
 * matchTime is below triggerAfter. It also drives the countdown ring and ends the golden ball once
 * Timer passes timeLimit.
 */
using UnityEngine;

public class GoldenBallMgr : MonoBehaviour {
	public bool willTrigger;
	public Transform ballTrans;
	public ballScript _ballScript;
	public Zone zone;
	public float triggerAfter;
	public int triggerCount;
	public bool inside;
	public float Timer;
	public float timeLimit;
	public bool goldenBallActive;
	public bool triggerNow;
	public PictureNames PictureNamesList;
	float timeAmount;
	float timerLength = 15f;
	
	void OnDestroy()
	{
		_ballScript = null;
		ballTrans = null;
	}
	
	void Awake()
	{
		// A component disabled in Awake gets no Start or Update calls, so nothing here runs for
		// that match.
		if(DData.GetInt("matchCon") == 1)
		{
			this.enabled = false;
		}
	}
	// Use this for initialization
	void Start () {
		 
		 // The remote value replaces the 15 s default, and a purchase count above zero doubles it,
		 // for example from 15 s to 30 s.
		 timerLength = RemoteSettings.GoldenGoldTime;
		if(Unibiller.GetPurchaseCount("com.nordefen.SoccerRally2.LongerGoldenBall1") >0)
		{
			timerLength = timerLength * 2f;
		}
		
		if(MatchMgr.instance.matchType != MatchMgr.MatchType.invitational)
		{
			this.enabled = false;
			return;
		}
		
		if(DData.GetInt("H2HMode") == 1)
		{
			this.enabled = false;
			return;
		}
		
		if(DData.GetInt("careerStage") < 11)
		{
			this.enabled = false;
			return;
		}
		
		
		ballTrans = MatchMgr.instance.ball;
		_ballScript = MatchMgr.instance.ball.GetComponent<ballScript>();
		if( Random.Range(0f,1f)>.2f)
		{ willTrigger = true; }
		
		if(!willTrigger)
		{
			this.enabled = false;
			return;
		}
		
		// Picks a point between 20% and 70% of matchLength. With a matchLength of 120, it lands
		// between 24 and 84.
		triggerAfter = MatchMgr.instance.matchLength * Random.Range(.2f,.7f);
	}
	
	void Update()
	{
		// This forced path always shows the tutorial and pauses. It also raises triggerCount,
		// which blocks the zone trigger afterwards.
		if( triggerNow)
		{
			triggerNow = false;
			if(MatchMgr.instance._state == MatchMgr.GameStateID.inPlay)
			{
				
				MatchMgr.instance._PickUpMgr.timer = MatchMgr.instance._PickUpMgr.timer + 8f;
				
				triggerCount = triggerCount + 1;
				timeLimit = timerLength;
				goldenBallActive = true;	
				_ballScript.TriggerGoldenBall();
				timeAmount = 1f / timeLimit;
				
				MatchMgr.instance.cameraLoose = 4;
				
				BallTimer.instance.Show(true);
	
				MatchGUIMgr.instance.TutorialGoldenBall();
		
				MatchGUIMgr.instance._TutorialDisplay.PictureNamesList = PictureNamesList;
		
				MatchGUIMgr.instance._TutorialDisplay.ExtraText = Language.Get("GOLDEN BALLS","MAIN_MENU");
				
				if(MatchGUIMgr.instance._TutorialDisplay.tutorialDone)
				{
					MatchGUIMgr.instance._TutorialDisplay.Restart();
				}
				
				MatchMgr.instance.PAUSE();
				MatchMgr.instance.waitForTutorial();

				
				DDebugger.LogError("triggerAfter");
				
			}
		}
		
		// These early returns apply only while no golden ball is running, so an active one still
		// reaches its countdown.
		if(!goldenBallActive)
		{
			if(MatchMgr.instance._state != MatchMgr.GameStateID.inPlay && MatchMgr.instance._state != MatchMgr.GameStateID.OverTime)
			{  return; }
			
			if(MatchMgr.instance._TwoXBallMgr.twoXBallActive)
			{  return; }
			
			if(MatchMgr.instance.matchTime < 10)
			{ return; }
			
			inside = zone.isInside(ballTrans);
		}
		if(MatchMgr.instance.matchTime < triggerAfter && !(MatchMgr.instance._PickUpMgr.PickupActive) && zone.isInside(ballTrans) && triggerCount ==0 && MatchMgr.instance._state == MatchMgr.GameStateID.inPlay )
		{
			
			MatchMgr.instance._PickUpMgr.timer = MatchMgr.instance._PickUpMgr.timer + 8f;
			
			triggerCount = triggerCount + 1;
			timeLimit = timerLength;
			goldenBallActive = true;	
			_ballScript.TriggerGoldenBall();
			timeAmount = 1f / timeLimit;
			
			MatchMgr.instance.cameraLoose = 4;
			
			BallTimer.instance.Show(true);

			// The flag is set before the tutorial shows, so only the first zone trigger pauses the
			// match for it.
			if(DData.GetInt("GB_TUTORIAL")==0)
			{
				DData.SetInt("GB_TUTORIAL",1);
				MatchGUIMgr.instance.TutorialGoldenBall();
		
				MatchGUIMgr.instance._TutorialDisplay.PictureNamesList = PictureNamesList;
		
				MatchGUIMgr.instance._TutorialDisplay.ExtraText = Language.Get("GOLDEN BALLS","MAIN_MENU");
				
				if(MatchGUIMgr.instance._TutorialDisplay.tutorialDone)
				{
					MatchGUIMgr.instance._TutorialDisplay.Restart();
				}
				
				MatchMgr.instance.PAUSE();
				MatchMgr.instance.waitForTutorial();
			}
			
			
			DDebugger.LogError("triggerAfter");
			
		}
		
		if(goldenBallActive)
		{	
			if(!MatchMgr.instance.isPaused)
			{
				Timer += Time.deltaTime;
			}
			// Fill drops from 1 to 0 as Timer grows. For example, with timeLimit 15 and Timer 6,
			// the fill is 1 - 6/15 = 0.6.
			BallTimer.instance.RingSprite.fillAmount = 1f - timeAmount * Timer;
			MatchMgr.instance.cameraLoose = 4;
		}
		
		// With default fields, Timer and timeLimit are both 0 before any trigger, so this check
		// stays false. Resetting Timer to 0 keeps it false afterwards.
		if(!MatchMgr.instance.isPaused && Timer > timeLimit)
		{
			_ballScript.EndGoldenBall();
			MatchMgr.instance.cameraLoose = 0;
			goldenBallActive = false;
			Timer = 0f;
			BallTimer.instance.Hide();
		}
	}
}
