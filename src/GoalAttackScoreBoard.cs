/*
 * Animates an in-match score and time panel. Show builds and plays an intro timeline that unfolds
 * the bar, the time rings, the medals and the bottom progress tab. Hide plays a short slide-off
 * that returns the panel to Closed, so Show can run again. A coroutine restarts itself to poll
 * MatchMgr about fifteen times a second for the progress slider, the countdown label and ring
 * visibility. UpdateScore tweens the three ring fills and swaps the ring medal when a prize target
 * is reached exactly, and Update adds two brightness values together to drive the light every
 * frame.
 */
using UnityEngine;
using System.Collections;

public class GoalAttackScoreBoard : MonoBehaviour {
	/// <summary>
	/// Tweened from its start value to 1 over 0.01 seconds at 0.5 seconds into the intro timeline,
	/// so its tween carries the OnStart and OnRewinded callbacks at that point in time.
	/// </summary>
	public float tempEnd;
	/// <summary>
	/// Closed lets Show start the intro. Show sets Moving, and setClosed (run when the slide-off
	/// completes or the intro is rewound) sets Closed again.
	/// </summary>
	public state _state;
	Holoville.HOTween.Sequence sequence;
	/// <summary>
	/// Slide-off timeline, built by Start2 together with the intro, so Hide and HideQuick need Show
	/// to have run at least once.
	/// </summary>
	Holoville.HOTween.Sequence sequenceQuick;

	public Light _light;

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
	/// Each flag latches on the first score that equals its target, so a medal swap plays at most
	/// once per prize.
	/// </summary>
	bool GoldPass;
	bool SilverPass;
	bool BronzePass;
	
	
	public GameObject TimeLable;
	public UILabel TimeLable_Lable;
	public UIColorAnimator TimeLable_Lable_Color;
	public UILabel GoalLable_Lable;
	public UIColorAnimator GoalLable_Lable_Color;
	
	public GameObject BottemTab;
	public GameObject ProgressSlider;
	public UISlider ProgressSlider_slider;

	public float matchLength;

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

	/// <summary>
	/// The light intensity is lightBrightness1 + lightBrightness2. The first is tweened by score
	/// and error effects; the second is copied each frame from GlowSprite's red channel.
	/// </summary>
	public float lightBrightness1;
	public float lightBrightness2;
		
	/// <summary>
	/// Holds the match time last read by SlowUpdate. UpdateScore declares a local with the same
	/// name, which hides this field inside that method.
	/// </summary>
	public float time;
		
	public float GoldTarget;
	public float SilverTarget;
	public float BronzeTarget;
	
	public enum state {Closed=0,Moving,Open};

	bool GoldRed;
	bool SilverRed;
	bool BronzeRed;

	/// <summary>
	/// Turned on by StartTimeUpdate partway through the intro. Until then SlowUpdate leaves the
	/// time label text alone.
	/// </summary>
	public bool ShouldUpdateTime=false;
	
	public UIColorAnimator GlowSprite;
	public ParticleSystem system;
	
	public GameObject ThumbSprite;
	public UIColorAnimator ThumbSprite_Color;
	Holoville.HOTween.Sequence RingErrorSequence;
	
	public GameObject ErrorLable;
	Holoville.HOTween.Sequence ErrorSequence;

	public UpdateTable _UpdateTable;

	public UITable table;

	Holoville.HOTween.Sequence WaypointHitSequence;
	

	public GameObject MedalGlow;
	public UIColorAnimator MedalGlow_Color;
	Holoville.HOTween.Sequence RingMedalSequence;
	/// <summary>
	/// Sprite name applied by RingMedalSwapSprite once the ring medal has shrunk to zero, so the
	/// change happens out of view.
	/// </summary>
	string nextMedalString;

