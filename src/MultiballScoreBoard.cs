/*
 * Drives an animated match scoreboard: on Show it builds and plays an intro tween sequence that
 * slides the board in, widens its bars and reveals three timed medal rings, a time label and one
 * tab per ball. Each frame Update reads the match clock from MatchMgr, fills the gold, silver and
 * bronze rings in turn against the challenge's prize targets, and fires one-shot red-warning and
 * medal-lost animations as each threshold passes. Start must run before Show, because it caches
 * components, resets the layout to the closed pose and creates the ball tabs that Start2 then
 * animates. Separate calls flash an error, celebrate waypoint hits and tick off saved balls.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class MultiballScoreBoard : MonoBehaviour 
{
	/// <summary>
	/// Show moves the board from Closed to Moving. Closed comes back through setClosed, when
	/// sequenceQuick completes or the intro is rewound. Open is set only by setOpen.
	/// </summary>
	public enum state {Closed, Moving, Open};
	public state _state;

	/// <summary>
	/// Static handle set in Awake and cleared in OnDestroy, so it points at the live board or is
	/// null.
	/// </summary>
	public static MultiballScoreBoard instance;
	
	//------------------------
	
	void OnDestroy()
	{
		instance = null;
	}
	
	void Awake()
	{
		instance = this;
	}						
	//============================================
	public float tempEnd = 0;
	
	/// <summary>
	/// Both sequences are built with AutoKill off so they can be replayed. Start2 rebuilds them on
	/// each Show, and sequenceQuick is null until Start2 has run once.
	/// </summary>
	Sequence sequence;
	Sequence sequenceQuick;
	public Transform MainBarTrans;
	public GameObject TimeRing_Gold;    public GameObject TimeRing_Silver;    public GameObject TimeRing_Bronze;
	public UIFilledSprite TimeRing_Gold_sprite;    public UIFilledSprite TimeRing_Silver_sprite;    public UIFilledSprite TimeRing_Bronze_sprite;
	public GameObject TimeRingsTrans;
	public GameObject TimeRingsMedal;
	public UISprite TimeRingsMedal_sprite;
	public GameObject Medal_Gold;    public GameObject Medal_Silver;    public GameObject Medal_Bronze;
	public GameObject Medal_Gold_hole;    public GameObject Medal_Silver_hole;    public GameObject Medal_Bronze_hole;
	public GameObject Medal_Gold_Cross;    public GameObject Medal_Silver_Cross;    public GameObject Medal_Bronze_Cross;
	/// <summary>
	/// One-shot latches so each medal's fail animation and ring fade fire only on the first frame
	/// its ring fills.
	/// </summary>
	private bool GoldFail;	private bool SilverFail;	private bool BronzeFail;
	public GameObject TimeLable;
	public UILabel TimeLable_Lable;
	public UIColorAnimator TimeLable_Lable_Color;
	public GameObject BottemTab;
	public GameObject ProgressSlider;
	public UISlider ProgressSlider_slider;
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
	//time rings-----------------------------------
	public BallTab[] balls;
	/// <summary>
	/// When MatchType is 5 or 6, Start replaces the balls array with tabs built from this prefab.
	/// If the prefab is missing, the array keeps its length but its slots stay empty.
	/// </summary>
	public GameObject BallTabPrefab;
	public Transform tabsHook;
	//values	
	public float time;
	/// <summary>
	/// Seconds of match time for each medal. Start overwrites them from the current challenge, and
	/// the ring formulas in Update expect Gold &lt; Silver &lt; Bronze.
	/// </summary>
	public float GoldTarget;	public float SilverTarget;	public float BronzeTarget;
	public bool ShouldUpdateTime = false;
	/// <summary>
	/// One-shot latches for the red warning tint that each ring gets once it passes three quarters
	/// full.
	/// </summary>
	private bool GoldRed = false;	private bool SilverRed = false;	private bool BronzeRed = false;
	public UIColorAnimator GlowSprite;
	//Waypoints------------------------------------
	public ParticleSystem system;
	public GameObject ThumbSprite;
	public UIColorAnimator ThumbSprite_Color;
	//Error----------------------------------------
	Sequence RingErrorSequence;
	public GameObject ErrorLable;	
	Sequence ErrorSequence;
	public UpdateTable _UpdateTable;	
	public UITable table;
	Sequence WaypointHitSequence;
	public GameObject MedalGlow;
	public UIColorAnimator MedalGlow_Color;
	Sequence RingMedalSequence;
	string nextMedalString;
	/// <summary>
	/// Next slot used by the parameterless ballSaved. It only ever grows.
	/// </summary>
	int ballCount=0;
	int blueCount=0;
	int redCount=0;
	
	// Use this for initialization
	void Start () 
	{
		// Start resets everything to the closed pose Start2 animates from: components cached,
		// targets read, crosses, holes, medals, rings and the error label scaled to zero, and
		// logo, bar and box made transparent.
		if(table)
			table.repositionNow = true;
		//------------------------------------------
		TimeRingsMedal_sprite = TimeRingsMedal.GetComponent<UISprite>();
		//------------------------------------------
		TimeRing_Gold_sprite = TimeRing_Gold.GetComponent<UIFilledSprite>();
		TimeRing_Silver_sprite = TimeRing_Silver.GetComponent<UIFilledSprite>();
		TimeRing_Bronze_sprite = TimeRing_Bronze.GetComponent<UIFilledSprite>();
		//------------------------------------------
		GoldTarget = MatchMgr.instance._challenge._PrizeTargets.Gold;
		SilverTarget = MatchMgr.instance._challenge._PrizeTargets.Silver;
		BronzeTarget = MatchMgr.instance._challenge._PrizeTargets.Bronze;
		//------------------------------------------
		Medal_Gold_Cross.transform.localScale = Vector3.zero;
		Medal_Silver_Cross.transform.localScale = Vector3.zero;
		Medal_Bronze_Cross.transform.localScale = Vector3.zero;
		Medal_Gold_hole.transform.localScale = Vector3.zero;
		Medal_Silver_hole.transform.localScale = Vector3.zero;
		Medal_Bronze_hole.transform.localScale = Vector3.zero;
		ErrorLable.transform.localScale = Vector3.zero;
		//------------------------------------------
		ProgressSlider_slider = ProgressSlider.GetComponent<UISlider>();
		//------------------------------------------
		TimeLable_Lable = TimeLable.GetComponent<UILabel>();
		TimeLable_Lable_Color = TimeLable.GetComponent<UIColorAnimator>();
		//------------------------------------------
		_state = state.Closed;
		//------------------------------------------
		BottemTab.transform.localPosition = new Vector3(0,35,220);
		MainBarTrans.localScale = new Vector3(160,46,1);
		Box.localScale = new Vector3(120,36,1);
		TimeRingsTrans.transform.localScale = Vector3.zero;
		TimeLable.transform.localScale = Vector3.zero;
		Medal_Bronze.transform.localScale = Vector3.zero;
		Medal_Gold.transform.localScale = Vector3.zero;
		Medal_Silver.transform.localScale = Vector3.zero;
		flareTrans.localScale = Vector3.zero;
		LogoTrans.gameObject.GetComponent<UIColorAnimator>().color = Color.clear;
		MainBarTrans.gameObject.GetComponent<UIColorAnimator>().color = Color.clear;
		Box.gameObject.GetComponent<UIColorAnimator>().color = Color.clear;
		
		//Corrisponding balls
		if(MatchSettings.MatchType==5){
			// Goal-scorer matches get one tab per GoalScorerNode found in the scene. Each ball
			// icon is activated but scaled to zero until the intro pops it in.
			GoalScorerNode[] blocks = FindObjectsOfType(typeof(GoalScorerNode)) as GoalScorerNode[];
			balls = new BallTab[blocks.Length];
			for(int i=0; i < blocks.Length; i++ ){
				if(BallTabPrefab){
					GameObject g = Instantiate(BallTabPrefab) as GameObject;				
					g.transform.parent = tabsHook;					
					g.transform.localPosition = Vector3.zero;					
					g.transform.localScale = Vector3.one;					
					balls[i] = g.GetComponent<BallTab>();					
					balls[i].ball.gameObject.SetActive(true);					
					balls[i].ball.transform.localScale = Vector3.zero;
				}
			}
		}
		if(MatchSettings.MatchType==6){
			// Ball-sorter matches get one tab per spawner, tinted by the spawner's colour.
			BallSorterBallSpawn[] blocks = FindObjectsOfType(typeof(BallSorterBallSpawn)) as BallSorterBallSpawn[];
			balls = new BallTab[blocks.Length];
			for(int i=0; i < blocks.Length; i++ ){
				if(BallTabPrefab){
					GameObject g = Instantiate(BallTabPrefab) as GameObject;				
					g.transform.parent = tabsHook;
					g.transform.localPosition = Vector3.zero;
					g.transform.localScale = Vector3.one;
					balls[i] = g.GetComponent<BallTab>();
					balls[i].ball.gameObject.SetActive(true);
					balls[i].ball.transform.localScale = Vector3.zero;
					BallTab tab = g.GetComponent<BallTab>();
					// Colour code 0 means red and 1 means blue. ballSaved(int) matches against
					// these codes.
					if(blocks[i]._color==BallSorterBallSpawn.ballColor.RED){
						tab.ball.color = Color.red;
						tab.color = 0;
					}
					else{
						tab.ball.color = Color.blue;
						tab.color = 1;
					}
				}
			}
		}
		// Asks the table to lay out the new tabs, since they were all placed at the hook's origin.
		tabsHook.GetComponent<UITable>().repositionNow = true;		
	}

	/// <summary>
	/// Builds the intro (sequence) and the exit (sequenceQuick), killing any earlier intro first.
	/// Times are absolute offsets inside the sequence: with time1 = 0.5 the board slides in at 1.25
	/// s, the bars widen at 1.35 s, the rings and label appear at 1.5 s, and the medals follow at
	/// 1.7, 1.9 and 2.1 s.
	/// </summary>
	void Start2()
	{
		if(sequence!=null)
			sequence.Kill();
		sequence = new Sequence(new SequenceParms().AutoKill( false ) );
		//transistion
		float time1 = 0.5f;
		// A near-instant tween of tempEnd exists only to carry callbacks: updateInfo when the
		// intro starts, and setClosed if the sequence is rewound back past it.
		sequence.Insert(time1, HOTween.To( this, 0.01f,
			new TweenParms().Prop( "tempEnd", 1).Ease(EaseType.EaseInOutExpo)
			.OnStart(updateInfo)
			.OnRewinded(setClosed)
			) );
		sequence.Insert(time1+0.750f, HOTween.To( this.transform, 0.85f, 
			new TweenParms().Prop( "localPosition", new Vector3(0,-20,0) )
			.Ease(EaseType.EaseInOutExpo)) );
		sequence.Insert(time1+0.015f, HOTween.To( streaksTrans, 0.5f, 
			new TweenParms().Prop( "localPosition", new Vector3(-1500,6,0) )
			.Ease(EaseType.Linear)) );
		//flare stuff
		sequence.Insert(time1+0.23f, HOTween.To( LogoTrans.gameObject.GetComponent<UIColorAnimator>(), 0.2f, 
			new TweenParms().Prop( "color", Color.white )
			.Ease(EaseType.Linear)) );
		sequence.Insert(time1+0.23f, HOTween.To( MainBarTrans.gameObject.GetComponent<UIColorAnimator>(), 0.2f,
			new TweenParms().Prop( "color", Color.white )
			.Ease(EaseType.Linear)) );
		sequence.Insert(time1+0.23f, HOTween.To( Box.gameObject.GetComponent<UIColorAnimator>(), 0.2f,
			new TweenParms().Prop( "color", Color.white )
			.Ease(EaseType.Linear)) );

		sequence.Insert(time1+0.26f, HOTween.To( flare1, 0.2f, 
			new TweenParms().Prop( "color", Color.clear)
			.Ease(EaseType.EaseOutExpo)) );
		sequence.Insert(time1+0.26f, HOTween.To( flare2, 0.2f, 
			new TweenParms().Prop( "color", Color.clear)
			.Ease(EaseType.EaseOutExpo)) );
		sequence.Insert(time1+0.26f, HOTween.To( flareTrans, 0.2f, 
			new TweenParms().Prop( "localScale", new Vector3(3,3,1) )
			.Ease(EaseType.EaseOutExpo)) );
		//wierd thing
		float time2 = 0.1f;
		float time3 = 0.9f;
		// Both offsets come to 0.5 + 0.1 + 0.75 = 1.35 s, so the bars stretch just after the board
		// starts moving at 1.25 s.
		sequence.Insert( time1+time2+0.750f, HOTween.To( Box.transform, 0.85f, 
			new TweenParms().Prop("localScale", new Vector3(194,36,1)).Ease(EaseType.EaseInOutExpo) ) );
		sequence.Insert( time1+time2+0.750f, HOTween.To( MainBarTrans, 0.85f,
			new TweenParms().Prop("localScale", new Vector3(500,46,1)).Ease(EaseType.EaseInOutExpo)));
		//----------------------------------------------
		sequence.Insert( time1+time2+time3, HOTween.To( LogoTrans, 0.85f,
			new TweenParms().Prop("localScale", Vector3.zero).Ease(EaseType.EaseInOutExpo)) );
		sequence.Insert(time1+time2+time3, HOTween.To( TimeRingsTrans.transform, 0.85f, 
			new TweenParms().Prop("localScale", Vector3.one ).Ease(EaseType.EaseInOutExpo)) );
		sequence.Insert( time1+time2+time3, HOTween.To( TimeLable.transform, 0.85f, 
			new TweenParms().Prop("localScale", new Vector3(28,28,1) )
			.Ease(EaseType.EaseInOutExpo)) );
		// The label fades out at 3.6 s and, once that fade ends at 4.1 s, StartTimeUpdate lets
		// Update write the clock. The next tween fades it back in from 4.1 s, so the text switches
		// while the label is invisible.
		sequence.Insert(time1+time2+3, HOTween.To( TimeLable.GetComponent<UIColorAnimator>(), 0.5f,
				new TweenParms().Prop("color",Color.clear).Ease(EaseType.Linear)
				.OnComplete(StartTimeUpdate) ));		
		sequence.Insert(time1+time2+3.5f, HOTween.To( TimeLable.GetComponent<UIColorAnimator>(), 0.5f,
				new TweenParms().Prop("color",Color.white).Ease(EaseType.Linear) ));		
		//----------------------------------------------
		sequence.Insert( time1+time2+time3+0.2f, HOTween.To( Medal_Bronze.transform, 0.85f, 
			new TweenParms().Prop("localScale", new Vector3(36,36,1) ).Ease(EaseType.EaseInOutExpo)) );
		// The medals pop in 0.2 s apart, bronze first, and each hole scales in alongside its
		// medal.
		sequence.Insert( time1+time2+time3+0.4f, HOTween.To( Medal_Silver.transform, 0.85f, 
			new TweenParms().Prop("localScale", new Vector3(36,36,1) ).Ease(EaseType.EaseInOutExpo)) );
		sequence.Insert( time1+time2+time3+0.6f, HOTween.To( Medal_Gold.transform, 0.85f, 
			new TweenParms().Prop("localScale", new Vector3(36,36,1) ).Ease(EaseType.EaseInOutExpo)) );
		//----------------------------------------------
		sequence.Insert( time1+time2+time3+0.2f, HOTween.To( Medal_Bronze_hole.transform, 0.85f, 
			new TweenParms().Prop("localScale", new Vector3(36,36,1) ).Ease(EaseType.EaseInOutExpo)) );
		sequence.Insert( time1+time2+time3+0.4f, HOTween.To( Medal_Silver_hole.transform, 0.85f, 
			new TweenParms().Prop("localScale", new Vector3(36,36,1) ).Ease(EaseType.EaseInOutExpo)) );
		sequence.Insert( time1+time2+time3+0.6f, HOTween.To( Medal_Gold_hole.transform, 0.85f, 
			new TweenParms().Prop("localScale", new Vector3(36,36,1) ).Ease(EaseType.EaseInOutExpo)) );
		//----------------------------------------------
		float time = time2+time3+2;
		// This local time (0.1 + 0.9 + 2 = 3.0) hides the field of the same name, so the bottom
		// tab and progress bars start at 3.5 s.
		sequence.Insert( time1+time, HOTween.To( BottemTab.transform, 0.85f,
			new TweenParms().Prop("localPosition", new Vector3(0,0,220) ).Ease(EaseType.EaseInOutExpo))
			);
		//-----------------------------------------------
		sequence.Insert( time1+time, HOTween.To(ProgressBG, 0.11f,
			new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo) ));		
		sequence.Insert( time1+time, HOTween.To(ProgressBarBG, 0.11f,
			new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo) ));		
		int i=0;
		foreach(BallTab t in balls){ 
			// Ball icons pop in one after another, 0.1 s apart from 3.91 s. With three balls they
			// start at 3.91, 4.01 and 4.11 s.
			sequence.Insert(time1+time+0.41f+i*0.1f, HOTween.To(t.ball.transform, 0.11f,
				new TweenParms().Prop("localScale", new Vector3(16,16,1)).Ease(EaseType.EaseInOutExpo) ));
			i++;
		}
		//----------------------
		sequenceQuick = new Sequence(new SequenceParms().AutoKill( false ) );
		// The exit slides the board up to y = 180 and only then marks it Closed, so ReShow waits
		// for the slide to finish.
		sequenceQuick.Insert(0.05f,  HOTween.To( this.transform, 0.85f, 
			new TweenParms().Prop( "localPosition", new Vector3(0,180,0) )
			.Ease(EaseType.EaseInOutExpo)
			.OnComplete(setClosed)) );
		// When reached from Show, the state is already Moving, so this nested Show does nothing
		// and the caller plays the sequence.
		Show();
	}

	void setOpen()
	{
		_state = state.Open;
	}
	
	void setClosed()
	{
		print("setClosed");
		_state = state.Closed;
	}
		
	/// <summary>
	/// Shows again after 0.1 s. Show acts only if the board is Closed by then.
	/// </summary>
	IEnumerator ReShowQuick()
	{
		yield return new WaitForSeconds(0.1f);		
		Show();
	}
	
	/// <summary>
	/// Acts only from Closed, and each call rebuilds the sequences through Start2. Calls made while
	/// Moving or Open are ignored.
	/// </summary>
	public void Show()
	{
		print("Show");
		if(_state == state.Closed)
		{
			_state = state.Moving;
			Start2();
			// A quick restart plays the whole intro at double speed, so the 4.1 s clock start
			// happens at 2.05 s real time.
			if(MatchSettings.quickRestart)
				sequence.timeScale =2;
			else
				sequence.timeScale =1;
			sequence.Play();	
		}
		if(_state == state.Open)
		{
		}
	}
	
	/// <summary>
	/// Hide and HideQuick both play the same exit. Show must have run first, because sequenceQuick
	/// is created in Start2.
	/// </summary>
	public void Hide()
	{		
		sequenceQuick.Play();
	}

	public void HideQuick()
	{
		sequenceQuick.Play();
	}
	
	/// <summary>
	/// Polls every frame until the exit has set Closed, then shows the board again.
	/// </summary>
	IEnumerator ReShow()
	{
		while(_state != state.Closed)
			yield return null;
		Show();
	}
	
	public void updateInfo()
	{
		
	}

	void Updat2e()
	{
	}

	/// <summary>
	/// Called from the intro's label-fade tween, so the time label shows nothing live until the
	/// intro reaches that point.
	/// </summary>
	void StartTimeUpdate()
	{
		ShouldUpdateTime = true;
	}

	void StopTimeUpdate()
	{
		ShouldUpdateTime = false;
	}
	
	// Update is called once per frame
	void Update()
	{
		// The clock is read before the null check, so time tracks the match even before Start has
		// cached the ring sprites.
		time = MatchMgr.instance.matchTime;
		if(!TimeRing_Gold_sprite)
			return;
		//----------------------------------------------
		TimeRing_Gold_sprite.fillAmount = 1-(GoldTarget-time)/GoldTarget;
		float fadeTime = 0.4f;
		// A fill just under 1 counts as reaching the target. On that frame the gold medal blows
		// up, the ring medal swaps to silver and the gold ring fades out.
		if(!GoldFail && TimeRing_Gold_sprite.fillAmount > 0.9999f)
		{
			GoldFail=true;
			MedalFail(Medal_Gold, Medal_Gold_Cross);
			RingMedalSwap(TimeRingsMedal,"Medal_Silver");
			HOTween.To(TimeRing_Gold_sprite.GetComponent<UIColorAnimator>(), fadeTime, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseInExpo) );
			ShowRingError(fadeTime,Color.clear);
		}
		//----------------------------------------------
		TimeRing_Silver_sprite.fillAmount = 1-(SilverTarget-GoldTarget+(-(time-GoldTarget)))/(SilverTarget-GoldTarget);
		if(!SilverFail && TimeRing_Silver_sprite.fillAmount > 0.9999f)
		{
			SilverFail=true;
			MedalFail(Medal_Silver, Medal_Silver_Cross);
			RingMedalSwap(TimeRingsMedal,"Medal_Bronze");
			HOTween.To(TimeRing_Silver_sprite.GetComponent<UIColorAnimator>(), fadeTime, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseInExpo) );
			ShowRingError(fadeTime,Color.clear);
		}
		//----------------------------------------------
		TimeRing_Bronze_sprite.fillAmount = 1-(BronzeTarget-SilverTarget+(-(time-SilverTarget)))/(BronzeTarget-SilverTarget);
		if(!BronzeFail && TimeRing_Bronze_sprite.fillAmount > 0.9999f)
		{
			BronzeFail=true;
			MedalFail(Medal_Bronze, Medal_Bronze_Cross);
			RingMedalSwap(TimeRingsMedal,"Medal_None");
			HOTween.To(TimeRing_Bronze_sprite.GetComponent<UIColorAnimator>(), fadeTime, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseInExpo) );
			ShowRingError(fadeTime,Color.clear);
		}
		//----------------------------------------------
		//----------------------------------------------
		fadeTime = 1.4f;
		// The red warning tint and a white glow fire once per ring at three quarters full, for
		// example at 22.5 s for a 30 s gold target.
		if(!GoldRed && TimeRing_Gold_sprite.fillAmount > 0.75f)
		{
			GoldRed=true;
			HOTween.To(TimeRing_Gold_sprite.GetComponent<UIColorAnimator>(), fadeTime, new TweenParms().Prop("color", Color.red).Ease(EaseType.EaseOutBounce) );
			ShowRingError(fadeTime,Color.white);
		}
		//----------------------------------------------
		if(!SilverRed && TimeRing_Silver_sprite.fillAmount > 0.75f)
		{
			SilverRed=true;
			HOTween.To(TimeRing_Silver_sprite.GetComponent<UIColorAnimator>(), fadeTime, new TweenParms().Prop("color", Color.red).Ease(EaseType.EaseOutBounce) );
			ShowRingError(fadeTime,Color.white);
		}
		//----------------------------------------------
		if(!BronzeRed && TimeRing_Bronze_sprite.fillAmount > 0.75f)
		{
			BronzeRed=true;
			HOTween.To(TimeRing_Bronze_sprite.GetComponent<UIColorAnimator>(), fadeTime, new TweenParms().Prop("color", Color.red).Ease(EaseType.EaseOutBounce) );
			ShowRingError(fadeTime,Color.white);
		}
		// Set only by StartTimeUpdate, which the intro calls, so the label keeps its placeholder
		// text until then.
		if(ShouldUpdateTime){
			TimeLable_Lable.text = floatToTime(time);
		}
		
	}
	
	/// <summary>
	/// Only one glow tween runs at a time, since each call kills the previous one. Medal failures
	/// fade the glow to clear over 0.4 s, and red warnings bounce it to white over 1.4 s.
	/// </summary>
	public void ShowRingError(float timer, Color color)
	{
		if(RingErrorSequence!=null)
			RingErrorSequence.Kill();
		RingErrorSequence = new Sequence(new SequenceParms().AutoKill( false ) );
		
		RingErrorSequence.Insert(0,  HOTween.To( GlowSprite, timer, 
				new TweenParms().Prop( "color", color).Ease(EaseType.EaseOutBounce)) ); 
		RingErrorSequence.Play();
	}
	
	/// <summary>
	/// Pops the error label up and shrinks it away again while tinting the time label red and then
	/// back to white. Each call restarts the whole effect.
	/// </summary>
	public void ShowError()
	{
		if(ErrorSequence!=null)
			ErrorSequence.Kill();
		ErrorSequence = new Sequence(new SequenceParms().AutoKill( false ) );		
		ErrorSequence.Insert(0.0f,  HOTween.To( ErrorLable.transform, 1.4f, 
			new TweenParms().Prop( "localScale", new Vector3(33,24,0) ).Ease(EaseType.EaseOutExpo)
			.OnComplete(stopTableUpdater)
			.OnStart(startTableUpdater) )); 
		ErrorSequence.Insert(2.0f,  HOTween.To( ErrorLable.transform, 1.4f, 
			new TweenParms().Prop( "localScale", Vector3.zero).Ease(EaseType.EaseInExpo)			
			.OnComplete(stopTableUpdater)
			.OnStart(startTableUpdater) ));
		
		ErrorSequence.Insert(0.0f,  HOTween.To( TimeLable_Lable_Color, 1.4f, 
			new TweenParms().Prop( "color", Color.red).Ease(EaseType.EaseOutExpo) )); 
		ErrorSequence.Insert(2.0f,  HOTween.To( TimeLable_Lable_Color, 1.4f, 
			new TweenParms().Prop( "color", Color.white).Ease(EaseType.EaseInExpo) ));	
		
		// Double speed halves every timing: the label grows for 0.7 s, and its shrink starts at
		// 1.0 s and ends at 1.7 s real time.
		ErrorSequence.timeScale = 2f; 
		ErrorSequence.Play();
	}
		
	/// <summary>
	/// _UpdateTable is switched on only while an error-label tween runs, since each tween turns it
	/// on at start and off at completion.
	/// </summary>
	void startTableUpdater()
	{
		_UpdateTable.enabled = true;
	}
	
	void stopTableUpdater()
	{
		_UpdateTable.enabled = false;
	}
	//============================================
	public void EndEffect()
	{
		system.Emit(200);
	}
	
	/// <summary>
	/// Bursts 200 particles, stretches the thumb sprite with an elastic ease, then shrinks it.
	/// Append runs the two tweens one after the other, 0.8 s in total.
	/// </summary>
	public void WaypointHit()
	{
		system.Emit(200);
		if(WaypointHitSequence!=null)
			WaypointHitSequence.Kill();
		WaypointHitSequence = new Sequence(new SequenceParms().AutoKill( false ) );		
		WaypointHitSequence.Append(HOTween.To( ThumbSprite.transform, 0.6f, 
			new TweenParms().Prop( "localScale", new Vector3(60,16,0) ).Ease(EaseType.EaseOutElastic)));
		WaypointHitSequence.Append(HOTween.To( ThumbSprite.transform, 0.2f, 
			new TweenParms().Prop( "localScale", new Vector3(15,8,0) ).Ease(EaseType.Linear)));
		ThumbSprite_Color.color = Color.white;
		WaypointHitSequence.Play();
	}
	//============================================
	
	public void UpdateMedals(int score)
	{
		print("UpdateMedals"+score);
		if(score==0){
		}
	}
	
	/// <summary>
	/// Scales the medal to 10 on each axis with a back-ease over 0.7 s.
	/// </summary>
	public void MedalFail(GameObject Medal, GameObject Cross)
	{
		HOTween.To( Medal.transform, 0.7f, 
				new TweenParms().Prop( "localScale", Vector3.one *10).Ease(EaseType.EaseInBack) );
	}
	//---------------------------------------------------------
	public void RingMedalSwap(GameObject Medal, string nextMedal)
	{
		// The next sprite name is kept in a field because the swap happens in a callback. If a
		// second failure arrives before that callback, the kill below discards the first sequence
		// and the later name wins.
		nextMedalString = nextMedal;
		if(RingMedalSequence!=null)
			RingMedalSequence.Kill();
		RingMedalSequence = new Sequence(new SequenceParms().AutoKill( false ) );	
		MedalGlow.transform.localScale = Vector3.zero;
		MedalGlow_Color.color = Color.white;
		// The sprite name changes only after the medal has shrunk to zero, so the swap is never
		// seen. The medal then regrows to 48 from 0.5 s.
		RingMedalSequence.Insert(0,  HOTween.To( Medal.transform, 0.4f, 
			new TweenParms().Prop( "localScale", Vector3.zero).Ease(EaseType.EaseInExpo)
			.OnComplete(RingMedalSwapSprite) ));
		RingMedalSequence.Insert(0.5f,  HOTween.To( Medal.transform, 1.4f, 
			new TweenParms().Prop( "localScale", new Vector3(48,48,0) ).Ease(EaseType.EaseOutExpo) ));
		RingMedalSequence.Insert(0.5f,  HOTween.To( MedalGlow.transform, 1.4f, 
			new TweenParms().Prop( "localScale", new Vector3(600,600,1) ).Ease(EaseType.EaseOutExpo) ));
		// The glow expands to 600 while fading from white to black, then clears at 1.9 s, right
		// after the medal finishes regrowing.
		RingMedalSequence.Insert(0.5f,  HOTween.To( MedalGlow_Color, 1.4f, 
			new TweenParms().Prop( "color", Color.black ).Ease(EaseType.EaseOutExpo) ));
		RingMedalSequence.Insert(1.9f,  HOTween.To( MedalGlow_Color, 0.1f, 
			new TweenParms().Prop( "color", Color.clear).Ease(EaseType.EaseOutExpo) ));
		
		RingMedalSequence.Play();
	}
	/// <summary>
	/// Runs from the shrink tween's OnComplete and always edits TimeRingsMedal_sprite, whichever
	/// medal object was tweened.
	/// </summary>
	void RingMedalSwapSprite()
	{
		TimeRingsMedal_sprite.spriteName = nextMedalString;
	}
	
	/// <summary>
	/// Formats whole minutes and seconds as m:ss and drops the fraction. For example, 125.7 gives
	/// "2:05" and 60 gives "1:00".
	/// </summary>
	private string timeToString(float time)
	{
		string MinuteSecondsMili = " ";
		int minutes = 0;
		float seconds = 0;
		// Strips whole minutes by repeated subtraction, and seconds keeps the remainder. Under 60
		// s the loop never runs and the branch below copies time instead.
		while(time>=60)
		{
			minutes++;
			time-=60;
			seconds = time;
		}
		if(minutes==0)
		{
			seconds = time;
		}
		if((int)seconds==0)
		{
			MinuteSecondsMili = minutes+":00";
		} 
		else if((int)seconds < 10)
		{
			MinuteSecondsMili = minutes+":0"+(int)(seconds);
		}
		else
			MinuteSecondsMili = minutes+":"+(int)(seconds);
		
		return MinuteSecondsMili;
	}
	
	/// <summary>
	/// Formats the clock as m:ss:mmm. Negative times show the fixed zero string with its leading
	/// space.
	/// </summary>
	private string floatToTime(float time)
	{
		if(time<0)
		return " 0:00:000";
		// Multiplying by 0.0166667 approximates dividing by 60. For 83.456 it gives 1.39, so min
		// is 1.
		int min = Mathf.FloorToInt(time*0.0166667f);
		int sec = Mathf.FloorToInt(time-(min*60));
		// For 83.456: sec is 23 and mili is floor(23456 - 23000) = 456, so the result is
		// "1:23:456". Float rounding can lower the last digit.
		int mili = Mathf.FloorToInt((time-(min*60))*1000 - (sec*1000));
		string t1 = min.ToString();
		string t2 = "";
		if(sec<10)t2 = "0"+sec.ToString();  else t2 = sec.ToString();
		string t3 = "";
		// Pads milliseconds to three digits, for example 7 becomes "007" and 45 becomes "045".
		if(mili<100){
			if(mili<10)t3 = "00"+mili.ToString();	else t3 = "0"+mili.ToString();
		}else t3 = mili.ToString();
		
		return t1+":"+t2+":"+t3;
	}
	
	//==============================================================
	public void ballSaved()
	{
		// Ticks tabs strictly in order, one per call, so it must not be called more than
		// balls.Length times. It does not set activated, so it is tracked apart from the colour
		// overload.
		balls[ballCount].tick.gameObject.SetActive(true);
		balls[ballCount].tick.transform.localScale = Vector3.zero;
		HOTween.To( balls[ballCount].tick.transform, 1.4f, 
			new TweenParms().Prop( "localScale", new Vector3(18,18,1) ).Ease(EaseType.EaseOutBack) );
		ballCount++;
	}
	/// <summary>
	/// Ticks the first unticked tab whose colour code matches (0 red, 1 blue, as set in Start) and
	/// marks it activated. If no tab matches, nothing happens.
	/// </summary>
	public void ballSaved(int redBlue)
	{
		for(int i=0; i<balls.Length ; i++)
		{
			// The break ensures one save ticks exactly one tab, even when several tabs share the
			// colour.
			if(redBlue==balls[i].color && balls[i].activated==false)
			{
				balls[i].tick.gameObject.SetActive(true);
				balls[i].tick.transform.localScale = Vector3.zero;
				HOTween.To( balls[i].tick.transform, 1.4f, 
					new TweenParms().Prop( "localScale", new Vector3(18,18,1)).Ease(EaseType.EaseOutBack) );
				balls[i].activated=true;
				break;
			}
		}
	}
}
