/*
 * Runs a two-ball cannon. The two balls are created once and take turns. Each reload tweens the
 * loader parts to carry the next ball into the barrel. Each shot tweens the rotator and pivot
 * toward a target and then launches the ball with a physics force. State shared across methods:
 * FireBall (the ball now loaded), the ballPing toggle that picks it, and per-ball freeze flags.
 * ReladCannon must run before a shot so FireBall is set. Five seconds after firing, a coroutine
 * reports a save or a miss to the LauncherMgr and shows a HUD popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

public class Launcher : MonoBehaviour {

	public LauncherMgr _LauncherMgr;
	/// <summary>
	/// Picks the next ball: while false the next reload takes ball 2 and sets it true, so reloads
	/// go ball 2, ball 1, ball 2, and so on.
	/// </summary>
	private bool ballPing;
	public GameObject textPopup;
	GameObject textPopupBall1;
	GameObject textPopupBall2;
	HUDText HUDtextPopupBall1;
	HUDText HUDtextPopupBall2;


	public GameObject ball1;
	public GameObject ball2;

	GameObject _ball1;
	GameObject _ball2;

	ballScript _ball1_script;
	ballScript _ball2_script;

	public Transform rotator;
	public Transform pivot;
	public Transform Loader_p1;
	public Transform Loader_p2;
	public Transform Loader_p3;
	public Vector3 target;
	public Transform ball;
	public Transform loaderNull;
	public Transform cannonNull;
	public Quaternion rotator_angle;
	public Quaternion pivot_angle;
	GameObject launcherAimer;

	public bool canFire;

	Quaternion newRotation; 
	Quaternion newRotation2;

	/// <summary>
	/// While set, Update snaps the ball to localPosition zero every frame, pinning it to whichever
	/// parent (loaderNull or cannonNull) holds it.
	/// </summary>
	public bool ball1_Freeze;
	public bool ball2_Freeze;

	/// <summary>
	/// The ball most recently chosen by ReladCannon; swapParent, freezeBall, fire and WaitAndFire
	/// all act on it.
	/// </summary>
	GameObject FireBall;

	/// <summary>
	/// Both balls start kinematic, without colliders and hidden, so they exist without taking part
	/// in physics until one is loaded and fired.
	/// </summary>
	void Awake(){
		_ball1		= Instantiate(ball1) as GameObject;
		_ball2		= Instantiate(ball2) as GameObject;
		_ball1.name = this.gameObject.name+"_Ball1";
		_ball2.name = this.gameObject.name+"_Ball2";

		_ball1.rigidbody.isKinematic = true;
		_ball2.rigidbody.isKinematic = true;
		_ball1.collider.enabled = false;
		_ball2.collider.enabled = false;

		_ball1_script = _ball1.GetComponent<ballScript>();
		_ball2_script = _ball2.GetComponent<ballScript>();

		_ball1_script.goalDefenceMode = true;
		_ball2_script.goalDefenceMode = true;

		// Helper object used only for rotation math in AimAndFireCannon.
		launcherAimer = new GameObject();
		launcherAimer.name = this.gameObject.name+"AimingNull";

		_ball1.renderer.enabled = false;
		_ball2.renderer.enabled = false;

	}

	void Start () {
		// Expects this object to sit two levels below the object that carries LauncherMgr.
		_LauncherMgr 		= this.gameObject.transform.parent.parent.gameObject.GetComponent<LauncherMgr>();
		textPopupBall1		= Instantiate(textPopup) as GameObject;
		textPopupBall2		= Instantiate(textPopup) as GameObject;
		GameObject GUIcamera=GameObject.FindGameObjectWithTag("GUICamera");
		if (GUIcamera==null) DDebugger.LogError("GUICamera missing");
		
		textPopupBall1.transform.parent		= GUIcamera.transform;
		textPopupBall2.transform.parent		= GUIcamera.transform;
		textPopupBall1.transform.localScale = Vector3.one;
		textPopupBall2.transform.localScale = Vector3.one;
		HUDtextPopupBall1	= textPopupBall1.GetComponent<HUDText>();
		HUDtextPopupBall2	= textPopupBall2.GetComponent<HUDText>();

		// Each popup is a child of the GUI camera and follows one ball, so a ball's result text
		// shows over that ball.
		textPopupBall1.GetComponent<UIFollowTarget>().target	= _ball1.transform;
		textPopupBall2.GetComponent<UIFollowTarget>().target	= _ball2.transform;
	}
	
	// Update is called once per frame
	void Update () {

		if ( ball1_Freeze )	{_ball1.transform.localPosition = Vector3.zero;}
		if ( ball2_Freeze )	{_ball2.transform.localPosition = Vector3.zero;}
	
	}
	void Updat2e () {
	}



	public void ReladCannon(){
		
		if (ballPing){
			ballPing = false;
			ball1_Freeze = true;
			FireBall = _ball1;
		}else{
			ballPing = true;
			ball2_Freeze = true;
			FireBall = _ball2;
		}

		if (!FireBall.rigidbody.isKinematic){
			FireBall.rigidbody.velocity = Vector3.zero;
			FireBall.rigidbody.angularVelocity = Vector3.zero;
		}

		

		// Stops any sequence the ball is still running from its last shot before it is reset for
		// loading.
		FireBall.GetComponent<ballScript>().CancelSequence();
		
		FireBall.renderer.material.color = Color.white;
		
		// The reloaded ball becomes kinematic, visible and without a collider again, and sits at
		// loaderNull's origin.
		FireBall.rigidbody.isKinematic = true;
		FireBall.collider.enabled		= false;
		FireBall.transform.localScale	= new Vector3(1.3f,1.3f,1.3f);
		FireBall.renderer.enabled		= true;
		FireBall.renderer.material.SetFloat("_DissolvePower",0.65f);
		FireBall.transform.parent		= loaderNull;
		FireBall.transform.localPosition= Vector3.zero;
		FireBall.transform.rotation		= Quaternion.Euler(0,0,0);
		FireBall.transform.localPosition= Vector3.zero;
		
		// Timeline in sequence seconds: p1 moves 0–0.75, p2 0.75–1.5, p3 turns 1.5–2 and then
		// calls swapParent, rotator 2–2.5. The inserts turn p1 during 0–1, p3 during 3–3.5, and
		// lower p1/p2 during 3.5–5, ending with reLoaded. At timeScale 2, swapParent fires at 1 s
		// and reLoaded at 2.5 s real time.
		Sequence loader = new Sequence(new SequenceParms());
		
		loader.Append(HOTween.To(Loader_p1,0.75f,new TweenParms().Prop("localPosition",new Vector3(0	,1.5f	,-5.730f) ).Ease(EaseType.EaseOutQuad)));
		loader.Append(HOTween.To(Loader_p2,0.75f,new TweenParms().Prop("localPosition",new Vector3(0	,2.7f	,0		) ).Ease(EaseType.EaseOutQuad)));
		loader.Append(HOTween.To(Loader_p3,0.5f ,new TweenParms().Prop("localRotation",Quaternion.Euler(90,180,180)	).Ease(EaseType.EaseOutQuad).OnComplete(swapParent)));
		loader.Append(HOTween.To(rotator  ,0.5f ,new TweenParms().Prop("localRotation",Quaternion.Euler(0,0,0)	).Ease(EaseType.EaseOutQuad)));
		
		loader.Insert(0		, HOTween.To(Loader_p1,1	,new TweenParms().Prop("localRotation",Quaternion.Euler(0,0,0) 	).Ease(EaseType.EaseOutQuad)));
		loader.Insert(3		, HOTween.To(Loader_p3,0.5f ,new TweenParms().Prop("localRotation",Quaternion.Euler(0,0,0)	).Ease(EaseType.EaseOutQuad)));
		loader.Insert(3.5f	, HOTween.To(Loader_p1,1.5f	,new TweenParms().Prop("localPosition",new Vector3(0	,-6.8f	,-5.730f)).Ease(EaseType.EaseOutQuad)));
		loader.Insert(3.5f	, HOTween.To(Loader_p2,1.5f	,new TweenParms().Prop("localPosition",new Vector3(0	,0.43f	,0		)).Ease(EaseType.EaseOutQuad)));
		loader.Insert(3.5f	, HOTween.To(Loader_p1,1.5f ,new TweenParms().Prop("localRotation",Quaternion.Euler(0,180,0) 	).Ease(EaseType.EaseOutQuad).OnComplete(reLoaded)));
		
		loader.timeScale = 2;
		loader.Play();
		
	}
		
	void reLoaded(){
		canFire = true;
	}
	
	public void AimAndFireCannon(Vector3 inTarget, float power, float shotdelay,  bool reload){
		
		target = inTarget;
		
		// Aims the rotator's local yaw: the world look rotation is corrected by the launcher's own
		// world yaw. Zeroing the x and z quaternion parts keeps only y and w, a turn about the
		// vertical axis.
		newRotation = Quaternion.LookRotation(target-rotator.position,Vector3.up);
		launcherAimer.transform.rotation = newRotation;
		launcherAimer.transform.Rotate(0,-gameObject.transform.rotation.eulerAngles.y,0);
		newRotation 	= launcherAimer.transform.rotation;
		newRotation.x	= 0;
		newRotation.z	= 0;

		// Pitch for the pivot comes straight from the world direction; keeping only x and w leaves
		// a turn about the x axis.
		newRotation2 	= Quaternion.LookRotation(target-pivot.position,Vector3.up);
		newRotation2.y	= 0;
		newRotation2.z	= 0;
		
		// Repeated tweens to the same rotation act as holds. Example with shotdelay 1: aiming ends
		// at 1.8 s, fire runs at 2.8 s, and the sequence ends at 6.8 s (5.8 s + shotdelay).
		Sequence aimer = new Sequence(new SequenceParms());
		
		float _ballTime = 0.6f;
		
		aimer.Append( HOTween.To(rotator,_ballTime,new TweenParms().Prop("localRotation",newRotation).Ease(EaseType.EaseOutQuad)));
		aimer.Append( HOTween.To(rotator,_ballTime,new TweenParms().Prop("localRotation",newRotation).Ease(EaseType.EaseOutQuad)));
		aimer.Append( HOTween.To(pivot  ,_ballTime,new TweenParms().Prop("localRotation",newRotation2).Ease(EaseType.EaseOutQuad)));
		
		
		
		
		aimer.Append( HOTween.To(pivot  ,shotdelay,new TweenParms().Prop("localRotation",newRotation2).Ease(EaseType.EaseOutQuad).OnComplete(fire)));
		
		aimer.Append( HOTween.To(pivot  ,0.2f,new TweenParms().Prop("localRotation",newRotation2).Ease(EaseType.EaseOutQuad)));
		aimer.Append( HOTween.To(pivot  ,1.6f,new TweenParms().Prop("localRotation",newRotation2).Ease(EaseType.EaseOutQuad)));
		
		aimer.Append( HOTween.To(rotator,0.5f,new TweenParms().Prop("localRotation",Quaternion.Euler(0,0,0)).Ease(EaseType.EaseOutQuad)));
		
		// With reload set, ReladCannon runs once the pivot has swung back to -90°, so shots can
		// chain.
		if (reload){
			aimer.Append ( HOTween.To(pivot,0.5f,new TweenParms().Prop("localRotation",Quaternion.Euler(-90,0,0)).Ease(EaseType.EaseOutQuad).OnComplete(ReladCannon)));
		}else{
			aimer.Append ( HOTween.To(pivot,0.5f,new TweenParms().Prop("localRotation",Quaternion.Euler(-90,0,0)).Ease(EaseType.EaseOutQuad)));
		}
				
		aimer.timeScale = 1;
		aimer.Play();
		print(aimer.duration);
	}
	
	public void FireCannon(Vector3 inTarget, float power,float shotdelay){
		

	}
	
	/// <summary>
	/// Called mid-reload: the ball moves under cannonNull and is unfrozen so the 0.5 s tween can
	/// glide it to the origin; Update would otherwise snap it. freezeBall pins it again once the
	/// tween is done.
	/// </summary>
	void swapParent(){
		FireBall.transform.parent		= cannonNull.transform;
		
		HOTween.To(FireBall.transform,0.5f,new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutQuad).OnComplete(freezeBall));
		if (FireBall.GetInstanceID() == _ball1.GetInstanceID()) { ball1_Freeze = false; }
		if (FireBall.GetInstanceID() == _ball2.GetInstanceID()) { ball2_Freeze = false; }
	}
	void freezeBall(){
		if (FireBall.GetInstanceID() == _ball1.GetInstanceID()) { ball1_Freeze = true; }
		if (FireBall.GetInstanceID() == _ball2.GetInstanceID()) { ball2_Freeze = true; }
	}
	
	/// <summary>
	/// Launch happens in the coroutine. The loaded ball is unfrozen, its goal flag cleared and its
	/// 5-second result check restarted.
	/// </summary>
	void fire(){
		print("FIRE");
		
		StartCoroutine(WaitAndFire());

		if (FireBall.GetInstanceID() == _ball1.GetInstanceID()) { 
			ball1_Freeze = false;
			_ball1_script.goalDefence_hitGoal = false;
			_ball1_script.CancelSequence();
			StopCoroutine("WaitAndCheckSavedBall1");
			StartCoroutine(WaitAndCheckSavedBall1(5,_ball1_script)); 
		}
		if (FireBall.GetInstanceID() == _ball2.GetInstanceID()) { 
			ball2_Freeze = false;
			_ball2_script.goalDefence_hitGoal = false;
			_ball2_script.CancelSequence();
			StopCoroutine("WaitAndCheckSavedBall2");
			StartCoroutine(WaitAndCheckSavedBall2(5,_ball2_script)); 
		}
	

	}

	/// <summary>
	/// Waiting for a FixedUpdate makes the physics changes and force apply at a physics step.
	/// </summary>
	IEnumerator WaitAndFire() {
		yield return new WaitForFixedUpdate();

		// The ball ends with no parent, so later cannon tweens no longer move it.
		FireBall.transform.parent		= _ball1.transform;
		FireBall.transform.parent		= null;
		FireBall.rigidbody.isKinematic	= false;
		FireBall.collider.enabled		= true;
		// Force points from cannonNull toward pivot, scaled by 20000, so its strength grows with
		// the distance between those two transforms.
		Vector3 force = pivot.position-cannonNull.position;
		FireBall.rigidbody.AddForce(force*20000);
	}

	/// <summary>
	/// If the ball has not flagged a goal by the end of the wait, it counts as a save: the manager
	/// is told, and "SAVE" shows in green; otherwise "MISSED" in red. RemoveAllEnt clears older
	/// popup text first. The ball is hidden and ballProcessed is called either way.
	/// </summary>
	IEnumerator WaitAndCheckSavedBall1(float waitTime,ballScript ball) {
		// wait
		// see if ball has registered a goal
		// feedback hurray / NO
		yield return new WaitForSeconds(waitTime);
		if (!ball.goalDefence_hitGoal)	{
			_LauncherMgr.ballSave();
			ball.hideBall();
			HUDtextPopupBall1.RemoveAllEnt();
			HUDtextPopupBall1.Add("SAVE", Color.green, 0.1f);
		}else{
			HUDtextPopupBall1.RemoveAllEnt();
			HUDtextPopupBall1.Add("MISSED", Color.red, 0.1f);
			ball.hideBall();
		}
		_LauncherMgr.ballProcessed();
	}
		/// <summary>
		/// Same check as for ball 1, but it writes to ball 2's popup.
		/// </summary>
		IEnumerator WaitAndCheckSavedBall2(float waitTime,ballScript ball) {
		// wait
		// see if ball has registered a goal
		// feedback hurray / NO
		yield return new WaitForSeconds(waitTime);
		if (!ball.goalDefence_hitGoal)	{
			_LauncherMgr.ballSave();
			ball.hideBall();
			HUDtextPopupBall2.RemoveAllEnt();
			HUDtextPopupBall2.Add("SAVE", Color.green, 0.1f);
		}else{
			ball.hideBall();
			HUDtextPopupBall2.RemoveAllEnt();
			HUDtextPopupBall2.Add("MISSED", Color.red, 0.1f);
		}
		_LauncherMgr.ballProcessed();
	}
}