	// Use this for initialization
	void Start () {
		// Caches references and puts every animated piece into its hidden starting pose, so the
		// intro timeline has something to grow from. It then starts the polling loop.
		matchLength=MatchMgr.instance.matchLength;
		if(table){
			table.repositionNow=true;
		}

		// If TimeRingsMedal is not assigned, Start returns here. None of the hiding below runs,
		// and SlowUpdate is never started.
		if(TimeRingsMedal){
			TimeRingsMedal_sprite=TimeRingsMedal.GetComponent<UISprite>();
		}else{
            return;
        }
		if(TimeRing_Gold){
		TimeRing_Gold_sprite=TimeRing_Gold.GetComponent<UIFilledSprite>();
		}
		if(TimeRing_Silver){
		TimeRing_Silver_sprite=TimeRing_Silver.GetComponent<UIFilledSprite>();
		}
		if(TimeRing_Bronze){
		TimeRing_Bronze_sprite=TimeRing_Bronze.GetComponent<UIFilledSprite>();
		}
			// The prize targets drive the fill formulas in UpdateScore, and each must equal a
			// reachable score for its medal pass to fire.
			GoldTarget=MatchMgr.instance._challenge._PrizeTargets.Gold;
			SilverTarget=MatchMgr.instance._challenge._PrizeTargets.Silver;
			BronzeTarget=MatchMgr.instance._challenge._PrizeTargets.Bronze;
		
		Medal_Gold_Cross.transform.localScale=Vector3.zero;
	
		Medal_Silver_Cross.transform.localScale=Vector3.zero;
	
		Medal_Bronze_Cross.transform.localScale=Vector3.zero;
	
		Medal_Gold_hole.transform.localScale=Vector3.zero;
	
		Medal_Silver_hole.transform.localScale=Vector3.zero;
	
		Medal_Bronze_hole.transform.localScale=Vector3.zero;
		
		
		ErrorLable.transform.localScale=Vector3.zero;
		ProgressSlider_slider=ProgressSlider.GetComponent<UISlider>();
		TimeLable_Lable=TimeLable.GetComponent<UILabel>();
		TimeLable_Lable_Color=TimeLable.GetComponent<UIColorAnimator>();
		
		// Starting as Closed is what lets the first Show call build and play the intro.
		_state=state.Closed;
		GoalLable_Lable_Color.color=Color.clear;
		
		
		// The tab starts 35 units higher and slides down to y 0 at 3.5 seconds into the intro.
		BottemTab.transform.localPosition=Vector3.up*35+Vector3.forward*220;
		
		ErrorLable.transform.localScale=Vector3.zero;
		
		// Bar and box start narrow. The intro widens the bar to 500 and the box to 194 at 1.35
		// seconds.
		MainBarTrans.localScale=new Vector3(160,46,1);
		Box.localScale=new Vector3(120,36,1);
		TimeRingsTrans.transform.localScale=Vector3.zero;
		TimeLable.transform.localScale=Vector3.zero;
		
		Medal_Bronze.transform.localScale=Vector3.zero;
		Medal_Gold.transform.localScale=Vector3.zero;
		Medal_Silver.transform.localScale=Vector3.zero;
		flareTrans.localScale=Vector3.zero;
		LogoTrans.gameObject.GetComponent<UIColorAnimator>().color=Color.clear;
		MainBarTrans.gameObject.GetComponent<UIColorAnimator>().color=Color.clear;
		Box.gameObject.GetComponent<UIColorAnimator>().color=Color.clear;
		GlowSprite.color=Color.black;

		// SlowUpdate starts its own next run, so this single call keeps it going for the life of
		// the component.
		StartCoroutine(SlowUpdate());

	}
		
	/// <summary>
	/// Rebuilds both timelines from scratch. The old intro is killed first, so repeated Show calls
	/// do not stack tweens on the same targets. Times are offsets from the sequence start: base
	/// 0.5, fade-ins at 0.73 to 0.76, widening at 1.35, rings and label at 1.5, medals at 1.7, 1.9
	/// and 2.1, bottom tab at 3.5.
	/// </summary>
	void Start2 () {
		if(sequence!=null){sequence.Kill();}
		
		sequence = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms().AutoKill(false));
		float star=0.5f;
		sequence.Insert(star,Holoville.HOTween.HOTween.To(this,.01f,new Holoville.HOTween.TweenParms().Prop("tempEnd",1)
		.Ease(Holoville.HOTween.EaseType.EaseInOutExpo)
		.OnStart(updateInfo)
		.OnRewinded(setClosed)		
		));

		
		sequence.Insert(star+0.75f,Holoville.HOTween.HOTween.To(transform,.85f,new Holoville.HOTween.TweenParms().Prop("localPosition",new Vector3(0,-20,0))
		.Ease(Holoville.HOTween.EaseType.EaseInOutExpo)		
		));
		
