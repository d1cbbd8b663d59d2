/*
 * Drives one ball in a physics game and reports to other scripts whether its current horizontal
 * travel is aimed at a collider on layer 18 or 19. Each physics step, FixedUpdate recomputes
 * _state, and isGoingIn reads it. The show and hide methods run HOTween sequences that tween the
 * dissolve and shadowDissolve fields, and Update copies dissolve into the material each frame. A
 * wall contact arms missTimer, and when it runs out goalMiss is reported. GoalBias pushes and
 * spins the ball toward a goal point once per goal, and the golden and 2x methods swap the
 * material and effects.
 */
using UnityEngine;
using System.Collections;
using System;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class ballScript : MonoBehaviour {

	public enum StateID  {
		state_gameStart,
		
		state_goingInGoal1,
		state_goingInGoal2,
		
		state_inPlay,
		state_outZone			
	};
	
	public bool goalDefenceMode;
	public bool goalDefence_hitGoal;
	public bool onTargetGoal1;
	public bool onTargetGoal2;
	public bool nearEdge;
	
	public Ray ray;
	public RaycastHit hit;
	public Ray ray2;	
	public RaycastHit hit2;
	
	public Zone EdgeZone;
	public float  stuckDelta;


	public StateID _state;
	
	public AudioSource bounce1;
	public AudioSource bounce2;
	public AudioSource bounce3;

	public Material NormalMat;
	public Material GoldMat;
	public Material TwoXMat;


	Rigidbody thisRigidbody;
	Transform thisTransform;
	
	public ParticleSystem pfx;
	public ParticleSystem TwoXpfx;	
	public LensDirtSpawn _lightGlow;

	
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so if several balls exist it points at the last one
	/// awakened.
	/// </summary>
	public static ballScript instance;
	
	public float velo;
	public Vector3 goingInHit;
	
	public bool ChangedDirection;
	public float ChangedDirectionDelta;
	
	public float shadowFloat;
	public bool matchBall;
	
	public Tweener _scaleTween;
	public Sequence sequence;
	public bool dissolving;
	public float dissolve;
	public bool hitTarget;
	public float shadowDissolve;
	public Sequence ballSequence;
	
	public GoalScorerMgr _GoalScorerMgr;
	
	/// <summary>
	/// While CheckMiss is true, Update counts missTimer down, then reports a single miss and
	/// disarms.
	/// </summary>
	public bool CheckMiss;
	public float missTimer;
	
	public bool inTrigger;
	

	int goal;
	/// <summary>
	/// GoalBias ignores repeat calls for the same goal while biasTriggered is set; nothing in this
	/// class clears it except a goal change or slow motion.
	/// </summary>
	bool biasTriggered;
	float biasDelta;
	bool aboveCenter;
	float skill;
	
	Vector3 goalPos = new Vector3(0,0,0);
	/// <summary>
	/// Upper limit on upward speed, enforced in FixedUpdate.
	/// </summary>
	public float MaximumUp = 6.5f;
	
	
	public AnimationCurve biasCurve = new AnimationCurve(new Keyframe(0, 1), 
                           new Keyframe(0.5f, 0), 
                           new Keyframe(1f, -0.5f)
  );
	
	/// <summary>
	/// Multipliers applied to linear and angular velocity when a non-match ball hits a layer-10
	/// contact.
	/// </summary>
	public float cannonDefenceVelo = 0.8f;
	public float cannonDefenceAngleVelo = 0.5f; // angular velo
	void Awake() {
		instance = this;
	}

	void OnDestroy() {
		instance = null;
	}

	// Use this for initialization
	void Start () {
		
		if(_lightGlow)_lightGlow.Range = 0;
		if(pfx)pfx.emissionRate = 0;
		if(TwoXpfx)TwoXpfx.emissionRate = 0;
		
		thisRigidbody = rigidbody;
		thisTransform = transform;
		
		// Links the shadow only after three frames have ended; if the ShadowSpawner has no shadow
		// by then, it is never linked.
		StartCoroutine(secondStart());
	}
	
	IEnumerator secondStart() {
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		ShadowSpawner _ShadowSpawner = gameObject.GetComponent<ShadowSpawner>();
		if(_ShadowSpawner && _ShadowSpawner.shadow) {
			_ShadowSpawner.shadow._ballScript = this;
		}
		
	}
	
	
	public void TriggerGoldenBall() {
		_lightGlow.Range = 1f;
		pfx.emissionRate = 12;
		renderer.material = GoldMat;
	}
	
	public void EndGoldenBall() {
		_lightGlow.Range = 0;
		pfx.emissionRate = 0;
		renderer.material = NormalMat;
	}
	
	public void TriggerTwoXBall() {
		_lightGlow.Range = 1f;
		TwoXpfx.emissionRate = 12;
		renderer.material = TwoXMat;
	}
	
	public void EndTwoXBall() {
		_lightGlow.Range = 0;
		TwoXpfx.emissionRate = 0;
		renderer.material = NormalMat;
	}

	public void ResetBall() {
		// The integer overload of Random.Range excludes the maximum, so the z offset and the z
		// speed are each one of -3 to 2.
		thisTransform.position = (Vector3.up*4) + (Vector3.forward * UnityEngine.Random.Range(-3,3) );
		thisRigidbody.velocity = Vector3.forward * UnityEngine.Random.Range(-3,3);
		thisRigidbody.angularVelocity = Vector3.zero;
		thisRigidbody.isKinematic = false;
	}
	
	

	void Update() {
		// Counts down by frame time; on the first frame at or below zero, it reports a miss for
		// goal 1 once and stops checking.
		if(CheckMiss) {
		
			if(missTimer > 0) missTimer -= Time.deltaTime;
			else {
				CheckMiss = false;	
				_GoalScorerMgr.goalMiss( 1 );
			}
		}
		
		// Sets ChangedDirection on every fourth frame; this class never sets it back to false.
		if(Time.frameCount % 4 == 0) ChangedDirection = true;
		// While dissolving, the tweened dissolve value is pushed to the shader every frame, so the
		// tweens only become visible through this line.
		if(dissolving == true) transform.renderer.material.SetFloat("_echoMix",dissolve);
		
		
		if (bounce1 != null)
		{
			// Bounce pitch follows timeScale, so slow motion lowers the bounce sounds.
			bounce1.pitch = Time.timeScale;
		}
		if (bounce2 != null)
		{
			bounce2.pitch = Time.timeScale;
		}
		if (bounce3 != null)
		{
			bounce3.pitch = Time.timeScale;
		}
	}
	
	bool onNavMesh(Vector3 pos) {
		NavMeshHit hit;
		int geoNavMeshLayer = 1 << NavMesh.GetNavMeshLayerFromName("Default");
		// The search radius is the ball's x scale, so a larger ball counts as on the mesh from
		// farther away.
		if(NavMesh.SamplePosition(pos,out hit,transform.localScale.x,geoNavMeshLayer)) {
			return true;
		}
		return false;
    }
	
	
	
	Vector3 pointOnNavMesh(Vector3 pos) {
		Vector3 outPos = Vector3.zero;
		
		NavMeshHit hit;
		NavMeshHit hit2;
		int geoNavMeshLayer = 1 << NavMesh.GetNavMeshLayerFromName("Default");
		// First tries an exact sample with radius 0, then widens to 120. If both fail, it returns
		// Vector3.zero, which cannot be told apart from a real hit at the origin.
		if(!NavMesh.SamplePosition(pos,out hit,0,geoNavMeshLayer)) {
			
			// if not found, search again within a wider radius
			if(NavMesh.SamplePosition(pos,out hit2,120,geoNavMeshLayer)) {
				outPos = hit2.position;
			}
		} else {
			outPos = hit.position;
		}
					
		return outPos;
    }
	
	void FixedUpda21te () {
		if(thisRigidbody.isKinematic == true) return;

		// GoalRaycasts
		ray.origin = thisTransform.position;
		ray.direction = new Vector3(thisRigidbody.velocity.x,0,thisRigidbody.velocity.z);	
		int layerMask = 18;
		int layerMask1 = 1 << layerMask;
		layerMask1 += 524288;
			
		_state = StateID.state_inPlay;
		if(Physics.Raycast(ray,out hit,18.0f)) {
			if(hit.collider.gameObject.layer == 18) {
				Debug.DrawLine(ray.origin, hit.point, Color.red);
				_state = StateID.state_goingInGoal1;	
				goingInHit = hit.point;
			}
			if(hit.collider.gameObject.layer == 19) {
				Debug.DrawLine(ray.origin, hit.point, Color.green);
				_state = StateID.state_goingInGoal2;		
				goingInHit = hit.point;
			}
		}
	}	

	
	void FixedUpd2ate () {
		if(!goalDefenceMode) {
		
			if(!thisRigidbody.isKinematic) {
				
				ray.origin = base.transform.position; // transform.position
					
				// GoalRaycasts
				ray.direction = new Vector3(thisRigidbody.velocity.x,0,thisRigidbody.velocity.z);	
				
				// BoundaryRaycasts
				if(EdgeZone.isInside(thisTransform)) {
					_state = StateID.state_inPlay;
				} else {
					_state = StateID.state_outZone;				
				}
				
				// Goal Checking
				if(Physics.Raycast(ray,out hit,2.00f)) {
					Debug.DrawLine(ray.origin, hit.point); 
					if(hit.collider.gameObject.layer == 18) {_state = StateID.state_goingInGoal1;}
					if(hit.collider.gameObject.layer == 19) {_state = StateID.state_goingInGoal1;}
					if(hit.collider.gameObject.layer == 18) {_state = StateID.state_goingInGoal1;}
					if(hit.collider.gameObject.layer == 19) {_state = StateID.state_goingInGoal2;}								
				}
				
				if( base.rigidbody.velocity.y > 0.1f ) {
					base.rigidbody.velocity = new Vector3( base.rigidbody.velocity.x, base.rigidbody.velocity.y * 0.9f , base.rigidbody.velocity.z );
				}
								
			}
		}
		
	}
	
	

	/// <summary>
	/// Only 1 and 2 are recognised; any other value returns false.
	/// </summary>
	public bool isGoingIn(int Goal) {
		bool send = false;
		if(Goal == 1) {
			if(_state == StateID.state_goingInGoal1) {
				send = true;
			} else {
				send = false;
			}
		}
		
		if(Goal == 2) {
			if(_state == StateID.state_goingInGoal2) {
				send = true;
			} else {
				send = false;
			}			
		}
		
		
		return send;
	}
	
	
	public bool isInPlay() {
		return EdgeZone.isInside(transform);
	}
	
	/// <summary>
	/// Kills any running sequence, then fades from -0.3 to 1.3 over 1.6 s and calls DoneHide when
	/// done. AutoKill is off, so the sequence lives until the next Kill.
	/// </summary>
	public void hideBall() {
		
		
		print("HideBall " + gameObject.name);
		
		CheckMiss = false;
		
		if(sequence != null) sequence.Kill();
		
		sequence = new Sequence( new SequenceParms().AutoKill(false) );
	
 		dissolving = true;
		dissolve = -0.30f;			
		
		int layer = 26;
		gameObject.layer = layer;	 	

		sequence.Insert(0, HOTween.To(this, 1.6f, new TweenParms().Prop("shadowDissolve", 1).Ease(EaseType.Linear) ));
		sequence.Insert(0, HOTween.To(this, 1.6f, new TweenParms().Prop("dissolve", 1.3f).Ease(EaseType.Linear).OnComplete(DoneHide) ));
		sequence.Play();
				
	}
	
	
	
	/// <summary>
	/// Same fade as the parameterless overload, over the given time.
	/// </summary>
	public void hideBall(float time) {
		print("HideBall " + gameObject.name);
		
		
		CheckMiss = false;
		
		if(sequence != null) sequence.Kill();
		
		sequence = new Sequence( new SequenceParms().AutoKill(false) );
	
 		dissolving = true;
		dissolve = -0.30f;			
		
		int layer = 26;
		gameObject.layer = layer;
		

		sequence.Insert(0, HOTween.To(this, time, new TweenParms().Prop("shadowDissolve", 1).Ease(EaseType.Linear) ));
		sequence.Insert(0, HOTween.To(this, time, new TweenParms().Prop("dissolve", 1.3f).Ease(EaseType.Linear).OnComplete(DoneHide) ));
		sequence.Play();
	}
	
	/// <summary>
	/// Sets the burn colour before starting the same timed fade.
	/// </summary>
	public void hideBall(float time, Color color) {
		print("HideBall " + gameObject.name);
		
	
		CheckMiss = false;		
		
		if(sequence != null) sequence.Kill();
		transform.renderer.material.SetColor("_echoBurnColor",color);	
		
		sequence = new Sequence( new SequenceParms().AutoKill(false) );
	
 		dissolving = true;
		dissolve = -0.30f;			
		
		int layer = 26;
		gameObject.layer = layer;	 	

		sequence.Insert(0, HOTween.To(this, time, new TweenParms().Prop("shadowDissolve", 1).Ease(EaseType.Linear) ));
		sequence.Insert(0, HOTween.To(this, time, new TweenParms().Prop("dissolve", 1.3f).Ease(EaseType.Linear).OnComplete(DoneHide) ));
		sequence.Play();
	}	

	/// <summary>
	/// Restores physics, collider and layer 9 immediately, then fades dissolve back to -0.3.
	/// dissolving stays true afterwards, so Update keeps writing the final value.
	/// </summary>
	public void ShowBall(float time) {
		
		CheckMiss = false;		
		
		print("ShowBall " + gameObject.name);
		
		if(sequence != null) sequence.Kill();
		
		rigidbody.isKinematic = false;
		collider.enabled = true;
		gameObject.layer = 9;
		
		
		sequence = new Sequence( new SequenceParms().AutoKill(false) );
	
 		dissolving = true;
		dissolve = 1.30f;			
		
		int layer = 9;
		gameObject.layer = layer;
		
		sequence.Insert(0, HOTween.To(this, time, new TweenParms().Prop("shadowDissolve", 0).Ease(EaseType.Linear) ));
		sequence.Insert(0, HOTween.To(this, time, new TweenParms().Prop("dissolve", -0.30f).Ease(EaseType.Linear) ));
		sequence.Play();
	}
	
	public void ShowBall(float time, Color color) {
		
		CheckMiss = false;		
		
		
		print("ShowBall " + gameObject.name);
		
		if(sequence != null) sequence.Kill();
		
		transform.renderer.material.SetColor("_echoBurnColor",color);
		
		rigidbody.isKinematic = false;
		collider.enabled = true;
		gameObject.layer = 9;
		
		
		sequence = new Sequence( new SequenceParms().AutoKill(false) );
	
 		dissolving = true;
		dissolve = 1.30f;			
		
		int layer = 9;
		gameObject.layer = layer;
		
		sequence.Insert(0, HOTween.To(this, time, new TweenParms().Prop("shadowDissolve", 0).Ease(EaseType.Linear) ));
		sequence.Insert(0, HOTween.To(this, time, new TweenParms().Prop("dissolve", -0.30f).Ease(EaseType.Linear) ));		
		sequence.Play();
	}
	
	

	/// <summary>
	/// Runs when a hide tween completes: the ball is frozen, so FixedUpdate returns early, and it
	/// drops back from layer 26 to layer 9.
	/// </summary>
	void DoneHide() {
		if(rigidbody)rigidbody.isKinematic = true;
		if(collider)collider.enabled = false;
		if(gameObject)gameObject.layer = 9;
	}
	
	
	/// <summary>
	/// Stops Update from writing to the material, so the shader keeps its last pushed value;
	/// setting dissolve to 1 here is not pushed.
	/// </summary>
	public void CancelSequence() {
		dissolving = false;
		dissolve = 1f;
		if(sequence != null) sequence.Kill();
	}
	
	/// <summary>
	/// Acts only on ballSequence, which this class never assigns; the dissolve sequence is
	/// unaffected.
	/// </summary>
	public void PAUSE() {
		Debug.Log("PAUSE ball " + gameObject.name);
		if(ballSequence != null) ballSequence.Pause();
	}
	
	public void UNPAUSE() {
		Debug.Log("PAUSE ball " + gameObject.name);
		if(ballSequence != null) ballSequence.Play();
	}
	
	
	
	
	/// <summary>
	/// Slow motion (timeScale below 0.95) re-arms the bias and forces skill to 100. The force is
	/// the offset to the goal with x scaled by 0.2, y zeroed and x and z clamped to ±6. For
	/// example, a ball at (0,2,5) and a goal at (10,0,20) give (2,0,6), which times skill 1 × 10.5
	/// is (21,0,63).
	/// </summary>
	public void GoalBias(int _goal, Vector3 location, float veloZ, float _skill) {
		
		if(Time.timeScale < 0.95f) { // slow mo
			biasTriggered = false;
			_skill = 100;
		}

		if(goal != _goal) {
			biasTriggered = false;
		}
		if(biasTriggered) return;
		
		skill = _skill;
		
		goal = _goal;
		goalPos = location;

		Debug.LogError("GOAL BIAS " + goal);
		
		biasTriggered = true;
		biasDelta = 1.0f;
		
		
		Vector3 _force = (goalPos - thisTransform.position );
		_force.x *= 0.2f;
		_force.y = 0;
		_force.x = Mathf.Clamp( _force.x ,-6f,6f);
		_force.z = Mathf.Clamp( _force.z ,-6f,6f);
		Debug.LogError("force " + _force);
		thisRigidbody.AddForce( _force * (skill * 10.5f) );
		
		// Both branches take the absolute value, so the torque direction depends only on which
		// side of z = 0 the ball is on.
		if(_goal == 2) {
			veloZ = Mathf.Abs(veloZ);
		} else {
			veloZ = Mathf.Abs(veloZ);
		}
		

		// Spin is halved first; then a ball at z > 0 gets negative x torque and any other gets
		// positive, scaled by 1000 × |veloZ| × skill.
		if( thisTransform.position.z > 0) {
			aboveCenter = true;
			
			thisRigidbody.angularVelocity *= 0.5f;
			thisRigidbody.AddTorque( -1000f * veloZ * skill , 0 , 0);
		} else {
			aboveCenter = false;
			thisRigidbody.angularVelocity *= 0.5f; 
			thisRigidbody.AddTorque( 1000f * veloZ * skill , 0 , 0);
		}
		
	}
	
	
	void FixedUpdate() {
		if(thisRigidbody.isKinematic == true) return;
		
		// Caps upward speed only; for example, a y velocity of 9 becomes 6.5, while downward speed
		// is untouched.
		if(thisRigidbody.velocity.y > MaximumUp) {
			Vector3 vel = thisRigidbody.velocity;
			vel.y = MaximumUp; 
			thisRigidbody.velocity = vel;
		}
		
		// Balls that are not match balls keep only the speed cap and get no goal detection.
		if(!matchBall) return;

		// GoalRaycasts
		ray.origin = thisTransform.position;
		ray.direction = new Vector3(thisRigidbody.velocity.x,0,thisRigidbody.velocity.z);	
		int layerMask = 18;
		int layerMask1 = 1 << layerMask;
		layerMask1 += 524288;
		
		// Resets to inPlay every step, then casts 18 units along the horizontal velocity. Only the
		// first collider hit decides between goal 1 and goal 2, and goingInHit keeps the last goal
		// point even after the state resets.
		_state = StateID.state_inPlay;
		if(Physics.Raycast(ray,out hit,18.0f)) {
			if(hit.collider.gameObject.layer == 18) {
				Debug.DrawLine(ray.origin, hit.point, Color.red);
				_state = StateID.state_goingInGoal1;	
				goingInHit = hit.point;
			}
			if(hit.collider.gameObject.layer == 19) {
				Debug.DrawLine(ray.origin, hit.point, Color.green);
				_state = StateID.state_goingInGoal2;		
				goingInHit = hit.point;
			}
		}
	}
	
	
	void OnTriggerEnter(Collider other) {
		
		// A single bool: with overlapping layer-14 triggers, leaving any one of them clears
		// inTrigger.
		if(other.gameObject.layer == 14) inTrigger = true;
		
	}
	
	
	void OnTriggerExit(Collider other) {
		
		if(inTrigger && other.gameObject.layer == 14) inTrigger = false;
	}
	
	
	void OnCollisionEnter(Collision collision) {
		
		// Each layer-15 contact while the ball is on layer 9 re-arms a 0.4 s miss timer. Hidden
		// balls, on layer 26, never arm it.
		if(enabled == true && _GoalScorerMgr != null ) {
			foreach (ContactPoint contact in collision.contacts) {
				if(contact.otherCollider.gameObject.layer == 15 ) {
					print("HIT WALL");
					if(gameObject.layer == 9) {
						CheckMiss = true;
						missTimer = 0.4f;
					}
				}
			}
		}
		
		if(!matchBall) {
			foreach (ContactPoint contact in collision.contacts) {
				if(contact.otherCollider.gameObject.layer == 10 ) {
				
					// The timeScale < 2 guard applies the speed-up and the damping only on the
					// first hit; after that timeScale is 3. The loop stops at the first layer-10
					// contact either way.
					if(ballSequence != null && ballSequence.timeScale < 2) {
						
						print("Hit Car");
						
						ballSequence.timeScale = 3;	
						thisRigidbody.velocity *= cannonDefenceVelo;
						thisRigidbody.angularVelocity *= cannonDefenceAngleVelo;
					}
					
					break;
				}
			}
		}
		
		
		if (bounce1 != null)
		{
			// Uses the first source not already playing, so up to three bounces can overlap.
			// Volume is clamp01((speed - 0.8) × 0.1): 5.8 gives 0.5, and 10.8 or more gives 1. If
			// all three are playing, no sound is made.
			if (bounce1.isPlaying == false)
			{
				float _value =Mathf.Clamp01(((collision.relativeVelocity.magnitude-0.8f)*0.1f));
				bounce1.volume=_value;
				bounce1.Play ();
			}
			else if (bounce2.isPlaying == false)
			{
				float _value =Mathf.Clamp01(((collision.relativeVelocity.magnitude-0.8f)*0.1f));
				bounce2.volume=_value;
				bounce2.Play ();
			}
			else if (bounce3.isPlaying == false)
			{
				float _value =Mathf.Clamp01(((collision.relativeVelocity.magnitude-0.8f)*0.1f));
				bounce3.volume=_value;
				bounce3.Play ();
			}
		}
	}
	
	void OnDrawGizmos() {
		// Shows the bias target line in the editor only after GoalBias has fired for the current
		// goal.
		if(biasTriggered) {
			Gizmos.DrawSphere( thisTransform.position , 3 );
			Gizmos.DrawLine( thisTransform.position , goalPos );
		}
	}
	
	
}
