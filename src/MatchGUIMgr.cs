/*
 * Builds and drives the in-match HUD. Start instantiates prefabs under the anchor transforms
 * according to MatchSettings.MatchType, and the other public methods show, hide, tween or replace
 * those pieces as the match goes on. Each spawned piece is parented to an anchor, usually with
 * unit scale and zero position, and cached in a field; most Create methods return early when their
 * field is already set, which lets Start run again during a fast retry without duplicating the
 * guarded pieces. MatchMgr.instance is looked up by tag in Start and then used for scores, cash
 * and pause state, while HOTween sequences handle the fades, slide-ins and pulses.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

public class MatchGUIMgr : MonoBehaviour
{
	/// <summary>
	/// Set in Start rather than Awake and cleared in OnDestroy, so it is null before this object's
	/// first Start and after it is destroyed.
	/// </summary>
	public static MatchGUIMgr instance;
	
	/// <summary>
	/// Handed to UIAnchor and UIStretch components by ConvertBar and to the cash message follower
	/// in Start.
	/// </summary>
	public Camera GUICamera;
	public Transform Anchor_Bottem;
	public Transform Anchor_BottemLeft;
	public Transform Anchor_BottemRight;
	public Transform Anchor_Center;
	public Transform Anchor_Left;
	public Transform Anchor_Right;
	public Transform Anchor_Top;
	public Transform Anchor_TopLeft;
	public Transform Anchor_TopRight;
	
	public CaptureScreen _CaptureScreen;
	
	/// <summary>
	/// Full-screen sprite whose color the fade methods tween between Color.clear and Color.black.
	/// </summary>
	public UISprite ScreenCover;
	
	/// <summary>
	/// Filled lazily by CreateContinueButton; ShowContinue checks it before tweening.
	/// </summary>
	public Transform continueButtonTrans;
	
	/// <summary>
	/// Filled lazily by CreateRetryButton; both ShowRetry overloads check it before tweening.
	/// </summary>
	public Transform retryButtonTrans;
	public UILabel retryButtonLabel;
	
	public GameObject		BottemBannerPrefab;
	public BottemBanner 	_BottemBanner;
	
	public GameObject		GoalTextPrefab;
	public GoalText			_GoalText;
	
	public GameObject		GoldTextPrefab;
	public GoldText			_GoldText;
	
	public GameObject		SilverTextPrefab;
	public SilverText		_SilverText;
	public GameObject		BronzeTextPrefab;
	public BronzeText		_BronzeText;
	
	public GameObject		GoTextPrefab;
	public GOText			_GOText;
	
	public GameObject		FullTimePrefab;
	public FullTimeText		_FullTimeText;	
	
	public GameObject		BallTimerPrefab;
	
	public GameObject		MessageBoxPrefab;
	public MessageBox		_MessageBox;

	public GameObject		StartLightsPrefab;
	public StartLights		_StartLights;

	public GameObject		MatchWinScreenPrefab;
	public MatchWinScreen	_WinScreen;
	
	public GameObject		_MatchEndMedal;



	
	//H2H Screens
	public GameObject		H2HMatchWinScreenPrefab;
	public H2HMatchWinScreen	_H2HMatchWinScreen;
	
	public GameObject		H2HScoreBoardPrefab;
	public H2HScoreBoard	_H2HScoreBoard;
	
	public Transform 		ChallengeTime;
	
	//Challenge Screens
	public GameObject		ChallengeScoreBoardPrefab;
	public ChallengeScoreBoard	_ChallengeScoreBoard;

	/// <summary>
	/// Nothing in this class instantiates it, yet waitAndShowChallengeMatchScreen calls Show on it
	/// directly.
	/// </summary>
	public ChallengeScoreBoard _ChallengeScoreMatchBoard;

	public GameObject		ChallengeTopBarPrefab;
	public ChallengeTopBar 	_ChallengeTopBar;
	
	public GameObject		BoostGaugePrefab;
	public BoostGauge		_BoostGauge;

	/// <summary>
	/// Holds the last value passed to the int overload of updateChallengeScore.
	/// </summary>
	public int ChallengeScore;

	public GameObject TimeAttackScoreBoardPrefab;
	public TimeAttackScoreBoard _TimeAttackScoreBoard;

	public GameObject GoalAttackScoreBoardPrefab;
	public GoalAttackScoreBoard _GoalAttackScoreBoard;
		
	public GameObject CanonScoreBoardPrefab;
	public CanonScoreBoard _CanonScoreBoard;

	public GameObject MultiballScoreBoardPrefab;
	public MultiballScoreBoard _MultiballScoreBoard;



	public GameObject		ScoreBoardTextPrefab;
	public ScoreBoardText	_ScoreBoardText;
	public GameObject		ScoreBoardTextGO;
	/// <summary>
	/// Toggled by ShowScoreText2 and HideScoreText2; this class never instantiates it.
	/// </summary>
	public GameObject		ScoreBoardTextGO2;
	
	public GameObject		MatchResultsCardPrefab;
	public GameObject		MatchResultsCardGO;
	/// <summary>
	/// Cached by ShowMatchResultsCardGO and tweened by ShowMatchResultsCardNow and CancelRematch,
	/// so it stays null until the card has been created.
	/// </summary>
	private Transform MatchResultsCardGOTran;
	public MatchResultsCard _MatchResultsCard;
	
	public GameObject		TopBarPrefab;
	public GameObject 		TopBarGO;
	public GameObject 		TopBar2GO;
	
	/// <summary>
	/// Taken from the TopBar built in CreateTopBarCash.
	/// </summary>
	public CashButton cashButton;
	
	public GameObject		TutorialDisplayPrefab;
	public GameObject		TutorialDisplayGO;
	public TutorialDisplay	_TutorialDisplay;
	public GameObject MultiMessagePrefab;
	
	public GameObject			ControlOptionsIOSPrefab;
	public GameObject			ControlOptionsIOSGO;
	public ControlOptionsIOS	_ControlOptionsIOS;
	public ControlOptionsIOS	_ControlOptionsIOSP1;
	public ControlOptionsIOS	_ControlOptionsIOSP2;
	/// <summary>
	/// Drops the static reference so that instance does not reach a destroyed manager.
	/// </summary>
	private void OnDestroy()
	{
		instance = null;
	}
	/// <summary>
	/// Only one gauge is ever created. Repeated calls, including those from a second Start during a
	/// fast retry, keep the existing one.
	/// </summary>
	public void CreateBoostGauge()
	{
		if(_BoostGauge)
			return;
		
		GameObject G = (GameObject)Instantiate(BoostGaugePrefab);
		G.transform.parent = Anchor_Bottem; G.transform.localScale = Vector3.one; G.transform.localPosition = Vector3.zero;
		_BoostGauge = G.GetComponent<BoostGauge>();	
	}
	/// <summary>
	/// Neither guarded nor cached, so each call adds another timer under the top-left anchor, and a
	/// rerun of Start adds one more.
	/// </summary>
	public void CreateBallTimer()
	{
		GameObject G = (GameObject)Instantiate(BallTimerPrefab);
		G.transform.parent = Anchor_TopLeft; G.transform.localScale = Vector3.one; G.transform.localPosition = Vector3.zero;
	}
	#region ControlOptionsIOS
	/// <summary>
	/// Builds the single-player panel, centred at full scale, and allows only one.
	/// </summary>
	public void CreateControlOptionsIOS()
	{
		if(_ControlOptionsIOS)
			return;
		
		ControlOptionsIOSGO = (GameObject)Instantiate(ControlOptionsIOSPrefab);
		ControlOptionsIOSGO.transform.parent = Anchor_Center; ControlOptionsIOSGO.transform.localScale = Vector3.one; ControlOptionsIOSGO.transform.localPosition = Vector3.zero;
		_ControlOptionsIOS = ControlOptionsIOSGO.GetComponent<ControlOptionsIOS>();	
	}
	/// <summary>
	/// Builds two panels, each at 0.75 scale, placed 220 units either side of centre and turned by
	/// plus or minus 90 degrees about z. The right-hand panel is flagged player2 and labelled for
	/// player 2, and the left-hand one is labelled for player 1. Both are shown at once. The guard
	/// tests _ControlOptionsIOS, which this method does not set; ShowControlOptionsIOS tests
	/// _ControlOptionsIOSP2 before calling here.
	/// </summary>
	public void CreateControlOptionsIOSH2H()
	{
		if(_ControlOptionsIOS)
			return;
		
		ControlOptionsIOSGO = (GameObject)Instantiate(ControlOptionsIOSPrefab);
		ControlOptionsIOSGO.transform.parent = Anchor_Center; 
		ControlOptionsIOSGO.transform.localScale = Vector3.one * .75f; 
		ControlOptionsIOSGO.transform.localPosition = Vector3.right * 220; 
		ControlOptionsIOSGO.transform.localRotation = Quaternion.Euler(0,0,90);
		_ControlOptionsIOSP1 = ControlOptionsIOSGO.GetComponent<ControlOptionsIOS>();
		_ControlOptionsIOSP1.H2HMode = true;
		_ControlOptionsIOSP1.player2 = true;
		_ControlOptionsIOSP1.label.text = "PLAYER 2 CONTROLS";
		_ControlOptionsIOSP1.Show();
		
		GameObject G = (GameObject)Instantiate(ControlOptionsIOSPrefab);
		G.transform.parent = Anchor_Center; 
		G.transform.localScale = Vector3.one * .75f; 
		G.transform.localPosition = Vector3.left * 220; 
		G.transform.localRotation = Quaternion.Euler(0,0,-90);
		_ControlOptionsIOSP2 = G.GetComponent<ControlOptionsIOS>();
		_ControlOptionsIOSP2.H2HMode = true;
		_ControlOptionsIOSP2.label.text = "PLAYER 1 CONTROLS";
		_ControlOptionsIOSP2.Show();
	}
	/// <summary>
	/// The layout depends on the stored "H2HMode" value. Zero shows the single panel, creating it
	/// if needed, and any other value shows both split panels. Creating the split panels already
	/// shows them, so only the branch where they already exist calls Show.
	/// </summary>
	public void ShowControlOptionsIOS()
	{
		if(DData.GetInt("H2HMode") == 0)
		{
			if(_ControlOptionsIOS)
			{
				_ControlOptionsIOS.Show();			
			}else
			{
				CreateControlOptionsIOS();	
				_ControlOptionsIOS.Show();			
			}
		}else{
			if(_ControlOptionsIOSP2)
			{
				_ControlOptionsIOSP1.Show();			
				_ControlOptionsIOSP2.Show();			
			}else{
				CreateControlOptionsIOSH2H();
			}
		}
	}
	#endregion
	
	#region CollegeRules
	
	public GameObject		extraTimePrefab;
	public ExtraTimeText	_ExtraTimeText;
	public GameObject		goldenGoalPrefab;
	public GoldenGoalText	_GoldenGoalText;
	public GameObject		TwoXGoalPrefab;
	public TwoxGoalText	_TwoxGoalText;
	
	/// <summary>
	/// Created once and never replayed; later calls return at once while the text object exists.
	/// </summary>
	public void ShowExtraTime()
	{
		if(_ExtraTimeText)
			return;
		
		GameObject G = (GameObject)Instantiate(extraTimePrefab);
		Transform T = G.transform; 
		T.parent = Anchor_Center; 
		T.localScale = Vector3.one; 
		T.localPosition = Vector3.zero;
		_ExtraTimeText = G.GetComponent<ExtraTimeText>();	
	}
	/// <summary>
	/// Later calls replay the existing banner instead of instantiating another.
	/// </summary>
	public void ShowGoldenGoal()
	{
		if(_GoldenGoalText)
		{
			_GoldenGoalText.Play();
		}else
		{
			Debug.LogError("GOLD GOAL");
			GameObject G = (GameObject)Instantiate(goldenGoalPrefab);
			Transform T = G.transform; 
			T.parent = Anchor_Center; 
			T.localScale = Vector3.one; 
			T.localPosition = Vector3.zero;
			_GoldenGoalText = G.GetComponent<GoldenGoalText>();	
		}
	}
	/// <summary>
	/// Same pattern as ShowGoldenGoal, except that the first call also plays the banner it has just
	/// created.
	/// </summary>
	public void ShowTwoXGoal()
	{	
		if(_TwoxGoalText)
		{
			_TwoxGoalText.Play();
		}else
		{
			Debug.LogError("2X GOAL");
			GameObject G = (GameObject)Instantiate(TwoXGoalPrefab);
			Transform T = G.transform; 
			T.parent = Anchor_Center; 
			T.localScale = Vector3.one; 
			T.localPosition = Vector3.zero;
			_TwoxGoalText = G.GetComponent<TwoxGoalText>();	
			_TwoxGoalText.Play();
		}
	}
	#endregion
	/// <summary>
	/// Order matters here. The top bar is built before the MatchMgr lookup, so it exists even when
	/// the manager disables itself. The method then builds the GO text, the pause button and the
	/// mode-specific pieces. challengeRetryFastWait runs it again; on that rerun the guarded Create
	/// methods keep their existing pieces, while the unguarded instantiations add new copies.
	/// </summary>
	void Start()
	{
		instance = this;
		
		print("Match Gui Start");
		
		CreateTopBarCash();
		
		// Finding the tagged object sets MatchMgr.instance here, before the rest of Start and the
		// later methods read it.
		GameObject Match = GameObject.FindGameObjectWithTag("MatchMgr");
		if(Match)
		{
			MatchMgr.instance = Match.GetComponent<MatchMgr>();
		}else
		{
			// Disabling the component stops Update, and the early return means no mode-specific UI
			// is built in a scene without a MatchMgr.
			enabled = false;
			return;
		}
		
		CashMessageFollow.mUICamera = GUICamera;
		// The label starts invisible; ShowCashMessage fades it in for each pickup.
		cashMessageLabel.color = Color.clear;
		
		
		GameObject hold = (GameObject)Instantiate(GoTextPrefab);
		hold.transform.parent = Anchor_Center; 
		hold.transform.localScale = Vector3.one; 
		hold.transform.localPosition = Vector3.up * 180;
		Debug.LogError("GO");
		// On a repeated Start the first GO text is kept, and the newly instantiated copy is left
		// without a reference from this class.
		if(_GOText == null)
			_GOText = hold.GetComponent<GOText>();
		
		CreatePauseButton();

		print("MatchSettings.MatchType");

		// Type 0 gets the two-team scoreboard with the long team names, the goal and full-time
		// banners, a boost gauge and a ball timer. Every other type gets the gold, silver and
		// bronze banners instead.
		if(MatchSettings.MatchType==0){
			GameObject go1 = (GameObject)Instantiate(H2HScoreBoardPrefab);
			go1.transform.parent = Anchor_Top; go1.transform.localScale = Vector3.one; go1.transform.localPosition = Vector3.zero;
			_H2HScoreBoard = go1.GetComponent<H2HScoreBoard>();
			_H2HScoreBoard.Team1Label.text = MatchSettings.team1NameLong;
			_H2HScoreBoard.Team2Label.text = MatchSettings.team2NameLong;

			GameObject go2 = (GameObject)Instantiate(GoalTextPrefab);
			go2.transform.parent = Anchor_Center; go2.transform.localScale = Vector3.one; go2.transform.localPosition = Vector3.zero;
			_GoalText = go2.GetComponent<GoalText>();

			GameObject go4 = (GameObject)Instantiate(GoldTextPrefab);
			go4.transform.parent = Anchor_Center; go4.transform.localScale = Vector3.one; go4.transform.localPosition = Vector3.zero;
			_GoldText = go4.GetComponent<GoldText>();

			GameObject go5 = (GameObject)Instantiate(FullTimePrefab);
			go5.transform.parent = Anchor_Center; go5.transform.localScale = Vector3.one; go5.transform.localPosition = Vector3.zero;
			_FullTimeText = go5.GetComponent<FullTimeText>();
			
			CreateBoostGauge();
			CreateBallTimer();

		}else
		{
			GameObject go4 = (GameObject)Instantiate(GoldTextPrefab);
			go4.transform.parent = Anchor_Center; go4.transform.localScale = Vector3.one; go4.transform.localPosition = Vector3.zero;
			_GoldText = go4.GetComponent<GoldText>();
			
			GameObject go6 = (GameObject)Instantiate(SilverTextPrefab);
			go6.transform.parent = Anchor_Center; go6.transform.localScale = Vector3.one; go6.transform.localPosition = Vector3.zero;
			_SilverText = go6.GetComponent<SilverText>();
			
			GameObject go10 = (GameObject)Instantiate(BronzeTextPrefab);
			go10.transform.parent = Anchor_Center; go10.transform.localScale = Vector3.one; go10.transform.localPosition = Vector3.zero;
			_BronzeText = go10.GetComponent<BronzeText>();
		}

		// Types 1, 2 and 3 each add the quick retry button and their own score bar under the top
		// anchor.
		if(MatchSettings.MatchType==1){
			CreateQuickRetry();

			CreateTimeAttackBar();
		}

		if(MatchSettings.MatchType==2){
			CreateQuickRetry();
			
			CreateGoalAttackBar();
		}

		if(MatchSettings.MatchType==3){
			CreateQuickRetry();
			
			CreateCanonBar();
		}
		

//==========================================MULTIBALL
		if(MatchSettings.MatchType==4){
			// Type 4 also falls into the else branch above, so it gets medal banners as well as
			// the H2H board, goal text, boost gauge and ball timer that its goals reach.
			GameObject go1 = (GameObject)Instantiate(H2HScoreBoardPrefab);
			go1.transform.parent = Anchor_Top; go1.transform.localScale = Vector3.one; go1.transform.localPosition = Vector3.zero;
			_H2HScoreBoard = go1.GetComponent<H2HScoreBoard>();
			_H2HScoreBoard.Team1Label.text = MatchSettings.team1NameLong;
			_H2HScoreBoard.Team2Label.text = MatchSettings.team2NameLong;

			GameObject go2 = (GameObject)Instantiate(GoalTextPrefab);
			go2.transform.parent = Anchor_Center; go2.transform.localScale = Vector3.one; go2.transform.localPosition = Vector3.zero;
			_GoalText = go2.GetComponent<GoalText>();

			CreateBoostGauge();
			CreateBallTimer();
		}


		// Types 5 and 6 build the same UI.
		if(MatchSettings.MatchType==5)
		{
			CreateQuickRetry();
			CreateMultiballBar();
		}
		if(MatchSettings.MatchType==6)
		{
			CreateQuickRetry();
			CreateMultiballBar();
		}
//==========================================

		
		if(MatchSettings.MatchType==99)
		{
			// For type 99, player one's boost count is set to 3 on every Start, including a
			// fast-retry rerun, and then the gauge and the multi message are created.
			MatchSettings.player1BoostCount = 3;
			CreateBoostGauge();
			CreateMultiMessage();
		}
			
		print("Match GUI Start END");
	}
	void Update()
	{
		
	}
	private void HideScores()
	{
		
	}
	/// <summary>
	/// Instantiates a fresh score text on each call and passes it both match scores from MatchMgr;
	/// this method does not remove earlier instances.
	/// </summary>
	public void ShowScoreText()
	{
		print("ShowScoreText");
		GameObject go0 = (GameObject)Instantiate(ScoreBoardTextPrefab);
		go0.transform.parent = Anchor_Center; go0.transform.localScale = Vector3.one; go0.transform.localPosition = Vector3.zero;	
		_ScoreBoardText = go0.GetComponent<ScoreBoardText>();
		
		if(_ScoreBoardText)
		{
			_ScoreBoardText.Show(MatchMgr.instance.matchScoreTeam1, MatchMgr.instance.matchScoreTeam2);
		}
	}
	public void HideScoreText()
	{
		print("ShowScoreText");
	}
	public void ShowScoreText2()
	{
		print("ShowScoreText2");
		ScoreBoardTextGO2.SetActive(true);
	}
	public void HideScoreText2()
	{
		print("ShowScoreText2");
		ScoreBoardTextGO2.SetActive(false);
	}
	/// <summary>
	/// Puts the results card 450 units right of the right anchor and its title 220 units left of
	/// centre, and leaves ShowMatchResultsCardNow to slide both in. It must run before
	/// ShowMatchResultsCardNow and the non-challenge path of ShowTopBarCash, since both use the
	/// card.
	/// </summary>
	public void ShowMatchResultsCardGO()
	{
		print("MatchResultsCardGO");
		GameObject go1 = (GameObject)Instantiate(MatchResultsCardPrefab);
		MatchResultsCardGOTran = go1.transform;
		MatchResultsCardGOTran.parent = Anchor_Right; MatchResultsCardGOTran.localScale = Vector3.one; MatchResultsCardGOTran.localPosition = Vector3.zero;
		_MatchResultsCard = go1.GetComponent<MatchResultsCard>();
		go1.SetActive(true);
		MatchResultsCardGOTran.localPosition = Vector3.right * 450;
		
		_MatchResultsCard.titleTrans.localPosition = new Vector3(-220,210,-120);
	}
	/// <summary>
	/// Both tweens wait 0.8 s and then ease over 0.95 s, so the card settles about 1.75 s after the
	/// call. Show is called at once.
	/// </summary>
	public void ShowMatchResultsCardNow()
	{
		HOTween.To(_MatchResultsCard.titleTrans, .95f, new TweenParms().Prop("localPosition", new Vector3(0,210,-120)).Ease(EaseType.EaseOutExpo).Delay(.8f));
		HOTween.To(MatchResultsCardGOTran, .95f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutExpo).Delay(.8f));
		_MatchResultsCard.Show();
	}

	#region TopBarCash
	/// <summary>
	/// TopBar component of the cash bar built in CreateTopBarCash; ShowTopBarCash tweens its parts.
	/// </summary>
	private TopBar bar;
	
	/// <summary>
	/// Places the bar under the centre anchor at z 140 with a z scale of 0.07. ConvertBar then
	/// activates the whole hierarchy and ties its anchors to GUICamera. The bar and cash parts both
	/// start 90 units up and stay there until ShowTopBarCash tweens them to zero.
	/// </summary>
	public void CreateTopBarCash()
	{
		GameObject TOPBARGO = (GameObject)Instantiate(TopBarPrefab);
		TOPBARGO.transform.parent = Anchor_Center; 
		TOPBARGO.transform.localScale = new Vector3(1,1,.07f); 
		TOPBARGO.transform.localPosition = new Vector3(0,0,140);
		
		ConvertBar(TOPBARGO, true);
		
		
		bar = TOPBARGO.GetComponent<TopBar>();
		
		bar.barTrans.localPosition = Vector3.up * 90;
		bar.cashTrans.localPosition = Vector3.up * 90;
		
		cashButton = bar._CashButton;
	}
	
	/// <summary>
	/// Neither guarded nor cached, so each call adds another instance.
	/// </summary>
	public void CreateMultiMessage()
	{
		GameObject hold = (GameObject)Instantiate(MultiMessagePrefab);
		hold.transform.parent = Anchor_Center; 
		hold.transform.localScale = new Vector3(1,1,1);
	}
	
	/// <summary>
	/// In a challenge, the three medal cash messages are pointed at the bar's cash target.
	/// Otherwise the results card's cash and ball messages get their targets and amounts, where the
	/// ball amount is goldenBallTotal plus totalBalls (2 and 5 give 7). CreateChallengeEnd or
	/// ShowMatchResultsCardGO must therefore have run first. Both bar parts slide in after 0.75 s
	/// over 0.95 s.
	/// </summary>
	public void ShowTopBarCash()
	{	
		if(MatchMgr.instance._challenge)
		{
			_ChallengeScoreBoard.GoldCashMessage.targetHook = bar.CashMessageTarget;
			_ChallengeScoreBoard.SilverCashMessage.targetHook = bar.CashMessageTarget;
			_ChallengeScoreBoard.BronzeCashMessage.targetHook = bar.CashMessageTarget;
		}else
		{
			_MatchResultsCard.totalCashMessage.targetHook = bar.CashMessageTarget;
			_MatchResultsCard.totalCashMessage.amount = MatchMgr.instance.totalCash;
			_MatchResultsCard.totalBallMessage.targetHook = bar.ballMessageTarget;
			_MatchResultsCard.totalBallMessage.amount = MatchMgr.instance.goldenBallTotal + MatchMgr.instance.totalBalls;
		}

		

		HOTween.To(bar.barTrans, .95f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInOutExpo).Delay(.75f));
		HOTween.To(bar.cashTrans, .95f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInOutExpo).Delay(.75f));
	}
	#endregion
	
	/// <summary>
	/// Works depth first, so each child is converted before its own layer and camera references are
	/// set. The root object is only activated; its layer and components are left as they are, and
	/// every descendant gets layer 8.
	/// </summary>
	private void ConvertBar(GameObject obj, bool active)
	{
		obj.SetActive(active);
		foreach(Transform child in obj.transform)
		{
			ConvertBar(child.gameObject, active);
				
			child.gameObject.layer = 8;
				
			UIAnchor anchor = child.GetComponent<UIAnchor>();
				
			if(anchor)
			{
				anchor.uiCamera = GUICamera;
			}
				
			UIStretch stretch = child.GetComponent<UIStretch>();
				
			if(stretch)
			{
				stretch.uiCamera = GUICamera;
			}
		}
	}
	#region Rematch
	public GameObject RematchMessageBoxPrefab;
	
	/// <summary>
	/// Works in two passes. If no RematchMessageBox exists, one is instantiated 2000 units above
	/// the top anchor and Rematch runs again at the end of the frame; if instance is still null
	/// then, another box is created and the cycle repeats. The second pass hides the results card
	/// and shows a one-option box whose yes and no both route to CancelRematch.
	/// </summary>
	private void Rematch()
	{
		Debug.LogError("Rematch");
		
		Debug.LogError("Rematch2");
		if(RematchMessageBox.instance == null)
		{
			GameObject hold = (GameObject)Instantiate(RematchMessageBoxPrefab);
			Transform holdTrans = hold.transform;
			holdTrans.parent = Anchor_Top; holdTrans.localScale = Vector3.one; holdTrans.localPosition = Vector3.up * 2000;
			StartCoroutine(RematchAfter());
			return;
		}else
		{
			_MatchResultsCard.Hide();
			
			RematchMessageBox.instance.YesButtonText = Language.Get("CANCEL", "CAREER_TEXT");
			
			// The string names the private CancelRematch method below, so the two must be kept in
			// step on any rename.
			RematchMessageBox.instance.YesFunction = "CancelRematch";
			RematchMessageBox.instance.NoFunction = "CancelRematch";
			
			RematchMessageBox.instance.Message = Language.Get("REMATCH", "CAREER_TEXT");
			RematchMessageBox.instance.ShowOneOption(gameObject, gameObject);
		}
		
		
	}
	/// <summary>
	/// Puts off the second Rematch pass until the end of the current frame instead of running it
	/// straight after Instantiate.
	/// </summary>
	IEnumerator RematchAfter()
	{
		yield return new WaitForEndOfFrame();
		Rematch();
	}
	/// <summary>
	/// Slides the results card back to its rest position with the same 0.8 s delay and 0.95 s ease
	/// as ShowMatchResultsCardNow.
	/// </summary>
	private void CancelRematch()
	{
		Debug.LogError("Rematch");
		
		HOTween.To(MatchResultsCardGOTran, .95f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutExpo).Delay(.8f));
		return;
	}
	#endregion
	/// <summary>
	/// hidePauseButton needs _PauseButton, which Start creates unless it disabled itself early.
	/// </summary>
	public void ShowResults()
	{
		HideScores();
		
		hidePauseButton();
	}
	
	/// <summary>
	/// Also needs _H2HMatchWinScreen, which CreateH2HEnd sets.
	/// </summary>
	public void H2HShowResults()
	{
		HideScores();
		
		hidePauseButton();
		
		_H2HMatchWinScreen.Show();
	}
	
	/// <summary>
	/// The button starts 200 units right of the right anchor, and ShowContinue slides it to zero.
	/// </summary>
	public void CreateContinueButton()
	{
		GameObject contin = (GameObject)Instantiate(ContinuePrefab);
		contin.transform.parent = Anchor_Right; contin.transform.localScale = Vector3.one; contin.transform.localPosition = Vector3.right * 200;
		continueButtonTrans = contin.transform;
	}
	/// <summary>
	/// Creates the button if needed, then eases it in over 0.95 s after a 0.1 s delay.
	/// </summary>
	public void ShowContinue()
	{
		if(!continueButtonTrans) CreateContinueButton();

		HOTween.To(continueButtonTrans, .95f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInOutExpo).Delay(.1f));
	}

	/// <summary>
	/// Same as ShowContinue but for the retry button on the left, with no delay.
	/// </summary>
	public void ShowRetry()
	{
		if(!retryButtonTrans) CreateRetryButton();

		HOTween.To(retryButtonTrans, .95f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInOutExpo).Delay(0f));
	}
	
	/// <summary>
	/// The button starts 200 units left of the left anchor.
	/// </summary>
	public void CreateRetryButton()
	{
		GameObject contin = (GameObject)Instantiate(RetryPrefab);
		contin.transform.parent = Anchor_Left; contin.transform.localScale = Vector3.one; contin.transform.localPosition = Vector3.left * 200;
		retryButtonTrans = contin.transform;
	}
	
	public void ShowRetry(string text)
	{
		if(!retryButtonTrans) CreateRetryButton();

		HOTween.To(retryButtonTrans, .95f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInOutExpo).Delay(0f));
	}
	/// <summary>
	/// Chains three steps. The scale tweens to a uniform 28 over delay seconds, which is only a
	/// hold if it is already 28. It then springs to (32,34,1) in 1 s and settles to (28,28,1) in
	/// 1.2 s. With a delay of 0.5, the pulse ends 2.7 s after the call.
	/// </summary>
	private void AnimAmount(UILabel lable, float delay)
	{
		Transform hold = lable.gameObject.transform;
		
		Sequence grow = new Sequence(new SequenceParms());
		grow.Append(HOTween.To(hold, delay, new TweenParms().Prop("localScale", new Vector3(28,28,28))));
		grow.Append(HOTween.To(hold, 1f, new TweenParms().Prop("localScale", new Vector3(32,34,1)).Ease(EaseType.EaseOutElastic)));
		grow.Append(HOTween.To(hold, 1.2f, new TweenParms().Prop("localScale", new Vector3(28,28,1)).Ease(EaseType.EaseInOutQuad)));
		grow.Play();
	}
	/// <summary>
	/// Quits through MatchMgr directly, without the paused check that QUIT applies.
	/// </summary>
	private void SelectButtonCallBack()
	{
		Debug.LogError("SelectButtonCallBack");
		MatchMgr.instance.QUIT();
	}
	#region SCREEN_FADE
	/// <summary>
	/// CoverScreen and UncoverScreen set this when they start, and their completion callbacks set
	/// it again, so callers can poll _ScreenFadeState to learn when the cover is fully black or
	/// fully clear.
	/// </summary>
	public enum ScreenFadeState
	{
		FadingOn,
		ScreenCovered,
		FadingOff,
		FadingDone
	}
	/// <summary>
	/// Chains four tweens: hold clear for delay, fade to black over inTime, hold black for 0.1 s,
	/// then fade to clear over outTime. With (0.5, 1, 1) the screen is black at 1.5 s and clear
	/// again at 2.6 s. This method does not change _ScreenFadeState.
	/// </summary>
	public void ScreenFade(float delay, float inTime, float outTime)
	{
		print("ScreenFade");
		Sequence fade = new Sequence(new SequenceParms());
		fade.Append(HOTween.To(ScreenCover, delay, new TweenParms().Prop("color", Color.clear)));
		fade.Append(HOTween.To(ScreenCover, inTime, new TweenParms().Prop("color", Color.black)));
		fade.Append(HOTween.To(ScreenCover, 0.1f, new TweenParms().Prop("color", Color.black)));
		fade.Append(HOTween.To(ScreenCover, outTime, new TweenParms().Prop("color", Color.clear)));
		fade.Play();
	}
	
	private Sequence fadeSequence;
	
	public ScreenFadeState _ScreenFadeState;
	
	/// <summary>
	/// The tween is inserted at delay in an otherwise empty sequence, so the fade to black starts
	/// after delay seconds. The state stays FadingOn until SetScreenCovered runs on completion.
	/// </summary>
	public void CoverScreen(float delay, float time)
	{
		_ScreenFadeState = ScreenFadeState.FadingOn;
		Sequence fade = new Sequence(new SequenceParms());
		fade.Insert(delay, HOTween.To(ScreenCover, time, new TweenParms().Prop("color", Color.black).OnComplete(SetScreenCovered)));
		fade.Play();
	}
	/// <summary>
	/// Mirror of CoverScreen: the state stays FadingOff until the fade to clear completes and
	/// SetFadingDone runs.
	/// </summary>
	public void UncoverScreen(float delay, float time)
	{
		_ScreenFadeState = ScreenFadeState.FadingOff;
		Sequence fade = new Sequence(new SequenceParms());
		fade.Insert(delay, HOTween.To(ScreenCover, time, new TweenParms().Prop("color", Color.clear).OnComplete(SetFadingDone)));
		fade.Play();
	}
	
	private void SetScreenCovered()
	{
		_ScreenFadeState = ScreenFadeState.ScreenCovered;
	}
	private void SetFadingDone()
	{
		_ScreenFadeState = ScreenFadeState.FadingDone;
	}
	
	#endregion
	
	public void showScoreBoard(float delay)
	{
		
		StartCoroutine(waitAndShowScoreBoard(delay));
	}
	
	IEnumerator waitAndShowScoreBoard(float delay)
	{
		yield return new WaitForSeconds(delay);
	}
	
	public void CreateAiMatchEnd()
	{
		
	}
	
	private bool Challenges;
	
	/// <summary>
	/// Must run before ShowTopBarCash or showChallengeScreen in a challenge, since both use
	/// _ChallengeScoreBoard.
	/// </summary>
	public void CreateChallengeEnd()
	{
		GameObject go1 = (GameObject)Instantiate(ChallengeScoreBoardPrefab);
		go1.transform.parent = Anchor_Center; go1.transform.localScale = Vector3.one; go1.transform.localPosition = Vector3.zero;
		_ChallengeScoreBoard = go1.GetComponent<ChallengeScoreBoard>();
	}
	/// <summary>
	/// Gives the screen a reference back to this manager and shows it at once.
	/// </summary>
	public void CreateH2HEnd()
	{
		GameObject go1 = (GameObject)Instantiate(H2HMatchWinScreenPrefab);
		go1.transform.parent = Anchor_Center; go1.transform.localScale = Vector3.one; go1.transform.localPosition = Vector3.zero;
		_H2HMatchWinScreen = go1.GetComponent<H2HMatchWinScreen>();
		_H2HMatchWinScreen._MatchGUIMgr = this;
		_H2HMatchWinScreen.Show();
	}

	#region Message_Board
	public GameObject			_ObjectiveBoardPrefab;
	public ObjectiveBoard		_ObjectiveBoard;

	public void ShowMessageBoard(float delay, string inString)
	{
	}


	IEnumerator waitAndShowMessageBoard(float delay, string inString)
	{
		yield return new WaitForSeconds(delay);

	}

	public void ShowMessageBoard(float delay, string inString, float scaleOverride)
	{
	}
	
	IEnumerator waitAndShowMessageBoardWithScale(float delay, string inString, float scaleOverride)
	{
		yield return new WaitForSeconds(delay);

	}
	
	public void HideMessageBoard(float delay)
	{
	}
	
	IEnumerator waitAndHideMessageBoard(float delay)
	{
		yield return new WaitForSeconds(delay);
	}
	#endregion

	#region challenge
	/// <summary>
	/// Both calls need the top bar, which only CreateOldScoreBar creates here.
	/// </summary>
	public void showChallengeTopBar( bool startFullMedals)
	{
		if(_ChallengeTopBar)
			_ChallengeTopBar.Show();
		if(_ChallengeTopBar)
			_ChallengeTopBar.ShowMedals(startFullMedals);
	}

	/// <summary>
	/// The string overload only forwards to the top bar; the int overload also records
	/// ChallengeScore and updates the goal attack board.
	/// </summary>
	public void updateChallengeScore(string score)
	{
		if(_ChallengeTopBar)
			_ChallengeTopBar.UpdateScore(score);
	}

	public void updateChallengeScore(int score)
	{
		ChallengeScore = score;
		if(_ChallengeTopBar)
			_ChallengeTopBar.UpdateScore(score);
		
		if(_GoalAttackScoreBoard)
			_GoalAttackScoreBoard.UpdateScore(score);
	}

	
	public void showChallengeScreen(float delay)
	{
		print("showChallengeScreen");
		
		StartCoroutine(waitAndShowChallengeScreen(delay));
	}
	/// <summary>
	/// Waits delay seconds, then slides in the cash bar and shows the challenge board.
	/// </summary>
	IEnumerator waitAndShowChallengeScreen(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		print("waitAndShowChallengeScreen");
		
		ShowTopBarCash();
		_ChallengeScoreBoard.Show();
		
	}
	
	public void showChallengeMatchScreen(float delay)
	{
		print("showChallengeMatchScreen");
		StartCoroutine(waitAndShowChallengeMatchScreen(delay));
	}
	IEnumerator waitAndShowChallengeMatchScreen(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		print("waitAndShowChallengeMatchScreen");
		
		_ChallengeScoreMatchBoard.Show();
		
	}
	
	private void challengeNext()
	{
		MatchMgr.instance.challengeNext();
	}

	/// <summary>
	/// Allows one display only, and copies the current challenge reference from MatchMgr.
	/// </summary>
	public void CreateTutorialDisplay()
	{
		if(_TutorialDisplay)
			return;
		
		GameObject hold = (GameObject)Instantiate(TutorialDisplayPrefab);
		hold.transform.parent = Anchor_Center; hold.transform.localScale = Vector3.one; hold.transform.localPosition = Vector3.zero;	
		_TutorialDisplay = hold.GetComponent<TutorialDisplay>();
		_TutorialDisplay._Challenge = MatchMgr.instance._challenge;
	}
	/// <summary>
	/// Shares its guard with CreateTutorialDisplay, so whichever runs first creates the only
	/// display; this path does not set _Challenge.
	/// </summary>
	public void TutorialGoldenBall()
	{
		if(_TutorialDisplay)
			return;
		
		GameObject hold = (GameObject)Instantiate(TutorialDisplayPrefab);
		hold.transform.parent = Anchor_Center; hold.transform.localScale = Vector3.one; hold.transform.localPosition = Vector3.zero;	
		_TutorialDisplay = hold.GetComponent<TutorialDisplay>();
	}
	
	#endregion
	
	#region scoreBoard
	/// <summary>
	/// Placed 20 units below the top anchor, like the other score bars.
	/// </summary>
	public void CreateOldScoreBar()
	{
		if(_ChallengeTopBar)
			return;
		
		GameObject go1 = (GameObject)Instantiate(ChallengeTopBarPrefab);
		go1.transform.parent = Anchor_Top; go1.transform.localScale = Vector3.one; go1.transform.localPosition = Vector3.up * -20;
		_ChallengeTopBar = go1.GetComponent<ChallengeTopBar>();
	}


	
	/// <summary>
	/// The four bar creators follow one pattern, and challengeRetryFast nulls their fields so these
	/// guards let a rerun of Start build fresh boards.
	/// </summary>
	public void CreateTimeAttackBar()
	{
		if(_TimeAttackScoreBoard)
			return;
		
		GameObject go1 = (GameObject)Instantiate(TimeAttackScoreBoardPrefab);
		go1.transform.parent = Anchor_Top; go1.transform.localScale = Vector3.one; go1.transform.localPosition = Vector3.up * -20;
		_TimeAttackScoreBoard = go1.GetComponent<TimeAttackScoreBoard>();
	}
	
	public void CreateGoalAttackBar()
	{
		if(_GoalAttackScoreBoard)
			return;
		
		GameObject go1 = (GameObject)Instantiate(GoalAttackScoreBoardPrefab);
		go1.transform.parent = Anchor_Top; go1.transform.localScale = Vector3.one; go1.transform.localPosition = Vector3.up * -20;
		_GoalAttackScoreBoard = go1.GetComponent<GoalAttackScoreBoard>();
	}
	
	public void CreateCanonBar()
	{
		if(_CanonScoreBoard)
			return;
		
		GameObject go1 = (GameObject)Instantiate(CanonScoreBoardPrefab);
		go1.transform.parent = Anchor_Top; go1.transform.localScale = Vector3.one; go1.transform.localPosition = Vector3.up * -20;
		_CanonScoreBoard = go1.GetComponent<CanonScoreBoard>();
	}
	
	
	public void CreateMultiballBar()
	{
		if(_MultiballScoreBoard)
			return;
		
		GameObject go1 = (GameObject)Instantiate(MultiballScoreBoardPrefab);
		go1.transform.parent = Anchor_Top; go1.transform.localScale = Vector3.one; go1.transform.localPosition = Vector3.up * -20;
		_MultiballScoreBoard = go1.GetComponent<MultiballScoreBoard>();
	}
	
	


	
	/// <summary>
	/// Each board is null-checked, so only the boards built for the current mode are shown.
	/// </summary>
	public void ShowTopBar()
	{
		print("ShowTopBar");
		
		if(_H2HScoreBoard)
			_H2HScoreBoard.Show();
		
		if(_TimeAttackScoreBoard)
			_TimeAttackScoreBoard.Show();
		
		if(_GoalAttackScoreBoard)
			_GoalAttackScoreBoard.Show();
		
		if(_ChallengeTopBar)
			_ChallengeTopBar.Show();
		
		if(_CanonScoreBoard)
			_CanonScoreBoard.Show();
		
		if(_MultiballScoreBoard)
			_MultiballScoreBoard.Show();
	}
	
	public void HideTopBar()
	{
		print("HideTopBar");
		
		if(_H2HScoreBoard)
			_H2HScoreBoard.Hide();
		
		if(_TimeAttackScoreBoard)
			_TimeAttackScoreBoard.Hide();
		
		if(_GoalAttackScoreBoard)
			_GoalAttackScoreBoard.Hide();
		
		if(_ChallengeTopBar)
			_ChallengeTopBar.hide();
		
		if(_CanonScoreBoard)
			_CanonScoreBoard.Hide();
		
		if(_MultiballScoreBoard)
			_MultiballScoreBoard.Hide();
	}
	
	/// <summary>
	/// Covers the same set as HideTopBar but calls HideQuick; the challenge top bar only has
	/// hide(), which both methods use.
	/// </summary>
	public void QuickHideTopBar()
	{
		print("QuickHideTopBar");
		
		if(_H2HScoreBoard)
			_H2HScoreBoard.HideQuick();
		
		if(_TimeAttackScoreBoard)
			_TimeAttackScoreBoard.HideQuick();
		
		if(_GoalAttackScoreBoard)
			_GoalAttackScoreBoard.HideQuick();
		
		if(_ChallengeTopBar)
			_ChallengeTopBar.hide();
		
		if(_CanonScoreBoard)
			_CanonScoreBoard.HideQuick();
		
		if(_MultiballScoreBoard)
			_MultiballScoreBoard.HideQuick();
	}
	#endregion

	private void CreateObjectiveBoard()
	{
		print("CreateObjectiveBoard");
		
		GameObject obj = (GameObject)Instantiate(_ObjectiveBoardPrefab);
		obj.transform.parent = Anchor_Top; obj.transform.localScale = Vector3.one; obj.transform.localPosition = Vector3.zero;	
		_ObjectiveBoard = obj.GetComponent<ObjectiveBoard>();
	}
	
	/// <summary>
	/// Created on the first message and reused after that.
	/// </summary>
	public void ShowObjectiveBoard(string message)
	{
		if(_ObjectiveBoard == null)
		{
			CreateObjectiveBoard();
		}
		
		_ObjectiveBoard.Show(message);
	}
	
	private void CreateMessageBox()
	{
		GameObject obj = (GameObject)Instantiate(MessageBoxPrefab);
		obj.transform.parent = Anchor_Center; obj.transform.localScale = Vector3.one; obj.transform.localPosition = Vector3.zero;	
		_MessageBox = obj.GetComponent<MessageBox>();
	}
	
	/// <summary>
	/// Created on the first call and reused after that.
	/// </summary>
	public void ShowMessageBox(string title, string message)
	{
		if(_MessageBox == null)
		{
			CreateMessageBox();
		}
		
		_MessageBox.show(title, message);
	}
	
	public GameObject 	QuickRetryButtonPrefab;
	public QuickRetryButton _QuickRetryButton;
	
	/// <summary>
	/// Allows one button only, and the button survives a fast retry because its field is never
	/// cleared. The button gets a reference back to this manager.
	/// </summary>
	private void CreateQuickRetry()
	{
		if(_QuickRetryButton)
			return;
		
		GameObject go1 = (GameObject)Instantiate(QuickRetryButtonPrefab);
		go1.transform.parent = Anchor_TopLeft; go1.transform.localScale = Vector3.one; go1.transform.localPosition = Vector3.zero;
		_QuickRetryButton = go1.GetComponent<QuickRetryButton>();
		_QuickRetryButton._MatchGUIMgr = this;
	}
	
	public void ShowQuickRetry()
	{
		if(_QuickRetryButton)
			_QuickRetryButton.Show();
	}
	public void HideQuickRetry()
	{
		if(_QuickRetryButton)
			_QuickRetryButton.Hide();
	}
	
	/// <summary>
	/// Reloads the whole scene through LoadingScreen, whereas challengeRetryFast rebuilds in place.
	/// </summary>
	public void challengeRetry()
	{
		print("challengeRetry");
		LoadingScreen.instance.ReLoadScene();
	}
	
	/// <summary>
	/// Destroys the four mode score bars and clears their fields, so the guards in the bar creators
	/// build fresh boards when Start reruns.
	/// </summary>
	public void challengeRetryFast()
	{
		Debug.LogError("challengeRetryFast");
		if(_TimeAttackScoreBoard)
			Destroy(_TimeAttackScoreBoard.gameObject);
		Debug.LogError("_TimeAttackScoreBoard Done");
		_TimeAttackScoreBoard = null;
		if(_MultiballScoreBoard)
			Destroy(_MultiballScoreBoard.gameObject);
		Debug.LogError("_MultiballScoreBoard Done");
		_MultiballScoreBoard = null;
		if(_CanonScoreBoard)
			Destroy(_CanonScoreBoard.gameObject);
		Debug.LogError("_CanonScoreBoard Done");
		_CanonScoreBoard = null;
		if(_GoalAttackScoreBoard)
			Destroy(_GoalAttackScoreBoard.gameObject);
		Debug.LogError("_GoalAttackScoreBoard Done");
		_GoalAttackScoreBoard = null;
		
		StartCoroutine(challengeRetryFastWait());
		
	}
	/// <summary>
	/// Two end-of-frame waits split the restart. MatchMgr's awake-phase restart runs first; one
	/// frame later this manager's Start rebuilds the UI, followed by MatchMgr's start-phase
	/// restart, following Unity's Awake-then-Start order.
	/// </summary>
	IEnumerator challengeRetryFastWait()
	{
		yield return new WaitForEndOfFrame();
		Debug.LogError("challengeRetryFastWait Awake");
		MatchMgr.instance.QuickRestartAwake();
		yield return new WaitForEndOfFrame();
		Debug.LogError("challengeRetryFastWait start");
		Start();
		MatchMgr.instance.QuickRestartStart();
	}
	
	/// <summary>
	/// Reloads the currently loaded level by name through LoadingScreen.
	/// </summary>
	public void H2HRetry()
	{
		print("H2HRetry");
		LoadingScreen.instance.LoadNewLevel(Application.loadedLevelName);
	}


	
	#region PauseButton
	public GameObject PauseButtonPrefab;
	public PauseButton	_PauseButton;
	
	/// <summary>
	/// Creates the button only once.
	/// </summary>
	private void CreatePauseButton()
	{
		if(_PauseButton)
			return;
		
		GameObject obj = (GameObject)Instantiate(PauseButtonPrefab);
		obj.transform.parent = Anchor_TopRight; obj.transform.localScale = Vector3.one; obj.transform.localPosition = Vector3.zero;
		_PauseButton = obj.GetComponent<PauseButton>();
	}

	/// <summary>
	/// Relies on CreatePauseButton having run from Start.
	/// </summary>
	public void showPauseButton()
	{
		_PauseButton.Show();	
	}
	public void hidePauseButton()
	{
		_PauseButton.Hide();	
	}
	#endregion
	
	#region PauseMenu
	public GameObject PauseMenuiOS_Prefab;
	public PauseMenu		_PauseMenu;
	
	private void CreatePauseMenu()
	{
		GameObject _holdPauseMenu = (GameObject)Instantiate(PauseMenuiOS_Prefab);
		_holdPauseMenu.transform.parent = Anchor_Center; _holdPauseMenu.transform.localScale = Vector3.one; _holdPauseMenu.transform.localPosition = Vector3.zero;	
		_PauseMenu = _holdPauseMenu.GetComponent<PauseMenu>();
	}
	
	/// <summary>
	/// If no menu exists, it creates one and calls itself once more to carry on. Otherwise it
	/// quick-hides the score boards, shows the menu and toggles MatchMgr's pause state: it pauses a
	/// running match and unpauses one that is already paused.
	/// </summary>
	public void PauseButtonCallBack()
	{
		print("PauseButtonCallBack");
		
		if(_PauseMenu == null)
		{
			print("No Pause Menu");
			CreatePauseMenu();
			PauseButtonCallBack();
		}else
		{
			QuickHideTopBar();
			
			_PauseMenu.Show();
			
			if(!MatchMgr.instance.isPaused)
			{
				print("MatchMgr.instance.PAUSE");
				MatchMgr.instance.PAUSE();
			}else
			{
				MatchMgr.instance.UNPAUSE();
			}
		}
	}
	
	/// <summary>
	/// Hides the menu, restores the boards and replays the GO lights; the pause state is toggled
	/// back only once the lights are green, in waitAndResume.
	/// </summary>
	public void ResumeCallBack()
	{
		
		if(_PauseMenu != null)
		{
			_PauseMenu.Hide();
		}
		
		ShowTopBar();
		
		_GOText.StartLightIn(0);
		
		StartCoroutine(waitAndResume(2));

	}
	
	/// <summary>
	/// Polls each frame until _GOText.greenLit is true. It then shows the pause button and flips
	/// the pause state with the same toggle as PauseButtonCallBack, so a paused match resumes.
	/// </summary>
	IEnumerator waitAndResume(float delay)
	{
		while(!_GOText.greenLit)
			yield return null;
		
		_PauseButton.Show();
		
		if(!MatchMgr.instance.isPaused)
		{
			MatchMgr.instance.PAUSE();
		}else
		{
			MatchMgr.instance.UNPAUSE();
		}
	}
	#endregion

	#region CashMessage
	public UIFollowTarget	CashMessageFollow;
	public Transform 		CashMessageTrans;
	public UILabel 			cashMessageLabel;
	
	/// <summary>
	/// Resets the label and scale and kills any running sequence, so a new pickup restarts the
	/// animation instead of overlapping the last one. On the timeline, the scale goes from 0 to 28
	/// in 0.35 s and the label fades in over 0.2 s, both from time zero; the fade out starts at 1.4
	/// s and lasts 1.2 s, ending at 2.6 s.
	/// </summary>
	public void ShowCashMessage(int amount)
	{
		Debug.LogError("ShowCashMessage");
		cashMessageLabel.text = "$" + amount;
		cashMessageLabel.color = Color.clear;
		CashMessageTrans.localScale = Vector3.zero;

		if(pickUpSequence != null)
			pickUpSequence.Kill();

		pickUpSequence = new Sequence(new SequenceParms());
		pickUpSequence.Insert(0, HOTween.To(CashMessageTrans, .35f, new TweenParms().Prop("localScale", Vector3.one * 28).Ease(EaseType.EaseOutElastic)));
		pickUpSequence.Insert(0, HOTween.To(cashMessageLabel, .2f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
		
		pickUpSequence.Insert(1.4f, HOTween.To(cashMessageLabel, 1.2f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.Linear)));
		pickUpSequence.Play();
	}
	/// <summary>
	/// Kept so that the next ShowCashMessage can kill it.
	/// </summary>
	private Sequence pickUpSequence;
	#endregion

	public Transform	popUpHook;

	/// <summary>
	/// Quits only while the match is paused; otherwise the call has no effect.
	/// </summary>
	public void QUIT()
	{
		if(MatchMgr.instance.isPaused)
		{
			MatchMgr.instance.QUIT();
			
		}
		
	}

	void Share ()
	{
		print("Share");
	}

	public GameObject shareButtons;

	/// <summary>
	/// Does nothing when no share prefab is assigned.
	/// </summary>
	public void CreateShareButtons()
	{
		if(!shareButtons)
			return;
		
		GameObject ShareGO = (GameObject)Instantiate(shareButtons);
		Transform hold = ShareGO.transform;
		
		hold.parent = Anchor_BottemLeft; hold.localScale = Vector3.one; hold.localPosition = Vector3.zero;
	}


	public GameObject ContinuePrefab;
	public GameObject RetryPrefab;

	
}
