/*
 * A Unity scoreboard that slides in as a HOTween intro, then shows per-ball ticks and crosses,
 * medals that get knocked out, and short glow and error effects. Start puts every piece in its
 * hidden pose (zero scale, clear colour, offset bottom tab), reads medal targets and builds one
 * BallTab per LaucherTarget in the scene. Show, only from the Closed state, rebuilds the intro
 * timeline in Start2 and plays it. Hide plays sequenceQuick, which Start2 builds, so Show must
 * have run first. Each effect method kills and rebuilds its own sequence, so repeated calls
 * restart the effect rather than stacking it.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using Holoville.HOTween;


public class CanonScoreBoard : MonoBehaviour {
	
	/// <summary>
	/// Tweened by name through Prop("tempEnd") in Start2, so renaming it breaks that tween; the
	/// tween exists to fire its OnStart and OnRewinded callbacks.
	/// </summary>
	public float tempEnd;

	/// <summary>
	/// Show only acts in Closed and moves to Moving; setClosed returns to Closed when sequenceQuick
	/// completes or the intro is rewound.
	/// </summary>
	public enum state{
		Closed,
		Moving,
		Open
	};
	public state _state 					= state.Closed;
	/// <summary>
	/// Intro timeline, rebuilt on every Show; AutoKill(false) keeps it alive after it finishes.
	/// </summary>
	Sequence sequence;
	Sequence sequenceQuick;
	public Transform MainBarTrans;

	public GameObject TimeRing_Gold;
	public GameObject TimeRing_Silver;
	public GameObject TimeRing_Bronze;
	
	public UIFilledSprite TimeRing_Gold_sprite;
	public UIFilledSprite TimeRing_Silver_sprite;
	public UIFilledSprite TimeRing_Bronze_sprite;
	
	
	public GameObject TimeRingsTrans;
	
	public GameObject TimeRingsMedal;
	public UISprite TimeRingsMedal_sprite;

	public GameObject Medal_Gold;
	public GameObject Medal_Silver;
	public GameObject Medal_Bronze;
	
	public GameObject Medal_Gold_hole;
	public GameObject Medal_Silver_hole;
	public GameObject Medal_Bronze_hole;
	
	public GameObject Medal_Gold_Cross;
	public GameObject Medal_Silver_Cross;
	public GameObject Medal_Bronze_Cross;
	
	/// <summary>
	/// Latches so each medal's fail tween runs at most once.
	/// </summary>
	bool GoldFail;
	bool SilverFail;
	bool BronzeFail;
	
			
	public GameObject TimeLable;
	public UILabel TimeLable_Lable;
	public UIColorAnimator TimeLable_Lable_Color;
	
	public GameObject BottemTab;
	public GameObject ProgressSlider;
	public UISlider ProgressSlider_slider;
	
	/// <summary>
	/// One tab per LaucherTarget found at Start, marked left to right by ballSaved and ballMissed.
	/// </summary>
	public BallTab[] balls;
	int ballsTotal;
	public GameObject BallTabPrefab;
	
	
	public Transform tabsHook;
	
	public Challenge _Challenge;
	
	public Transform LogoTrans;
	public Transform Box;
	
	public UIColorAnimator ProgressBG;
	public UIColorAnimator ProgressBarBG;
	public UIColorAnimator ProgressBarTop;
	public UIColorAnimator ProgressFlag;
	
	public Transform flareTrans;
	public Transform streaksTrans;
	public UIColorAnimator flare1;
	public UIColorAnimator flare2;
	
	public float time;
	
	public float GoldTarget;
	public float SilverTarget;
	public float BronzeTarget;
	
	public bool ShouldUpdateTime;
	
	bool GoldRed 	= false;
	bool SilverRed 	= false;
	/// <summary>
	/// Latch so the bronze ring turns red only once; nothing in this class clears it.
	/// </summary>
	bool BronzeRed 	= false;

	public UIColorAnimator GlowSprite;
	
	public ParticleSystem system;
	
	public GameObject ThumbSprite;
	public UIColorAnimator ThumbSprite_Color;
	
	Sequence RingErrorSequence;
	
	public GameObject ErrorLable;
	
	
	Sequence ErrorSequence;
	
	public UpdateTable _UpdateTable;
	
	
	
	
	public UITable table;
	
	Sequence WaypointHitSequence;
	
	public GameObject MedalGlow;
	public UIColorAnimator MedalGlow_Color;
	Sequence RingMedalSequence;
	/// <summary>
	/// Holds the sprite name for RingMedalSwapSprite, because a HOTween OnComplete callback takes
	/// no arguments.
	/// </summary>
	string nextMedalString;
	
	/// <summary>
	/// Index of the next tab to mark, shared by ballSaved and ballMissed, so saves and misses fill
	/// tabs in the order they happen.
	/// </summary>
	int ballCount =0;
	
	
	/// <summary>
	/// Everything set here is the starting pose that the tweens in Start2 animate away from.
	/// </summary>
	void Start () {
		if(table){
			table.repositionNow = true;
		}
		
		
		TimeRingsMedal_sprite 			= TimeRingsMedal.GetComponent<UISprite>();
		
		TimeRing_Gold_sprite 			= TimeRing_Gold.GetComponent<UIFilledSprite>();
		TimeRing_Silver_sprite 			= TimeRing_Silver.GetComponent<UIFilledSprite>();
		TimeRing_Bronze_sprite 			= TimeRing_Bronze.GetComponent<UIFilledSprite>();
		
		GoldTarget 						= MatchMgr.instance._challenge._PrizeTargets.Gold;
		SilverTarget 					= MatchMgr.instance._challenge._PrizeTargets.Silver;
		BronzeTarget 					= MatchMgr.instance._challenge._PrizeTargets.Bronze;
		
		
		
		Medal_Gold_Cross.transform.localScale = Vector3.zero;
		Medal_Silver_Cross.transform.localScale = Vector3.zero;
		Medal_Bronze_Cross.transform.localScale = Vector3.zero;
		
		Medal_Gold_hole.transform.localScale = Vector3.zero;
		Medal_Silver_hole.transform.localScale = Vector3.zero;
		Medal_Bronze_hole.transform.localScale = Vector3.zero;
		
		TimeLable_Lable = TimeLable.GetComponent<UILabel>();
		TimeLable_Lable_Color = TimeLable.GetComponent<UIColorAnimator>();
		
		_state = state.Closed;
		
		// The intro later tweens this to (0,0,222), so the tab slides up into place.
		BottemTab.transform.localPosition 	= new Vector3(0,35,220);

		// Narrow starting widths; Start2 stretches the bar to 500 and the box to 227.
		MainBarTrans.localScale				= new Vector3(160,46,1);
		Box.localScale						= new Vector3(120,36,1);
		
		TimeRingsTrans.transform.localScale		= Vector3.zero;
		
		TimeLable.transform.localScale			= Vector3.zero;
		
		
		Medal_Bronze.transform.localScale		= Vector3.zero;
		Medal_Gold.transform.localScale			= Vector3.zero;
		Medal_Silver.transform.localScale		= Vector3.zero;
		
		flareTrans.localScale					= Vector3.zero;
		
		LogoTrans.gameObject.GetComponent<UIColorAnimator>().color 		= Color.clear;
		MainBarTrans.gameObject.GetComponent<UIColorAnimator>().color 	= Color.clear;
		Box.gameObject.GetComponent<UIColorAnimator>().color 			= Color.clear;
		
		
		
		_Challenge 				= GameObject.FindObjectOfType(typeof(Challenge)) as Challenge;
		
		// The tab count equals the number of LaucherTarget objects present when Start runs.
		LaucherTarget[] a = GameObject.FindObjectsOfType(typeof(LaucherTarget)) as LaucherTarget[];

		ballsTotal 				= a.Length;
		balls 					= new BallTab[a.Length];
		

		
			for(var i = 0;i<a.Length;i++){
				if(BallTabPrefab){
					GameObject tab = Instantiate(BallTabPrefab) as GameObject;
					tab.transform.parent = tabsHook;
					tab.transform.localPosition = Vector3.zero;
					tab.transform.localScale = Vector3.one;
					balls[i] 					= tab.GetComponent<BallTab>();
					// Activated but at zero scale, so the intro can pop each ball in.
					balls[i].ball.gameObject.SetActive(true);
					balls[i].ball.transform.localScale = Vector3.zero;

				}
			}
		
		// Asks NGUI's UITable to re-lay out the new tabs on its next update.
		tabsHook.GetComponent<UITable>().repositionNow = true;
		
		
		
	}
	/// <summary>
	/// Killing the old sequence first keeps its tweens from fighting the new ones. Insert times are
	/// absolute offsets on one timeline, measured from startTime = 0.5.
	/// </summary>
	void Start2 () {
		if(sequence != null){
			sequence.Kill();
		}

		sequence = new Sequence( new SequenceParms().AutoKill(false));	
		
		float startTime = 0.5f;
		
		// A near-instant dummy tween: OnStart calls updateInfo, and OnRewinded marks the board
		// Closed.
		sequence.Insert		( startTime ,HOTween.To(this,0.01f,
											new TweenParms().Prop("tempEnd", 1)
											.Ease(EaseType.EaseInOutExpo)
											.OnStart(updateInfo)
											.OnRewinded (setClosed)));

		
		sequence.Insert		(startTime + 0.75f,HOTween.To(this.transform,0.85f,
											new TweenParms().Prop("localPosition", new Vector3(0,-20,0))
											.Ease(EaseType.EaseInOutExpo)));
		
		// The streaks sweep across at 0.515 s, before the logo and bars fade in at 0.73 s.
		sequence.Insert		(startTime + 0.015f,HOTween.To(streaksTrans,0.5f,
											new TweenParms().Prop("localPosition", new Vector3(-1500,6,0))
											.Ease(EaseType.Linear)));
		
		
		sequence.Insert		(startTime + 0.23f,HOTween.To(LogoTrans.gameObject.GetComponent<UIColorAnimator>(),0.2f,
											new TweenParms().Prop("color", Color.white)
											.Ease(EaseType.Linear)));
		
		sequence.Insert		(startTime + 0.23f,HOTween.To(MainBarTrans.gameObject.GetComponent<UIColorAnimator>(),0.2f,
											new TweenParms().Prop("color", Color.white)
											.Ease(EaseType.Linear)));
		
		sequence.Insert		(startTime + 0.23f,HOTween.To(Box.gameObject.GetComponent<UIColorAnimator>(),0.2f,
											new TweenParms().Prop("color", Color.white)
											.Ease(EaseType.Linear)));
		

		
		// At 0.76 s the flares fade out while their parent grows to 3x.
		sequence.Insert		(startTime + 0.26f,HOTween.To(flare1,0.2f,
											new TweenParms().Prop("color", Color.clear)
											.Ease(EaseType.EaseOutExpo)));
		
		sequence.Insert		(startTime + 0.26f,HOTween.To(flare2,0.2f,
											new TweenParms().Prop("color", Color.clear)
											.Ease(EaseType.EaseOutExpo)));
		
		sequence.Insert		(startTime + 0.26f,HOTween.To(flareTrans,0.2f,
											new TweenParms().Prop("localScale", new Vector3(3,3,1))
											.Ease(EaseType.EaseOutExpo)));

		// Bars stretch at 0.5 + 0.1 + 0.75 = 1.35 s. At 0.5 + 0.1 + 0.9 = 1.5 s the logo shrinks
		// away as the time rings and time label grow in.
		float aniTime = 0.1f;
		float slamTime = 0.9f;

		
		
		sequence.Insert		(startTime + aniTime + 0.75f,HOTween.To(Box.transform,0.85f,
											new TweenParms().Prop("localScale", new Vector3(227,36,1))
											.Ease(EaseType.EaseInOutExpo)));

		sequence.Insert		(startTime + aniTime + 0.75f,HOTween.To(MainBarTrans,0.85f,
											new TweenParms().Prop("localScale", new Vector3(500,46,1))
											.Ease(EaseType.EaseInOutExpo)));
		
		
		
		sequence.Insert		(startTime + aniTime+slamTime,HOTween.To(LogoTrans,0.85f,
											new TweenParms().Prop("localScale", Vector3.zero)
											.Ease(EaseType.EaseInOutExpo)));
		
		sequence.Insert		(startTime + aniTime+slamTime,HOTween.To(TimeRingsTrans.transform,0.85f,
											new TweenParms().Prop("localScale", new Vector3(1,1,1))
											.Ease(EaseType.EaseInOutExpo)));

		
				
		
		
		sequence.Insert		(startTime + aniTime+slamTime,HOTween.To(TimeLable.transform,0.85f,
											new TweenParms().Prop("localScale", new Vector3(28,28,1))
											.Ease(EaseType.EaseInOutExpo)));
		
				
		
		
		
		// Medals and their holes pop in 0.2 s apart: bronze at 1.7 s, silver at 1.9 s and gold at
		// 2.1 s.
		sequence.Insert		(startTime + aniTime+slamTime+0.2f,HOTween.To(Medal_Bronze.transform,0.85f,
											new TweenParms().Prop("localScale", new Vector3(36,36,1))
											.Ease(EaseType.EaseInOutExpo))); 
		
		
		
		sequence.Insert		(startTime + aniTime+slamTime+0.4f,HOTween.To(Medal_Silver.transform,0.85f,
											new TweenParms().Prop("localScale", new Vector3(36,36,1))
											.Ease(EaseType.EaseInOutExpo)));
		
		sequence.Insert		(startTime + aniTime+slamTime+0.6f,HOTween.To(Medal_Gold.transform,0.85f,
											new TweenParms().Prop("localScale", new Vector3(36,36,1))
											.Ease(EaseType.EaseInOutExpo)));
		
		
		
		sequence.Insert		(startTime + aniTime+slamTime+0.2f,HOTween.To(Medal_Bronze_hole.transform,0.85f,
											new TweenParms().Prop("localScale", new Vector3(36,36,1))
											.Ease(EaseType.EaseInOutExpo)));

		
		
		sequence.Insert		(startTime + aniTime+slamTime+0.4f,HOTween.To(Medal_Silver_hole.transform,0.85f,
											new TweenParms().Prop("localScale", new Vector3(36,36,1))
											.Ease(EaseType.EaseInOutExpo)));
		
		sequence.Insert		(startTime + aniTime+slamTime+0.6f,HOTween.To(Medal_Gold_hole.transform,0.85f,
											new TweenParms().Prop("localScale", new Vector3(36,36,1))
											.Ease(EaseType.EaseInOutExpo)));
		
		
		
		
		// 0.1 + 0.9 + 1 = 2.0, so the bottom tab and progress background start at 2.5 s.
		float innitialpause = aniTime+slamTime+1;
		
		
		sequence.Insert		(startTime + innitialpause,HOTween.To(BottemTab.transform,0.85f,
											new TweenParms().Prop("localPosition", new Vector3(0,0,222))
											.Ease(EaseType.EaseInOutExpo)));
		

			sequence.Insert		(startTime + innitialpause,HOTween.To(ProgressBG,0.11f,	
											new TweenParms().Prop("color", Color.white)
											.Ease(EaseType.EaseInOutExpo)));
		
		
		
		
		
		float ballInitialWait = 0.41f;
		
		int i = 0;
		foreach(BallTab ball in balls){
			
			// Ball i pops in at 2.5 + 0.41 + i*0.1 s, so the third ball (i = 2) starts at 3.11 s
			// and takes 0.11 s.
			sequence.Insert		(startTime + innitialpause+ballInitialWait + i*0.1f,HOTween.To(ball.ball.transform,0.11f,
											new TweenParms().Prop("localScale", new Vector3(16,16,1))
											.Ease(EaseType.EaseInOutExpo)));
			
			
			i++;
		}


		// The hide timeline waits 0.05 s, then slides the board up to y = 180 over 0.85 s and sets
		// Closed on completion, which lets Show run again.
		sequenceQuick = new Sequence( new SequenceParms().AutoKill(false));

		sequenceQuick.Insert		(0.05f,HOTween.To(this.transform,0.85f,
											new TweenParms().Prop("localPosition", new Vector3(0,180,0))
											.Ease(EaseType.EaseInOutExpo).OnComplete(setClosed)));
		
		
		
		// Show set the state to Moving before calling Start2, so this nested call only repositions
		// the table and returns.
		Show();
	
	}
	
	
	
	void setOpen(){
		_state 							= state.Open;
	}
	void setClosed(){
		print ("setClosed");
		_state = state.Closed;
	}
	
	IEnumerator ReShowQuick(){
		yield return new WaitForSeconds(0.1f);
		
		Show();
	}
	

	
	/// <summary>
	/// Does nothing unless Closed, so calling it during the intro or while open has no effect
	/// beyond the table reposition.
	/// </summary>
	public void Show(){
		print ("Show");
		tabsHook.GetComponent<UITable>().repositionNow = true;
		if(_state == state.Closed){
			_state = state.Moving;
			Start2();
			
			
			// Timescale 2 halves every intro time, so the third ball's 3.11 s start becomes about
			// 1.56 s.
			if(MatchSettings.quickRestart){
				sequence.timeScale = 2;
			}else{
				sequence.timeScale = 1;
			}
			
			sequence.Play();			
		}
		
	}
	/// <summary>
	/// Both hide methods play the same sequenceQuick, which exists only after Show has run Start2.
	/// </summary>
	public void Hide(){
		sequenceQuick.Play();
	}
	public void HideQuick(){
		
		sequenceQuick.Play();
	}
	/// <summary>
	/// Polls once per frame until the board is Closed, then shows it again.
	/// </summary>
	IEnumerator ReShow(){
		while(_state !=state.Closed){
			yield return null;
		}
		Show();
	}
	
	
	
	
	public void updateInfo(){	}
	void Updat2e () {
	}
	void StartTimeUpdate(){
		ShouldUpdateTime = true;
	}
	void StopTimeUpdate(){
		ShouldUpdateTime = false;
	}
	
	
	/// <summary>
	/// A medal fails once its target exceeds the saves still possible, ballsTotal - misses. For
	/// example, with 10 balls, a gold target of 9 and 2 misses, 8 &lt; 9, so gold fails.
	/// </summary>
	public void updateScores(int misses){
		
		
		if(!GoldFail && _Challenge._PrizeTargets.Gold > ballsTotal -misses){				
			GoldFail = true;
			MedalFail(Medal_Gold,Medal_Gold_Cross);
		}
		
		if(!SilverFail && _Challenge._PrizeTargets.Silver > ballsTotal -misses){			
			SilverFail = true;
			MedalFail(Medal_Silver,Medal_Silver_Cross);
		}
		
		if(!BronzeFail && _Challenge._PrizeTargets.Bronze > ballsTotal -misses){			
			BronzeFail 	= true;
			MedalFail(Medal_Bronze,Medal_Bronze_Cross);
		}	
		
		
		// Once the bronze ring is more than three quarters filled, it turns red and the glow
		// flashes white, one time only.
		if(!BronzeRed && TimeRing_Bronze_sprite.fillAmount > 0.75f){			
			BronzeRed = true;
			HOTween.To(TimeRing_Bronze_sprite.GetComponent<UIColorAnimator>(),0.2f,new TweenParms().Prop ("color", Color.red).Ease(EaseType.EaseOutBounce));
			
			
			ShowRingError(0.2f,Color.white);
		}
		
		
		
	}
	
	public void showWarning(){
		print ("showWarning");
		float time = 1.0f;
		HOTween.To(TimeRing_Bronze_sprite.GetComponent<UIColorAnimator>(),time,new TweenParms().Prop ("color", Color.red).Ease(EaseType.EaseOutBounce));
		ShowRingError(time,Color.white);
	}
	
	public void Reloaded(){
		// Returns the bronze ring to white and fades the glow to black over the same 0.5 s.
		HOTween.To(TimeRing_Bronze_sprite.GetComponent<UIColorAnimator>(),0.5f,new TweenParms().Prop ("color", Color.white).Ease(EaseType.EaseInExpo));
		ShowRingError(0.5f,Color.black);
	}
	
	void Update(){
		
		// Mirrors the match clock each frame into the public time field.
		time = MatchMgr.instance.matchTime ;			
	}
	
	
	
	
	/// <summary>
	/// Only one glow tween runs at a time: a new call kills the previous one, and the glow bounces
	/// to the given colour over timer seconds.
	/// </summary>
	public void ShowRingError(float timer,Color color){
		if(RingErrorSequence != null){
			RingErrorSequence.Kill();
		}
		
		RingErrorSequence = new Sequence( new SequenceParms().AutoKill(false));	
		
		RingErrorSequence.Insert	(0,HOTween.To(GlowSprite,timer,
								new TweenParms().Prop("color", color)
								.Ease(EaseType.EaseOutBounce)));
		
		
		RingErrorSequence.Play();
	}
	
	
	public void ShowError(){
		if(ErrorSequence != null){
			ErrorSequence.Kill();
		}
		
		ErrorSequence = new Sequence( new SequenceParms().AutoKill(false));	
		
		
		
		
		// The label grows during 0–1.4 s and shrinks during 2–3.4 s of sequence time. The table
		// updater is enabled while each tween runs, so the layout follows the label's size.
		ErrorSequence.Insert		(0f,HOTween.To(ErrorLable.transform,1.4f,
								new TweenParms().Prop("localScale", new Vector3(33,24,0))
								.Ease(EaseType.EaseOutExpo)
								.OnComplete(stopTableUpdater)
								.OnStart(startTableUpdater)));

		ErrorSequence.Insert		(2f,HOTween.To(ErrorLable.transform,1.4f,
								new TweenParms().Prop("localScale", Vector3.zero)
								.Ease(EaseType.EaseInExpo)
								.OnComplete(stopTableUpdater)
								.OnStart(startTableUpdater)));
		
		
		
		// The time label turns red and returns to white on the same schedule as the error label's
		// scale.
		ErrorSequence.Insert		(0f,HOTween.To(TimeLable_Lable_Color,1.4f,
								new TweenParms().Prop("color", Color.red)
								.Ease(EaseType.EaseOutExpo)));
		
		ErrorSequence.Insert		(2f,HOTween.To(TimeLable_Lable_Color,1.4f,
								new TweenParms().Prop("color", Color.white)
								.Ease(EaseType.EaseInExpo)));
		
		
		
		// Timescale 2 halves every time above, so the label pops in over 0.7 s and is gone by 1.7
		// s.
		ErrorSequence.timeScale = 2;
		ErrorSequence.Play();
	}
	
	void startTableUpdater(){
		_UpdateTable.enabled = true;
	}
	void stopTableUpdater(){
		_UpdateTable.enabled = false;
	}
	
	
	public void EndEffect(){
		system.Emit(200);
	}
	
	
	/// <summary>
	/// Append chains the tweens: an elastic stretch to 60x16 for 0.6 s, then a linear settle to
	/// 15x8 for 0.2 s. The thumb colour resets to white at once.
	/// </summary>
	public void WaypointHit(){
		system.Emit(200);
		
		if(WaypointHitSequence != null){
			WaypointHitSequence.Kill();
		}
		
		WaypointHitSequence = new Sequence( new SequenceParms().AutoKill(false));	
		
		
		
		WaypointHitSequence.Append	(HOTween.To(ThumbSprite.transform,0.6f
				,new TweenParms()
				.Prop("localScale", new Vector3(60,16,0))
				.Ease(EaseType.EaseOutElastic)));

		WaypointHitSequence.Append	(HOTween.To(ThumbSprite.transform,0.2f,
				new TweenParms().Prop("localScale", new Vector3(15,8,0))
				.Ease(EaseType.Linear)));
		
		ThumbSprite_Color.color = Color.white;
		
		WaypointHitSequence.Play();
	}
	

	public void UpdateMedals(int score){
		print ("UpdateMedals" + score);
	}
	
	
	public void MedalFail(GameObject Medal, GameObject Cross){
		
		// The medal swells to scale 10 with EaseInBack, so it dips slightly before growing.
		HOTween.To(Medal.transform,0.7f, new TweenParms()
			.Prop("localScale", Vector3.one * 10)
			.Ease(EaseType.EaseInBack)
		);
	}
	
	
	/// <summary>
	/// The medal shrinks over 0.4 s and its sprite swaps on completion. From 0.5 s it regrows to 48
	/// while the glow expands and darkens, then at 1.9 s the glow clears over 0.1 s.
	/// </summary>
	public void RingMedalSwap (GameObject Medal,string nextMedal){
		nextMedalString = nextMedal;
		if(RingMedalSequence != null){
			RingMedalSequence.Kill();
		}
		
		RingMedalSequence 							= new Sequence( new SequenceParms().AutoKill(false));	
		
		// Resetting the glow first makes every swap start from the same pose, even if an earlier
		// one was cut short.
		MedalGlow.transform.localScale				= Vector3.zero;
		MedalGlow_Color.color 						= Color.white;	
		
		RingMedalSequence.Insert		(0,HOTween.To(Medal.transform,0.4f
											,new TweenParms()
											.Prop("localScale", Vector3.zero)
											.Ease(EaseType.EaseInExpo)
											.OnComplete(RingMedalSwapSprite)));
		
		RingMedalSequence.Insert		(0.5f,HOTween.To(Medal.transform,1.4f
											,new TweenParms()
											.Prop("localScale", new Vector3(48,48,0))
											.Ease(EaseType.EaseOutExpo)));
		
		RingMedalSequence.Insert		(0.5f,HOTween.To(MedalGlow.transform,1.4f
											,new TweenParms()
											.Prop("localScale", new Vector3(600,600,1))
											.Ease(EaseType.EaseOutExpo)));
		
		RingMedalSequence.Insert		(0.5f,HOTween.To(MedalGlow_Color,1.4f
											,new TweenParms()
											.Prop("color", Color.black)
											.Ease(EaseType.EaseOutExpo)));
		
		RingMedalSequence.Insert	(1.9f,HOTween.To(MedalGlow_Color,0.1f,
										new TweenParms().Prop("color", Color.clear)
										.Ease(EaseType.EaseOutExpo)));
										
		
		
		RingMedalSequence.Play();
		
		
	}
	
	void RingMedalSwapSprite(){
		TimeRingsMedal_sprite.spriteName 				= nextMedalString;
	}
	
	
	/// <summary>
	/// Subtracts 60 per whole minute, then truncates the seconds and pads them to two digits. For
	/// example, 125.7 gives 2 loops and 5.7 s left, so "2:05"; exactly 60 gives "1:00".
	/// </summary>
	string timeToString(float time){
		
		string output 				= " ";
		
		int minutes 					= 0;
		
		float seconds 				= 0;
		
		while(time >= 60){
			minutes ++;
			time -=60;
			seconds = time;
		}
		
		// Below 60 the loop never runs, so the seconds come from the untouched input.
		if(minutes ==0){
			seconds = time;
		}
		
		
		if((int)seconds == 0){
			output = minutes + ":00";
		}else if((int)seconds < 10){
			output = minutes + ":0" + (int)seconds;
		}else{
			output = minutes + ":" + (int)seconds;
		}
		
		
		
		
		
		return output;
		
	}
	
	
	
	/// <summary>
	/// Multiplying by 0.0166667 approximates division by 60. For example, 61.5 gives minutes 1,
	/// seconds 1 and ms 500, so "1:01:500". Minutes are not padded, and negative input returns a
	/// fixed zero string.
	/// </summary>
	string floatToTime(float time){
		if(time < 0)return " 0:00:000";
		float minutes	= Mathf.FloorToInt( time * 0.0166667f);
		float seconds 	= Mathf.FloorToInt(time - minutes*60);
		float milliSecs	= Mathf.FloorToInt(((time - minutes*60)*1000) - (seconds*1000));	
		string niceTime		= minutes.ToString() + ":";
		string niceTime2;
		
		
		if(seconds <10){
			niceTime2	= "0" +seconds.ToString();				
		}else {
			niceTime2	= seconds.ToString();				
		}
		
		string niceTime3;
		
		
		
		// Pads milliseconds to three digits, so 7 becomes "007" and 42 becomes "042".
		if(milliSecs < 100 ){
			if(milliSecs < 10 ){
				niceTime3 	= "00" +milliSecs.ToString();	
			}else {
				niceTime3 	= "0" +milliSecs.ToString();	
			}
		}else{
			niceTime3 	= milliSecs.ToString();	
		}
		
		string finalString	= niceTime + niceTime2 + ":" + niceTime3;
		return finalString;
    }

	
	public void ballSaved(){ 
		
		// Once every tab is marked, further saves or misses are ignored.
		if(ballCount >= balls.Length){
			return;
		}
		
		
		
		balls[ballCount].tick.gameObject.SetActive(true);
		balls[ballCount].tick.transform.localScale = Vector3.zero;
		
		
		// The tick pops from zero to 18 with EaseOutBack, overshooting slightly before it settles.
		HOTween.To(balls[ballCount].tick.transform,1.4f,
				new TweenParms()
				.Prop("localScale", new Vector3(18,18,1))
				.Ease(EaseType.EaseOutBack)
		);
		
		
		ballCount++;
		
	}
	public void ballMissed(){
		
		if(ballCount >= balls.Length){
			return;
		}
		
		
		// Mirrors ballSaved but shows the cross, and it consumes the same shared index.
		balls[ballCount].cross.gameObject.SetActive(true);
		
		balls[ballCount].cross.transform.localScale = Vector3.zero;
		
		
		HOTween.To(balls[ballCount].cross.transform,1.4f,
				new TweenParms()
				.Prop("localScale", new Vector3(18,18,1))
				.Ease(EaseType.EaseOutBack)
		);
		
		
		ballCount++;
	}
	
	
}