		sequence.Insert(star+0.015f,Holoville.HOTween.HOTween.To(streaksTrans,.5f,new Holoville.HOTween.TweenParms().Prop("localPosition",new Vector3(-1500,6,0))
		.Ease(Holoville.HOTween.EaseType.Linear)		
		));
		
		
		sequence.Insert(star+0.23f,Holoville.HOTween.HOTween.To(LogoTrans.gameObject.GetComponent<UIColorAnimator>(),.2f,new Holoville.HOTween.TweenParms().Prop("color",Color.white)
		.Ease(Holoville.HOTween.EaseType.Linear)		
		));
		
		sequence.Insert(star+0.23f,Holoville.HOTween.HOTween.To(MainBarTrans.gameObject.GetComponent<UIColorAnimator>(),.2f,new Holoville.HOTween.TweenParms().Prop("color",Color.white)
		.Ease(Holoville.HOTween.EaseType.Linear)		
		));
		
		sequence.Insert(star+0.23f,Holoville.HOTween.HOTween.To(Box.gameObject.GetComponent<UIColorAnimator>(),.2f,new Holoville.HOTween.TweenParms().Prop("color",Color.white)
		.Ease(Holoville.HOTween.EaseType.Linear)		
		));
		
		sequence.Insert(star+0.26f,Holoville.HOTween.HOTween.To(flare1,.2f,new Holoville.HOTween.TweenParms().Prop("color",Color.clear)
		.Ease(Holoville.HOTween.EaseType.EaseOutExpo)		
		));

		sequence.Insert(star+0.26f,Holoville.HOTween.HOTween.To(flare2,.2f,new Holoville.HOTween.TweenParms().Prop("color",Color.clear)
		.Ease(Holoville.HOTween.EaseType.EaseOutExpo)		
		));

		sequence.Insert(star+0.26f,Holoville.HOTween.HOTween.To(flareTrans,.2f,new Holoville.HOTween.TweenParms().Prop("localScale",new Vector3(3,3,1))
		.Ease(Holoville.HOTween.EaseType.EaseOutExpo)		
		));
		

		float star2 = 0.1f;
		float Seccond=0.9f;

		sequence.Insert(star+star2+0.75f,Holoville.HOTween.HOTween.To(Box.transform,.85f,new Holoville.HOTween.TweenParms().Prop("localScale",new Vector3(194,36,1))
		.Ease(Holoville.HOTween.EaseType.EaseInOutExpo)		
		));
		
		sequence.Insert(star+star2+0.75f,Holoville.HOTween.HOTween.To(MainBarTrans,.85f,new Holoville.HOTween.TweenParms().Prop("localScale",new Vector3(500,46,1))
		.Ease(Holoville.HOTween.EaseType.EaseInOutExpo)		
		));
		
		sequence.Insert(star+star2+Seccond,Holoville.HOTween.HOTween.To(LogoTrans,.85f,new Holoville.HOTween.TweenParms().Prop("localScale",Vector3.zero)
		.Ease(Holoville.HOTween.EaseType.EaseInOutExpo)		
		));
		
		sequence.Insert(star+star2+Seccond,Holoville.HOTween.HOTween.To(TimeRingsTrans.transform,.85f,new Holoville.HOTween.TweenParms().Prop("localScale",Vector3.one)
		.Ease(Holoville.HOTween.EaseType.EaseInOutExpo)		
		));

		sequence.Insert(star+star2+Seccond,Holoville.HOTween.HOTween.To(TimeLable.transform,.85f,new Holoville.HOTween.TweenParms().Prop("localScale",new Vector3(28,28,1))
		.Ease(Holoville.HOTween.EaseType.EaseInOutExpo)		
		));
		
		// At 3.6 seconds the time label fades out. When this fade completes at 4.1,
		// StartTimeUpdate shifts the label and turns on the countdown, and the tween below fades
		// it back in with the goal label.
		sequence.Insert(star+star2+3.0f,Holoville.HOTween.HOTween.To(TimeLable.GetComponent<UIColorAnimator>(),.5f,new Holoville.HOTween.TweenParms().Prop("color",Color.clear)
		.Ease(Holoville.HOTween.EaseType.Linear)		
		.OnComplete(StartTimeUpdate)
		));
		sequence.Insert(star+star2+3.5f,Holoville.HOTween.HOTween.To(TimeLable.GetComponent<UIColorAnimator>(),.5f,new Holoville.HOTween.TweenParms().Prop("color",Color.white)
		.Ease(Holoville.HOTween.EaseType.Linear)		
		));
		
