/*
 * Gives the ball an extra push toward a goal target when this car touches it during a tournament
 * match. Start caches the car's components, finds the ball by its tag and reads the two goal
 * target positions. FixedUpdate takes the ball from MatchMgr when none was found. Each collision,
 * on enter or stay, must pass a half-second cooldown, the tournament and ballScript.inTrigger
 * checks, and a search for a contact on layer 9. It then calls addExtraForce with the car's
 * current speed, while Update counts the timers down.
 */
using UnityEngine;

public class ShotAccuracyBias : MonoBehaviour {
	
	public const float MinLobSpeed = 7;
	
	public float skill =15;
	public bool shootingForGoal2;
	
	public float cheatDelta;
	public float cheatDelta2;
 	private Vector3 DefenceZoneGoal1;
	private Vector3 DefenceZoneGoal2; 
	public Transform ball; 
	public Rigidbody ballBody; 
		 
	public float LobProbability =.5f;
	private bool setupMode;
	
	private Rigidbody thisRigidBody;
	
	public bool SecondCar;
	
	private CarInput _carInput;
	public CarDynamics _CarDynamics; 
	private Transform thisTransform;
	
	public bool trigger;
	public bool CurveTime;
	
	public float boostSkill;
	
	private Drivetrain _Drivetrain;
	
	private float timeDelta;
	
	void Start(){
		thisTransform = transform; 
		_carInput = GetComponent<CarInput>(); 
		_CarDynamics = GetComponent<CarDynamics>(); 
		SecondCar = _carInput.SecondCar;
		thisRigidBody = rigidbody;
		GameObject ballFind = GameObject.FindGameObjectWithTag("ball");
		if(ballFind != null){
			ball = ballFind.transform;
			ballBody = ballFind.rigidbody;
		}else{
			setupMode = true;
		}
		
		GameObject goalPoints = GameObject.Find("Zone_Goal1DefencePoint");
		if(goalPoints!=null){
			// The first car's target reads the GoalTarget2 tag and the second car's reads
			// GoalTarget1. Both lookups run only when Zone_Goal1DefencePoint exists.
			DefenceZoneGoal1 = GameObject.FindGameObjectWithTag("GoalTarget2").transform.position;
			DefenceZoneGoal2 = GameObject.FindGameObjectWithTag("GoalTarget1").transform.position;
			
		}else{
			setupMode = true; 
		}		
	}
	
	void Update(){
		if(cheatDelta>0)
			cheatDelta -= Time.deltaTime;
		
		if(cheatDelta2>0)
			cheatDelta2 -= Time.deltaTime;
		
		if(timeDelta>0){
			timeDelta -= Time.deltaTime;
		}
	}
   
	void FixedUpdate () {
		if( MatchMgr.instance && MatchMgr.instance.matchType == MatchMgr.MatchType.Tournament){
			if(ball == null){
				ball = MatchMgr.instance.ball.transform;
				ballBody = MatchMgr.instance.ball.rigidbody;
			}
		}
	}
	
	public void setSkill(float _skill){
		DDebugger.LogError("Skill Set "+_skill);
		skill = _skill;
	}
	
	/// <summary>
	/// Dividing by the distance makes dir a unit vector, which is then scaled to skill times
	/// forceAmount. For example, skill 15 and a car speed of 10 give length 150, after which y is
	/// replaced by a random 20 to 60. Multiplying by mass in AddForce makes the push independent of
	/// the ball's mass.
	/// </summary>
	void addExtraForce(float forceAmount){
		
		if (ballBody.isKinematic)
			return;
		
		Vector3 dir;
		float extra = 0;
		if(SecondCar){
			 dir = DefenceZoneGoal2 - ball.position;
			 extra = Vector3.Distance(DefenceZoneGoal2, ball.position);
		}else{
			// For the first car, skill is reloaded from the player assist setting on every push,
			// so a value from setSkill holds only for the second car.
			skill = MatchSettings.PlayerAssist; 
			dir = DefenceZoneGoal1 - ball.position;
			extra = Vector3.Distance(DefenceZoneGoal1, ball.position);
		}
		
		float newSkill = skill;
		int randomAdd = 0;
		
		newSkill = newSkill + randomAdd + boostSkill ;
		
		newSkill = skill;
		dir /= extra;
		dir *= (newSkill*forceAmount);
		dir.y = Random.Range(20f,60f);
		
		if (SecondCar) {
			DDebugger.LogError("AI EXTRA FORCE "+ dir);
			
		} else {
			DDebugger.LogWarning("EXTRA FORCE "+ dir);
		}
		
		ballBody.angularVelocity *= .95f;
		cheatDelta = .01f;
		
		ballBody.AddForce(dir * ballBody.mass);
	}
	
	void OnCollisionEnter(Collision collision){
		if(timeDelta>0)
			return;
		if( MatchMgr.instance && MatchMgr.instance.matchType == MatchMgr.MatchType.Tournament ){
			if(ballScript.instance.inTrigger == true){
				foreach (var contact in collision.contacts) {
					Debug.DrawRay(contact.point, contact.normal, Color.white);
					
					if(contact.otherCollider.gameObject.layer == 9){
						DDebugger.LogError("SHOOT");
						// OnCollisionStay forwards here every physics step, so this half-second
						// cooldown stops a resting contact from pushing the ball each step.
						timeDelta = 0.5f;
						addExtraForce(thisRigidBody.velocity.magnitude);
						break;
					} 
				}
			}
		}
	}
	
	void OnCollisionStay(Collision collision) {
		OnCollisionEnter(collision);
	}
	 
}
