/*
 * Runs one car's timed boost. It recharges a cool-down, spends a saved charge on input, and then
 * briefly raises engine power, pushes the car forward and slows game time. Start registers the car
 * as Player1Boost, or as Player2Boost driven by CarInput.AIBoost, and reads its charge limit from
 * MatchSettings. Player one's progress is mirrored to BoostGauge.instance, and each boost it fires
 * sets the gauge's fireNode.
 */
using UnityEngine;

public class BoostInput : MonoBehaviour
{
	
	public float _default;
	public Drivetrain _Drivetrain;
	public CarInput _CarInput;
	public Rigidbody thisRigidbody;
	public ShotAccuracyBias _ShotAccuracyBias;
	
	public BoostGauge _BoostGauge;
	
	public static BoostInput Player1Boost;
	public static BoostInput Player2Boost;
	
	public bool AIBoostInput;
	
	public float timer;
	public bool boosting;
	
	public int boostCount=0;
	public int boostMax = 3;
	
	private float coolDown;
	
	public bool tutorialMode = false;
	
	
	void OnDestroy ()
	{
		Player1Boost = null;
		Player2Boost = null;
	}
	
	void Start ()
	{
		DDebugger.Log("MatchSettings.player1BoostCount = "+MatchSettings.player1BoostCount);
		DDebugger.Log("MatchSettings.player2BoostCount = "+MatchSettings.player2BoostCount);
		// Charges for this match are the saved count at start, and boostCount counts those used,
		// so a saved count of 2 allows two boosts.
		boostMax = MatchSettings.player1BoostCount;
		
		_Drivetrain = gameObject.GetComponent<Drivetrain>();
		_default = _Drivetrain.powerMultiplier;
		_CarInput = gameObject.GetComponent<CarInput>();
		thisRigidbody = rigidbody;
		
		_BoostGauge = BoostGauge.instance;
		
		if(!_CarInput.SecondCar)
		{
			Player1Boost = this;
			
		}
		else
		{
			Player2Boost = this;	
			AIBoostInput = true;
			boostMax = MatchSettings.player2BoostCount;
		}
		
		_ShotAccuracyBias = gameObject.GetComponent<ShotAccuracyBias>();
		
	}
	
	
	
	float targetTime = 1f;
	float lerpTime = 10f;
	
	void Update ()
	{
		
		if(MatchSettings.unlimitedBoost)
		{
			MatchSettings.boostEnabled = true;

			// disable boost count
			
			boostCount = 0;
			// Unlimited mode resets the count every frame so the limit check never blocks, and
			// tutorialMode lets boosts run outside normal play.
			boostMax = 3;
			MatchSettings.player1BoostMax = 3;
			_BoostGauge.Reload();
			tutorialMode =true;// override input status
		}
		
		
		if(MatchMgr.instance==null)
		return;
		
		
		if(coolDown<1f)
		{
			if(MatchMgr.instance._state == MatchMgr.GameStateID.inPlay ||
			MatchMgr.instance._state == MatchMgr.GameStateID.OverTime)
			{
				// Rises 0.5 per second, so a charge refills from 0 to 1 in 2 seconds.
				coolDown += Time.deltaTime * .5f;
				if(!AIBoostInput)
				{
					if(_BoostGauge!=null)_BoostGauge.CoolDown = coolDown;
				}
			}
			else
			{
				if(tutorialMode)
				{
					coolDown += Time.deltaTime * .5f;
					if(!AIBoostInput)
					{
						if(_BoostGauge!=null)_BoostGauge.CoolDown = coolDown;
					}
				}
			}
		}
		
		
		if(InputMgr.instance==null)
		return;
		
		if(!tutorialMode)
		{
			// Outside tutorialMode, boosting works only when matchType is 0.
			if(MatchMgr.instance.matchType!=0)return; // tutorial
		}
		
		
		bool go = false;
		
		if(_CarInput.SecondCar)
		{
			if(_CarInput.AIBoost)go = true;
		}
		else
		if(!_CarInput.SecondCar)
		{
			if(InputMgr.instance.Car1Boost>.1f)
			{
				if(!_CarInput.Disabled)go = true;
				else
				{
					if(!tutorialMode)
					{
						go=false;
					}
					else
					{
						go=true;
					}
				}
			}
		}
		
		
		if(MatchMgr.instance._state == MatchMgr.GameStateID.goalScored)
		go = false;
		
		if(MatchMgr.instance._state == MatchMgr.GameStateID.Ended)
		go = false;
		
		if(MatchMgr.instance._state == MatchMgr.GameStateID.OverTimeTriggered)
		go = false;
		
		
		if(!boosting)
		{
			if(boostCount < boostMax && go && coolDown >= 1f)
			{
				// The cool-down starts at -1 and is reset to 0 at 1.5 s, which gives 1.5 s of
				// boost and then 2 s of recharge, so boosts come at least 3.5 s apart.
				coolDown = -1f;
				// BoostCount--
				if(MatchSettings.unlimitedBoost)
				{
					// Unlimited boosts spend none of the saved ones.
				}
				else if(!AIBoostInput)
				{
					MatchSettings.player1BoostCount--;
				}
				else
				{
					MatchSettings.player2BoostCount--;
				}
				
				
				if(!MatchSettings.unlimitedBoost)MatchSettings.SAVE();
				
				if(!AIBoostInput)
				{
					_BoostGauge.fireNode = true;
				}
				
				boosting = true;
				boostCount+=1;
				
				
				// stats
				int b = StatsTracker.BoostUsed;
				b++;
				StatsTracker.BoostUsed = b;
				
				
				if(!AIBoostInput)
				{
					// After player one's last charge the ring is cleared and frozen at empty.
					if(boostCount == boostMax)
					{
						_BoostGauge.RingSprite.fillAmount = 0f;
						_BoostGauge.boostEmpty = true;					
					}
				}
				
				_CarInput.throttleOverrider = true;
				_CarInput.throttleOverride = 1;
				_CarInput.CarBreaking = 0f;
				// Twenty times base power, plus an impulse of 1000 along the car's forward axis.
				_Drivetrain.powerMultiplier = _default * 20f;
				thisRigidbody.AddRelativeForce(Vector3.forward * 1000f,ForceMode.Impulse);
				_ShotAccuracyBias.boostSkill = 30;
				if(!AIBoostInput)
				{
					// Only player one slows time, to 0.3; the AI's target stays 1.
					targetTime = 0.3f;
				}
				lerpTime = 5f;
			}
		}
		else
		{
			timer+=Time.deltaTime;
			
			// After 1 s of scaled time, throttle, power and shot bias return to normal and time
			// eases back toward full speed.
			if(timer>1f)
			{
				_CarInput.throttleOverrider = false;
				_CarInput.throttleOverride = 0f;
				_CarInput.CarBreaking = 0f;
				_Drivetrain.powerMultiplier = _default;
				_ShotAccuracyBias.boostSkill = 0;
				
				targetTime = 1f;
				lerpTime = 10f;
			}
			
			if(timer>1.5f)
			{
				coolDown = 0f;
				timer = 0f;
				boosting = false;
			}
			
			// Time.timeScale is global, so this also slows the other car and anything timed in
			// scaled time. Time.deltaTime shrinks with it, so the boost timer runs longer in real
			// seconds.
			Time.timeScale = Mathf.Lerp(Time.timeScale,targetTime,Time.deltaTime*lerpTime);
		}
		
	}
	
}
