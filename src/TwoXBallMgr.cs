/*
 * Grants at most one automatic 2X ball effect per match and times it. Start disables the component
 * unless the match type, ball type, H2H flag and career stage all qualify and a roll above 0.4
 * (about 60%) succeeds; it also picks goalsDown and triggerAfter. Update starts the effect through
 * triggerNow or when the score, time and ball-position conditions hold, then counts Timer up to
 * timeLimit while filling the BallTimer ring.
 */
using UnityEngine;
   
public class TwoXBallMgr : MonoBehaviour 
{
	public bool willTrigger;
	
	public Transform ballTrans;
	public ballScript _ballScript;
	
	public Zone zone;
	public float triggerAfter;
	public int triggerCount;
	
	private int goalsDown;
	public bool inside;
	public float Timer;
	public float timeLimit;
	public bool twoXBallActive;
	
	public PictureNames PictureNamesList;
	
	private float timeAmount;
	
	public bool triggerNow = false;
	
	private float timerLength = 15f;
	
	void Awake () 
	{
		if(DData.GetInt("matchCon") == 1)
		{
			this.enabled = false;
		}
	}
	// Use this for initialization
	void Start () 
	{
		// A positive purchase count for this identifier doubles timerLength from 15 s to 30 s,
		// before any eligibility check.
		if(Unibiller.GetPurchaseCount("com.nordefen.SoccerRally2.Longer2XBall1") > 0)
		{
			timerLength = timerLength * 2f;
		}
		
		if(MatchMgr.instance.matchType != 0){
			this.enabled = false;	
			return;
		}
		if(MatchSettings.matchBallType != 0){
			this.enabled = false;	
			return;
		}
		if(DData.GetInt("H2HMode") == 1){
			this.enabled = false;	
			return;
		}
		if(DData.GetInt("careerStage") < 11){
			this.enabled = false;	
			return;
		}
		
		
		ballTrans = MatchMgr.instance.ball;
		_ballScript = MatchMgr.instance.ball.GetComponent<ballScript>();
		
		if(Random.Range(0f,1f) > 0.4f){
			willTrigger = true;
		}
		if(!willTrigger){
			this.enabled = false;
			return;
		}
		
		// Integer Range excludes its maximum, so goalsDown is 0 or 1; a 300 s match gives
		// triggerAfter between 60 and 135.
		goalsDown = Random.Range(0,2);
		triggerAfter = MatchMgr.instance.matchLength * Random.Range(0.2f, 0.45f);

	}
	
	// Update is called once per frame
	void Update () 
	{
		// The request is consumed even when the match is not in play, so it is dropped then; this
		// path always shows the tutorial and skips the zone and triggerCount checks.
		if(triggerNow){
			triggerNow = false;
			
			if(MatchMgr.instance._state == MatchMgr.GameStateID.inPlay)
			{

			MatchMgr.instance._PickUpMgr.timer += 8f;
			
			triggerCount++;	
			timeLimit = timerLength;
			twoXBallActive = true;
			_ballScript.TriggerTwoXBall();
			// Ring fill is 1 - Timer/timeLimit: with timeLimit 15 and Timer 6 it shows 0.6.
			timeAmount = 1f / timeLimit;
			
			BallTimer.instance.Show(false);
			MatchMgr.instance.cameraLoose = 4;
			MatchGUIMgr.instance.TutorialGoldenBall();
			MatchGUIMgr.instance._TutorialDisplay.PictureNamesList = PictureNamesList;
			MatchGUIMgr.instance._TutorialDisplay.ExtraText = "2X " + Language.Get("BALL","MAIN_MENU");
			if(MatchGUIMgr.instance._TutorialDisplay.tutorialDone)
				MatchGUIMgr.instance._TutorialDisplay.Restart();
			MatchMgr.instance.PAUSE();
			MatchMgr.instance.waitForTutorial();
			DDebugger.LogError("triggerAfter");
				
				
			}
		}
		
		
		// While inactive, these returns also skip the timer code below. Example: a 1–2 score with
		// goalsDown 1 gives 2 > 2, false, so it continues; a tie returns.
		if(!twoXBallActive){
		if(MatchMgr.instance._state != MatchMgr.GameStateID.inPlay && MatchMgr.instance._state != MatchMgr.GameStateID.OverTime)return;
		
		if(MatchMgr.instance._GoldenBallMgr.goldenBallActive)return;
		
		if(MatchMgr.instance.matchScoreTeam1 + goalsDown > MatchMgr.instance.matchScoreTeam2)return;
		
		if(MatchMgr.instance.matchScoreTeam1 == MatchMgr.instance.matchScoreTeam2)return;
		
		if(MatchMgr.instance.matchTime < 10f)return;
		inside = zone.isInside(ballTrans);
			

		}
		if(MatchMgr.instance.matchTime < triggerAfter 
		   && !MatchMgr.instance._PickUpMgr.PickupActive 
		   && zone.isInside(ballTrans) 
		   && triggerCount == 0 && MatchMgr.instance._state == MatchMgr.GameStateID.inPlay)
		   {

			MatchMgr.instance._PickUpMgr.timer += 8f;
			triggerCount++;	
			timeLimit = timerLength;
			twoXBallActive = true;
			_ballScript.TriggerTwoXBall();
			timeAmount = 1f / timeLimit;
			BallTimer.instance.Show(false);
			MatchMgr.instance.cameraLoose = 4;
			// The tutorial and pause happen only the first time, tracked by the stored 2X_TUT
			// flag.
			if(DData.GetInt("2X_TUT") == 0){
			
				DData.SetInt("2X_TUT", 1);
				
				MatchGUIMgr.instance.TutorialGoldenBall();
				MatchGUIMgr.instance._TutorialDisplay.PictureNamesList = PictureNamesList;
				MatchGUIMgr.instance._TutorialDisplay.ExtraText = "2X " + Language.Get("BALL","MAIN_MENU");
				if(MatchGUIMgr.instance._TutorialDisplay.tutorialDone)
					MatchGUIMgr.instance._TutorialDisplay.Restart();
				MatchMgr.instance.PAUSE();
				MatchMgr.instance.waitForTutorial();
			
			}
			DDebugger.LogError("triggerAfter");
		}
	
	if(twoXBallActive){

		if(!MatchMgr.instance.isPaused) Timer += Time.deltaTime;
		MatchMgr.instance.cameraLoose = 4;
		BallTimer.instance.RingSprite.fillAmount = 1f - timeAmount*Timer;
		
	}
	
	// Expiry restores cameraLoose to 0 and rewinds Timer so a later activation gets a full
	// countdown.
	if(!MatchMgr.instance.isPaused)
	if(Timer > timeLimit){
	
		_ballScript.EndTwoXBall();
		
		MatchMgr.instance.cameraLoose = 0;
		
		twoXBallActive = false;
		Timer = 0f;
		BallTimer.instance.Hide();
	
	}
	
	}
}