		sequence.Insert(star+star2+3.5f,Holoville.HOTween.HOTween.To(GoalLable_Lable_Color,.5f,new Holoville.HOTween.TweenParms().Prop("color",Color.white)
		.Ease(Holoville.HOTween.EaseType.Linear)		
		));
		
		
		
		// Medals grow in a stagger of 0.2 seconds (bronze 1.7, silver 1.9, gold 2.1) to a resting
		// scale of 10. MedalFail returns them to that scale.
		sequence.Insert(star+star2+Seccond+.2f,Holoville.HOTween.HOTween.To(Medal_Bronze.transform,.85f,new Holoville.HOTween.TweenParms().Prop("localScale",new Vector3(10,10,1))
		.Ease(Holoville.HOTween.EaseType.EaseInOutExpo)		
		));
		
		sequence.Insert(star+star2+Seccond+.4f,Holoville.HOTween.HOTween.To(Medal_Silver.transform,.85f,new Holoville.HOTween.TweenParms().Prop("localScale",new Vector3(10,10,1))
		.Ease(Holoville.HOTween.EaseType.EaseInOutExpo)		
		));

		sequence.Insert(star+star2+Seccond+.6f,Holoville.HOTween.HOTween.To(Medal_Gold.transform,.85f,new Holoville.HOTween.TweenParms().Prop("localScale",new Vector3(10,10,1))
		.Ease(Holoville.HOTween.EaseType.EaseInOutExpo)		
		));
		
		
		
		
		sequence.Insert(star+star2+Seccond+.2f,Holoville.HOTween.HOTween.To(Medal_Bronze_hole.transform,.85f,new Holoville.HOTween.TweenParms().Prop("localScale",new Vector3(36,36,1))
		.Ease(Holoville.HOTween.EaseType.EaseInOutExpo)		
		));
		
		sequence.Insert(star+star2+Seccond+.4f,Holoville.HOTween.HOTween.To(Medal_Silver_hole.transform,.85f,new Holoville.HOTween.TweenParms().Prop("localScale",new Vector3(36,36,1))
		.Ease(Holoville.HOTween.EaseType.EaseInOutExpo)		
		));
		
		sequence.Insert(star+star2+Seccond+.6f,Holoville.HOTween.HOTween.To(Medal_Gold_hole.transform,.85f,new Holoville.HOTween.TweenParms().Prop("localScale",new Vector3(36,36,1))
		.Ease(Holoville.HOTween.EaseType.EaseInOutExpo)		
		));

		
		float star3=2.0f;
		sequence.Insert(star+star2+Seccond+star3,Holoville.HOTween.HOTween.To(BottemTab.transform,.85f,new Holoville.HOTween.TweenParms().Prop("localPosition",new Vector3(0,0,220))
		.Ease(Holoville.HOTween.EaseType.EaseInOutExpo)		
		));
		
		sequence.Insert(star+star2+Seccond+star3,Holoville.HOTween.HOTween.To(ProgressBG,.11f,new Holoville.HOTween.TweenParms().Prop("color",Color.white)
		.Ease(Holoville.HOTween.EaseType.EaseInOutExpo)		
		));
		
		sequence.Insert(star+star2+Seccond+star3,Holoville.HOTween.HOTween.To(ProgressBarBG,.11f,new Holoville.HOTween.TweenParms().Prop("color",Color.white)
		.Ease(Holoville.HOTween.EaseType.EaseInOutExpo)		
		));
		
