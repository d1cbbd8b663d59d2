/*
 * Runs a cannon challenge. Start hides the two goal objects, finds Launcher1, gathers the
 * "waypoint" targets sorted by name and counts how many targets each cannon owns. StartCannons
 * reloads each cannon that has targets and starts a WaitForReload chain for it. Each link in that
 * chain waits until the launcher can fire, claims the next unfired target through getNextTarget,
 * fires at it and starts the next link, and the chain stops when no target is left. ballSave and
 * ballMissed update counters and the scoreboard, and ballProcessed ends the challenge once as many
 * balls as targets have been processed.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using Holoville.HOTween;

public class LauncherMgr : MonoBehaviour {
	Challenge _Challenge;
	public MatchGUIMgr _MatchGUIMgr;
	public bool TargetPong;
	public GameObject[] targets;
	public int targetCount;
	
	public Launcher2 _launcher1;
	public Launcher2 _launcher2;
	
	/// <summary>
	/// Counts ballProcessed calls and is compared with the number of targets to decide when the
	/// challenge ends.
	/// </summary>
	private int ballTotal;
	private int ballsSaved = 0;
	/// <summary>
	/// The number of targets whose GetFireFrom is 1 or 2. Start counts these once, and
	/// WaitForReload uses them to tell the final shot of each cannon.
	/// </summary>
	private int cannon1Target = 0;
	private int cannon2Target = 0;
	
	/// <summary>
	/// Shots fired so far by each cannon, raised in WaitForReload just before every shot.
	/// </summary>
	private int cannon1Count= 0;
	private int cannon2Count = 0;
	
	/// <summary>
	/// Passed to the scoreboard on every score update.
	/// </summary>
	private int missCount = 0;
	void Awake(){
	}
	// Use this for initialization
	void Start () {
		_Challenge = MatchMgr.instance._challenge;
		_MatchGUIMgr = GameObject.FindGameObjectWithTag("GameGUI").GetComponent<MatchGUIMgr>();
		GameObject go,
		go2;
		go = GameObject.FindGameObjectWithTag("goal1");
	    if(go != null){
			go.SetActive(false);
		}
		go2 = GameObject.FindGameObjectWithTag("goal2");
	    if(go2 != null){
			go2.SetActive(false);
		}
		GameObject LauncherObject = null;
		LauncherObject = GameObject.Find("Launcher1");
		if(LauncherObject != null){
			_launcher1 = LauncherObject.GetComponent<Launcher2>();
		}
		
		// Sorting by name sets the firing order, because getNextTarget scans this array from the
		// start. For example, "waypoint01" is fired before "waypoint02". Start replaces this
		// array, so every target lookup depends on Start having run.
		targets = GameObject.FindGameObjectsWithTag("waypoint").OrderBy(target => target.name).ToArray();
		ballsSaved = 0;
		// Every waypoint must carry a LaucherTarget. A target whose GetFireFrom is neither 1 nor 2
		// is counted for no cannon and is never fired.
		for(int i = 0; i < targets.Length; i++){
			LaucherTarget _LaucherTarget = targets[i].GetComponent<LaucherTarget>();
			if(_LaucherTarget.GetFireFrom() == 1){
				cannon1Target++;
			}
			if(_LaucherTarget.GetFireFrom() == 2){
				cannon2Target++;
			}
		}
		print("cannon1Target" + cannon1Target);
		print("cannon2Target" + cannon2Target);
		if(_MatchGUIMgr._ChallengeTopBar){
			// The label starts at "0-" followed by the total number of targets, for example "0-5".
			_MatchGUIMgr._ChallengeTopBar.Scores_lable_lable.text = "0-" + targets.Length;
		}
		
		if(_MatchGUIMgr._ChallengeTopBar){
			_MatchGUIMgr._ChallengeTopBar.TimeLable_lable.text = string.Empty;
		}
	}
	
	public void StartCannons(){
		print("START CANNONS");
		// A cannon with no targets is never reloaded or started, so its launcher is not touched
		// here.
		if(cannon1Target > 0){
			_launcher1.ReladCannon();
			StartCoroutine(WaitForReload(1));
		}
		if(cannon2Target > 0){
			_launcher2.ReladCannon();
			StartCoroutine(WaitForReload(2));
		}
	}
	
	/// <summary>
	/// Returns the first unfired target belonging to the given cannon; with
	/// shouldSet false it only peeks. Returns null once every target is fired.
	/// </summary>
	public LaucherTarget getNextTarget(int cannon, bool shouldSet){
		// A linear scan that calls GetComponent on each element. A cannon value other than 1 or 2
		// never matches and always gets null.
		for(int i = 0; i < targets.Length; i++){
			LaucherTarget _LaucherTarget = targets[i].GetComponent<LaucherTarget>();
			if(_LaucherTarget.GetFireFrom() == 1 && cannon == 1){
				if(_LaucherTarget.fired == false){
					if(shouldSet)_LaucherTarget.fired = true;
					return _LaucherTarget;
				}
			}
			if(_LaucherTarget.GetFireFrom() == 2 && cannon == 2){
				if(_LaucherTarget.fired == false){
					if(shouldSet)_LaucherTarget.fired = true;
					return _LaucherTarget;
				}
				
			}
			
		}
		return null;
	}
	
	IEnumerator WaitForReload(int cannon){
		
		// Any cannon value other than 1 waits on launcher 2.
		if(cannon == 1){
			while(!_launcher1.canFire){
				yield return null;
			}
		}else{
			while(!_launcher2.canFire){
				yield return null;
			}
		}
		print("ReadyToFire");
		
				
		// Claiming marks the target as fired, so each target is shot once. When null comes back,
		// no further coroutine is started and the chain ends.
		LaucherTarget _LaucherTarget = getNextTarget(cannon, true);
		
		if(_LaucherTarget != null)_launcher1.LaserTarget = _LaucherTarget.transform.position;
		
		if(_LaucherTarget != null){
			if(cannon == 1){
				cannon1Count++;
				// The last argument is true while more targets remain for this cannon. With
				// cannon1Target 3, counts 1 and 2 pass true and count 3 passes false.
				if(cannon1Count < cannon1Target){
					_launcher1.AimAndFireCannon(_LaucherTarget.transform.position, 100000, _LaucherTarget.delayTime, true);
				}else{
					_launcher1.AimAndFireCannon(_LaucherTarget.transform.position, 100000, _LaucherTarget.delayTime, false);
				}
				// Clearing canFire before restarting makes the new coroutine wait until the
				// launcher sets the flag again. If it stayed true, the wait loop would exit at
				// once and the next target would be fired without a reload.
				_launcher1.canFire = false;
				StartCoroutine(WaitForReload(1));		
			}
			
			if(cannon == 2){
				cannon2Count++;
				if(cannon2Count < cannon2Target){
					_launcher2.AimAndFireCannon(_LaucherTarget.transform.position, 100000, _LaucherTarget.delayTime, true);
				}else{
					_launcher2.AimAndFireCannon(_LaucherTarget.transform.position, 100000, _LaucherTarget.delayTime, false);
				}
				_launcher2.canFire = false;
				StartCoroutine(WaitForReload(2));		
			}
			
			
		}
	}
	
	/// <summary>
	/// Waits out any pause, then waits waitTime seconds, and fires only when the cannon is 2.
	/// </summary>
	IEnumerator WaitAndFireCannon(float waitTime, Vector3 target, float power, int cannon, float shotDelay) {
		// The pause is checked only before the timed wait, so pausing during WaitForSeconds does
		// not lengthen it.
		while(MatchSettings.paused){
			yield return null;
		}
		yield return new WaitForSeconds(waitTime);
		print("START CANNON");
		if(cannon == 2){
			_launcher2.FireCannon(target,power, shotDelay);
		}
	}
	
	
	IEnumerator WaitAndEndChallenge(float waitTime) {
		while(MatchSettings.paused){
			yield return null;
		}
		yield return new WaitForSeconds(waitTime);
		print("END");
	   _Challenge.ChallengeEnd();
	}
	
	public void ballProcessed(){
		ballTotal++;
		// The equality test makes ChallengeEnd run once, when the count reaches the target total;
		// later calls do not trigger it again.
		if(ballTotal == targets.Length){
			_Challenge.ChallengeEnd();
		}
	}
	
	public void ballSave(){
		ballsSaved++;
		print("BallSave");
		_MatchGUIMgr._CanonScoreBoard.ballSaved();
		updateScore();
	}
	
	public void ballMissed(){
		missCount++;
		_MatchGUIMgr._CanonScoreBoard.ballMissed();
		updateScore();
	}
	
	/// <summary>
	/// The scoreboard receives the miss count, and the match score becomes the number of balls
	/// saved.
	/// </summary>
	public void updateScore(){
		print("updateScore");
		_MatchGUIMgr._CanonScoreBoard.updateScores(missCount);
		_MatchGUIMgr.ChallengeScore = ballsSaved;
	}
	
	public void Pause(){
		if(_launcher1)_launcher1.Pause();
		if(_launcher2)_launcher2.Pause();
	}
	public void Resume(){
		if(_launcher1)_launcher1.Resume();
		if(_launcher2)_launcher2.Resume();
	}
}