		// Moves the panel to y 180 over 0.85 seconds. Its completion callback sets Closed, which
		// ReShow waits on.
		sequenceQuick = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms().AutoKill(false));
		sequenceQuick.Insert(0.05f,Holoville.HOTween.HOTween.To(transform,.85f,new Holoville.HOTween.TweenParms().Prop("localPosition",new Vector3(0,180,0))
		.Ease(Holoville.HOTween.EaseType.EaseInOutExpo)
		.OnComplete(setClosed)				
		));
		
		Show();
	
	}
	
	void setOpen(){
		_state=state.Open;	
	}
	
	void setClosed(){
		print ("setClosed");
		_state=state.Closed;	
	}
	
	/// <summary>
	/// Waits a fixed 0.1 seconds and then calls Show. Show only acts if the state is Closed by
	/// then.
	/// </summary>
	IEnumerator ReShowQuick(){
		yield return new WaitForSeconds(0.1f);
		Show();
	}
	
	/// <summary>
	/// Acts only from Closed. Calls in Moving or Open leave the running timeline untouched. On a
	/// quick restart the intro plays at double speed, so the 4.6-second timeline takes 2.3 seconds.
	/// </summary>
	public void Show(){
		print ("Show");
		switch(_state){
		case state.Closed:
			_state=state.Moving;
			Start2();
			if(MatchSettings.quickRestart){
			sequence.timeScale=2;
			}else{
			sequence.timeScale=1;
			}
			sequence.Play();
			break;
		}
		
		if(_state==state.Open){
			
		}else{
			
		}
	}
	
	public void Hide(){
		sequenceQuick.Play();
	}
	
	public void HideQuick(){
		sequenceQuick.Play ();
	}

	/// <summary>
	/// Polls once per frame until the slide-off's setClosed runs, so Show is guaranteed to find the
	/// Closed state.
	/// </summary>
	IEnumerator ReShow(){
		while(_state != state.Closed){
			yield return null;
		}
		
		Show ();
	}
	
	public void updateInfo(){

	}
	
	/// <summary>
	/// ShowRingError tweens GlowSprite's colour, and only its red channel reaches the light through
	/// lightBrightness2.
	/// </summary>
	void Update(){
		if(GlowSprite){
			lightBrightness2=GlowSprite.color.r;
		}
		if(_light){
			_light.intensity=lightBrightness1+lightBrightness2;
		}
	}	
	void Updat2e(){
	}
	
	/// <summary>
	/// Nudges the label to x -20 as it begins showing the countdown.
	/// </summary>
	void StartTimeUpdate(){
		TimeLable.transform.localPosition=new Vector3(-20,TimeLable.transform.localPosition.y,TimeLable.transform.localPosition.z);
		ShouldUpdateTime=true;
	}
	
	void StopTimeUpdate(){
		ShouldUpdateTime=false;
	}
	
	/// <summary>
	/// Sets the goal text, bursts particles, tweens the three ring fills and pulses the light. It
	/// then checks each medal target for an exact match.
	/// </summary>
	public void UpdateScore(int score){
		GoalLable_Lable.text=score.ToString();
		system.Play();

		// These simplify to a = (score-S)/(G-S), b = (score-B)/(S-B), c = score/B. For example,
		// with G=30, S=20, B=10 and score 15, a=-0.5, b=0.5 and c=1.5. The values are not clamped
		// here, and SlowUpdate hides any ring whose fill is 0.01 or less.
		float a=1-(GoldTarget-SilverTarget+-(score-SilverTarget))/(GoldTarget-SilverTarget);
		float b=1-(SilverTarget-BronzeTarget+-(score-BronzeTarget))/(SilverTarget-BronzeTarget);
		float c=1-((BronzeTarget-score)/(BronzeTarget));


		float time=0.4f;
		Holoville.HOTween.HOTween.To(TimeRing_Gold_sprite,time,new Holoville.HOTween.TweenParms().Prop("fillAmount",a)
		.Ease(Holoville.HOTween.EaseType.EaseInExpo)
		);
		Holoville.HOTween.HOTween.To(TimeRing_Silver_sprite,time,new Holoville.HOTween.TweenParms().Prop("fillAmount",b)
		.Ease(Holoville.HOTween.EaseType.EaseInExpo)
		);
		Holoville.HOTween.HOTween.To(TimeRing_Bronze_sprite,time,new Holoville.HOTween.TweenParms().Prop("fillAmount",c)
		.Ease(Holoville.HOTween.EaseType.EaseInExpo)
		);
		
		// Ramps the light up to 1.2 in 0.2 seconds. The second tween starts after 0.22 seconds and
		// fades it to 0 over 2.2 seconds, so the pulse lasts about 2.4 seconds.
		Holoville.HOTween.HOTween.To(this,.2f,new Holoville.HOTween.TweenParms().Prop("lightBrightness1",1.2f)
		.Ease(Holoville.HOTween.EaseType.Linear)
		);
		
		Holoville.HOTween.HOTween.To(this,2.2f,new Holoville.HOTween.TweenParms().Prop("lightBrightness1",0)
		.Ease(Holoville.HOTween.EaseType.Linear)
		.Delay(0.22f)
		);
		// Checks run gold, then silver, then bronze. If two targets were equal, the later
		// RingMedalSwap kills the earlier sequence and its sprite name wins.
		if(!GoldPass){
			// Equality is exact, so a score that jumps over a target without landing on it never
			// marks that medal as passed.
			if(score==GoldTarget){
				GoldPass=true;

				RingMedalSwap(TimeRingsMedal,"Medal_Gold");

				MedalPass(Medal_Gold,null);
			}
		}
		
		if(!SilverPass){
			if(score==SilverTarget){
				SilverPass=true;

				RingMedalSwap(TimeRingsMedal,"Medal_Silver");
				
				MedalPass(Medal_Silver,null);
			}
		}
		
		if(!BronzePass){
			if(score==BronzeTarget){
				BronzePass=true;

				RingMedalSwap(TimeRingsMedal,"Medal_Bronze");
				
				MedalPass(Medal_Bronze,null);
			}
		}
	}

	/// <summary>
	/// Each run waits 1/15 of a second, refreshes the display once, and then starts a fresh copy of
	/// itself instead of looping.
	/// </summary>
	IEnumerator SlowUpdate(){
		yield return new WaitForSeconds(1f/15);
		
		time=MatchMgr.instance.matchTime;
		matchLength=MatchMgr.instance.matchLength;
		// The slider shows elapsed time as a fraction of match length. For example, 30 of 120
		// seconds gives 0.25, and any non-positive time gives 0.
		if(time>0){
			ProgressSlider_slider.sliderValue=time/matchLength;
		}else{
			ProgressSlider_slider.sliderValue=0;
		}
		
		// The label counts down as matchLength minus time. floatToTime turns a negative remainder
		// into its fixed zero string.
		if(ShouldUpdateTime){
			TimeLable_Lable.text=floatToTime(matchLength-time);
		}
		
		// Rings with fill at or below 0.01, including the negative fills UpdateScore can produce,
		// are disabled rather than drawn.
		if(TimeRing_Gold_sprite.fillAmount>0.01f){
			TimeRing_Gold_sprite.enabled=true;
		}else{
			TimeRing_Gold_sprite.enabled=false;
		}
		
		if(TimeRing_Bronze_sprite.fillAmount>0.01f){
			TimeRing_Bronze_sprite.enabled=true;
		}else{
			TimeRing_Bronze_sprite.enabled=false;
		}
		
		if(TimeRing_Silver_sprite.fillAmount>0.01f){
			TimeRing_Silver_sprite.enabled=true;
		}else{
			TimeRing_Silver_sprite.enabled=false;
		}

		StartCoroutine(SlowUpdate());
	}
	
	/// <summary>
	/// Kills any running glow tween first, so a new call replaces the old colour target instead of
	/// fighting it. Update feeds the red channel of the result into the light.
	/// </summary>
	public void ShowRingError(float timer,Color color){
		if(RingErrorSequence!=null){RingErrorSequence.Kill();}

		RingErrorSequence = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms().AutoKill(false));
		
		RingErrorSequence.Insert(0,Holoville.HOTween.HOTween.To(GlowSprite,timer,new Holoville.HOTween.TweenParms().Prop("color",color)
		.Ease(Holoville.HOTween.EaseType.EaseOutBounce)
		));

		RingErrorSequence.Play();
	}
	
	/// <summary>
	/// At 0 seconds the error label grows, the time label turns red and the light rises to 1. At 2
	/// seconds all three reverse. The sequence length of 3.4 seconds runs in 1.7 real seconds
	/// because of the timeScale of 2.
	/// </summary>
	public void ShowError(){
		if(ErrorSequence!=null){ErrorSequence.Kill();}
		ErrorSequence = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms().AutoKill(false));
		ErrorSequence.Insert(0,Holoville.HOTween.HOTween.To(ErrorLable.transform,1.4f,new Holoville.HOTween.TweenParms().Prop("localScale",new Vector3(33,24,0))
		.Ease(Holoville.HOTween.EaseType.EaseOutExpo)
		.OnComplete(stopTableUpdater)
		.OnStart(startTableUpdater)
		));
		ErrorSequence.Insert(2,Holoville.HOTween.HOTween.To(ErrorLable.transform,1.4f,new Holoville.HOTween.TweenParms().Prop("localScale",Vector3.zero)
		.Ease(Holoville.HOTween.EaseType.EaseInExpo)		
		.OnComplete(stopTableUpdater)
		.OnStart(startTableUpdater)
		));

		ErrorSequence.Insert(0,Holoville.HOTween.HOTween.To(TimeLable_Lable_Color,1.4f,new Holoville.HOTween.TweenParms().Prop("color",Color.red)
		.Ease(Holoville.HOTween.EaseType.EaseOutExpo)
		));
		ErrorSequence.Insert(2,Holoville.HOTween.HOTween.To(TimeLable_Lable_Color,1.4f,new Holoville.HOTween.TweenParms().Prop("color",Color.white)
		.Ease(Holoville.HOTween.EaseType.EaseInExpo)
		));
		
		ErrorSequence.Insert(0,Holoville.HOTween.HOTween.To(this,1.4f,new Holoville.HOTween.TweenParms().Prop("lightBrightness1",1)
		.Ease(Holoville.HOTween.EaseType.EaseOutExpo)
		));
		ErrorSequence.Insert(2,Holoville.HOTween.HOTween.To(this,1.4f,new Holoville.HOTween.TweenParms().Prop("lightBrightness1",0)
		.Ease(Holoville.HOTween.EaseType.EaseInExpo)
		));
		
		ErrorSequence.timeScale=2;
		ErrorSequence.Play();
	}
	
	void startTableUpdater(){
	}
	
	void stopTableUpdater(){
	}
	
	public void EndEffect(){
		system.Emit(200);
	}
	
	/// <summary>
	/// Appended tweens run one after another: an elastic pop to 60x16 over 0.6 seconds, then a
	/// shrink to 15x8 over 0.2 seconds. Killing the previous sequence lets rapid hits restart the
	/// pop.
	/// </summary>
	public void WaypointHit(){
		system.Emit(200);
		if(WaypointHitSequence!=null){WaypointHitSequence.Kill();}
		WaypointHitSequence = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms().AutoKill(false));
		WaypointHitSequence.Append(Holoville.HOTween.HOTween.To(ThumbSprite.transform,.6f,new Holoville.HOTween.TweenParms().Prop("localScale",new Vector3(60,16,0))
		.Ease(Holoville.HOTween.EaseType.EaseOutElastic)
		));
		WaypointHitSequence.Append(Holoville.HOTween.HOTween.To(ThumbSprite.transform,.2f,new Holoville.HOTween.TweenParms().Prop("localScale",new Vector3(15,8,0))
		.Ease(Holoville.HOTween.EaseType.Linear)
		));
		ThumbSprite_Color.color=Color.white;
		
		WaypointHitSequence.Play();
	}
	
	public void UpdateMedals(int score){
		print ("UpdateMedals"+score);
		if(score==0){
			
		}
	}
	
	/// <summary>
	/// Shrinks the medal back to its intro resting scale of 10.
	/// </summary>
	public void MedalFail(GameObject Medal,GameObject Cross){
		Holoville.HOTween.HOTween.To(Medal.transform,0.7f,new Holoville.HOTween.TweenParms().Prop("localScale",Vector3.one*10)
		.Ease(Holoville.HOTween.EaseType.EaseInBack)
		);

	}
	
	/// <summary>
	/// Enlarges the medal to 36 with an overshoot ease.
	/// </summary>
	public void MedalPass(GameObject Medal,GameObject Cross){
		Holoville.HOTween.HOTween.To(Medal.transform,0.7f,new Holoville.HOTween.TweenParms().Prop("localScale",Vector3.one*36)
		.Ease(Holoville.HOTween.EaseType.EaseOutBack)
		);
	}

	/// <summary>
	/// Shrinks the ring medal to zero in 0.4 seconds and swaps its sprite on completion. At 0.5
	/// seconds it grows the medal to 48 while a glow expands to 600 and fades from white to black,
	/// then clears at 1.9 seconds.
	/// </summary>
	public void RingMedalSwap(GameObject Medal,string nextMedal){
		nextMedalString=nextMedal;

		if(RingMedalSequence!=null){RingMedalSequence.Kill();}
		RingMedalSequence = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms().AutoKill(false));

		// The glow is reset to zero scale and white before the sequence plays, so each swap starts
		// its burst from the same pose.
		MedalGlow.transform.localScale=Vector3.zero;
		MedalGlow_Color.color=Color.white;
		
		RingMedalSequence.Insert(0,Holoville.HOTween.HOTween.To(Medal.transform,.4f,new Holoville.HOTween.TweenParms().Prop("localScale",Vector3.zero)
			.Ease(Holoville.HOTween.EaseType.EaseInExpo)		
			.OnComplete(RingMedalSwapSprite)
		));

		RingMedalSequence.Insert(.5f,Holoville.HOTween.HOTween.To(Medal.transform,1.4f,new Holoville.HOTween.TweenParms().Prop("localScale",new Vector3(48,48,0))
		.Ease(Holoville.HOTween.EaseType.EaseOutExpo)		
		));
		RingMedalSequence.Insert(.5f,Holoville.HOTween.HOTween.To(MedalGlow.transform,1.4f,new Holoville.HOTween.TweenParms().Prop("localScale",new Vector3(600,600,1))
		.Ease(Holoville.HOTween.EaseType.EaseOutExpo)		
		));
		RingMedalSequence.Insert(.5f,Holoville.HOTween.HOTween.To(MedalGlow_Color,1.4f,new Holoville.HOTween.TweenParms().Prop("color",Color.black)
		.Ease(Holoville.HOTween.EaseType.EaseOutExpo)		
		));
		
		RingMedalSequence.Insert(1.9f,Holoville.HOTween.HOTween.To(MedalGlow_Color,0.1f,new Holoville.HOTween.TweenParms().Prop("color",Color.clear)
		.Ease(Holoville.HOTween.EaseType.EaseOutExpo)		
		));
		
		
		RingMedalSequence.Play();
	}

	void RingMedalSwapSprite(){
		TimeRingsMedal_sprite.spriteName=nextMedalString;
	}
	
	/// <summary>
	/// Returns whole minutes and seconds as m:ss. For example, 125.7 loses 60 twice, giving minutes
	/// 2 and seconds 5.7, which prints as "2:05".
	/// </summary>
	string timeToString(float time){
		string timeString=" ";
		int minutes=0;
		float seconds=0;
		// count up minnutes
		while(time>=60.0f){
			minutes++;
			time-=60.0f;
			seconds=time;
		}
		
		// if the timer is less than a minute, there are no minutes
		if(minutes==0){
			seconds=time;
		}
		
		// make sure the seconds is and int and does not have a remainder
		if((int)seconds==0)
			timeString=minutes+":0"+(int)0;
		else if((int)seconds<10){ // add a zero to the string so 9 seconds = 0:09
			timeString=minutes+":0"+(int)seconds;
		}else{
			timeString=minutes+":"+(int)seconds;
		}
		return timeString;
	}
	
	/// <summary>
	/// Formats as m:ss:mmm, using the truncated thousandths of a second. For example, 75.456 gives
	/// minutes 1, seconds 15 and 456 thousandths, which prints as "1:15:456".
	/// </summary>
	string floatToTime(float time){
		if(time<0){
			return " 0:00:000";
		}
		int minutes = Mathf.FloorToInt(time/60);
		int seconds = Mathf.FloorToInt(time-minutes*60);
		// Milliseconds are the fractional part of the seconds scaled by 1000 and floored. The
		// branches below pad them to three digits, so 7 prints as "007".
		int mili = Mathf.FloorToInt((time-minutes*60)*1000-seconds*1000);
		string m = minutes.ToString();
		string s;
		if(seconds < 10){
			s = "0"+seconds.ToString();
		}else{
			s = seconds.ToString();
		}
		
		string mm;
		if(mili < 100){
			if(mili < 10){
				mm = "00"+mili.ToString();
			}else{
				mm = "0"+mili.ToString();
			}
		}else{
			mm = mili.ToString();
		}
		
		return m+":"+s+":"+mm;
	}
}
