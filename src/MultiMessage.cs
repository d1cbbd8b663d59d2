/*
 * Shows a modal popup that pages through a MessageSet, builds each page's rows (text, coin
 * amounts, ball amounts, sprites) under a hook transform, and runs a numbered follow-up action
 * once the popup is dismissed. Show or ShowDual resets the page index, starts SwapMessage for the
 * first page and slides the popup down from 765 units above its rest position. Next banks any coin
 * or ball rewards on the page being left, then either fades to the next page or closes through
 * Hide. The shared sequence field gates input, because Next does nothing while that sequence is
 * still running. The specialState given to Show is kept until Hide, where ProcessSpecial
 * dispatches on it and each handled case resets it to zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MultiMessage: MonoBehaviour
{
	/// <summary>
	/// Static handle set in Awake and cleared in OnDestroy, so the most recently awoken popup is
	/// the one reachable through it.
	/// </summary>
	public static MultiMessage 	instance;
	
    public string ButtonText = "Yes Boss!";
    public GameObject TickerTrans;
    public GameObject Title;
    public GameObject[] Lables;
	public UITexture managerTexture;
	
    /// <summary>
    /// Holds the latest show, page-swap or delayed-close tween. Next returns early while it exists
    /// and is incomplete, which blocks taps during fades, and Hide slides out only once it is
    /// non-null.
    /// </summary>
    private Holoville.HOTween.Sequence sequence;
    /// <summary>
    /// Kept apart from sequence so that hiding never replaces the tween that Next checks.
    /// </summary>
    private Holoville.HOTween.Sequence sequenceHide;
    public UILabel MessageField;
    public UILabel MessageTitleField;
    public UILabel ButtonTitleField;
    public UILabel ButtonTitleField2;
    public string MessageText;
    public string MessageTitle;

    public UIPanel[] panels;
    public float TempFloat;
    /// <summary>
    /// Runs Closed, then Moving (set in Show before ShowNow), then Open (setOpen when the slide-in
    /// ends), then Closed again (setClosed2 during the hide). HideNow acts only from Open.
    /// </summary>
    public enum state
    {
        Closed,
        Moving,
        Open
    }
    public state _state;
	// Follow-up steps named by CareerMgr; each value is the ProcessSpecial case it runs.
	public enum MESSAGES { NONE = 0, Play_CHALLENGE = 2, MEDAL_EXPLAIN_MORE = 3, GO_COMPETITIVE = 8, GIVE_GOLD_BALL = 21 }

    public UIDraggablePanel _panel;
    public UISprite _cover;
	
	public GameObject MessageType_Message;
	public GameObject MessageType_Coins;
	public GameObject MessageType_Balls;
	public GameObject MessageType_Sprite;
	private Transform thisTrans;
	public UIPanel 	MessagePanel;
	public Transform	MessagePanelHook;
	public UITable		MessagePanelTable;
	/// <summary>
	/// Current set. Its Messages array is indexed by messageCount, one entry per page.
	/// </summary>
	private MessageSet 	_messageSet;
	public MenuButton menuButton;
	public string textureName;
	/// <summary>
	/// Index of the page on screen. Show resets it to 0 and Next increments it. Once it reaches
	/// Messages.Length the popup closes instead of swapping pages.
	/// </summary>
	private int messageCount;
	/// <summary>
	/// Per-page counter that names the instantiated rows "1", "2", ... in entry order, for example
	/// text, coin, text become children 1, 2, 3.
	/// </summary>
	private int entryCount;
	/// <summary>
	/// Set to the coin row's CashMessage when the current page has a coin entry, otherwise null.
	/// With several coin entries on one page only the last one is kept.
	/// </summary>
	public CashMessage _CashMessageCoins;
	public CashMessage _CashMessageBalls;
	/// <summary>
	/// Used only as a tween target, so the delayed close in Next has something to animate.
	/// </summary>
	public float temp;
	public GameObject SingleButton;
	public GameObject DualButton;
	/// <summary>
	/// Set true by NextNo before the page advance and reset to false by ShowNow.
	/// </summary>
	public bool No;
	/// <summary>
	/// True when the current page built a coin or ball row. It tells Next to bank those amounts
	/// before leaving the page.
	/// </summary>
	public bool coinAdded;
	/// <summary>
	/// Caller-supplied text for TextFromString entries. SpriteString plays the same role for
	/// SpriteFromString entries, so both must be set before Show.
	/// </summary>
	public string TextFromString;
	public string SpriteString;
	
	/// <summary>
	/// Dummy property that HideNow tweens when there is no _cover, so setClosed2 still fires after
	/// 0.5 s.
	/// </summary>
	public float tweener;
	public UIColorAnimator glowSprite;
	private Holoville.HOTween.Sequence glowsequence;
	public string tempString;
	/// <summary>
	/// Follow-up action code for ProcessSpecial. Zero means Hide starts no follow-up.
	/// </summary>
	private int _specialState;
	
    void OnDestroy()
    {
        // Clearing the static stops callers that test instance from reaching a destroyed
        // component.
        instance = null;
		_messageSet = null;
    }
	
    void Awake()
    {
        // The popup starts parked 765 units above its rest position, with its panels frozen and
        // the message panel transparent, so nothing is visible or redrawn until Show.
        instance = this;
		thisTrans	= transform;
		thisTrans.localPosition = Vector3.up * 765f;
		foreach (UIPanel panel in panels) {
			panel.DontUpdate = true;
		}
		MessagePanel.alpha = 0f;
    }
	
	/// <summary>
	/// Single-button variant. If the popup is already Open or Moving, only the content and texture
	/// change and the slide-in does not replay.
	/// </summary>
	public void Show(MessageSet messageSet, int specialState)
	{
		if (SingleButton) {
			SingleButton.SetActive(true);
		}
		if (DualButton) {
			DualButton.SetActive(false);
		}
		// Must be reset and _messageSet stored before SwapMessageNow, because the coroutine reads
		// _messageSet.Messages[messageCount] one frame later.
		messageCount = 0;
		_messageSet = messageSet;
		SwapMessageNow();
		// The manager type's name selects the portrait: a value X loads the Resources asset
		// "GUIExtras/X".
		textureName = (messageSet._managerType.ToString());
		SwapTexture();
		foreach (UIPanel panel in panels) {
			panel.DontUpdate = false;
		}
		_specialState = specialState;
		if (TournamentGarageMgr.instance) {
			TournamentGarageMgr.instance.DisableTouch();
		}

        // Lights the button right away. SwapMessage lights it again when the page fade-in
        // completes.
        EnableButton();
		// Only a closed popup slides in. Calling Show while Moving or Open just swaps the content
		// in place.
		if (_state == state.Closed) {
			_state = state.Moving;
			ShowNow();
		}
	}
	
	/// <summary>
	/// Same as Show except that DualButton is shown and SingleButton is hidden.
	/// </summary>
	public void ShowDual(MessageSet messageSet, int specialState)
	{
		if (SingleButton) {
			SingleButton.SetActive(false);
		}
		if (DualButton) {
			DualButton.SetActive(true);
		}
		messageCount = 0;
		_messageSet = messageSet;
		SwapMessageNow();
		textureName = (messageSet._managerType.ToString());
		SwapTexture();
		foreach (UIPanel panel in panels)
		{
			panel.DontUpdate = false;
		}
		_specialState = specialState;
		if (TournamentGarageMgr.instance) {
			TournamentGarageMgr.instance.DisableTouch();
		}

		EnableButton();
		if (_state == state.Closed)
		{
			_state = state.Moving;
			ShowNow();
		}
	}
		
	/// <summary>
	/// Resources.Load returns null when no asset exists at the path, and the cast then leaves the
	/// texture empty.
	/// </summary>
	private void SwapTexture()
	{
		string path = string.Empty;
		path = "GUIExtras/"+textureName;
		managerTexture.mainTexture = Resources.Load(path) as Texture2D;
	}
	
    IEnumerator UpdateMessage()
    {
        yield return new WaitForEndOfFrame();
    }
    /// <summary>
    /// Records the second choice in No, then runs the same page advance as Next.
    /// </summary>
    void NextNo()
    {
        No = true;
        Next();
    }
    void Next()
    {
        // Ignores taps while a slide-in, page fade or delayed close is still playing. AutoKill
        // sequences report isComplete once they finish.
        if (sequence != null)
        {
			if (!sequence.isComplete) {
				return;	
			}
        }
		// Stays disabled until EnableButton runs at the end of the next page's fade-in.
		menuButton.Disable();
		messageCount++;
		// Last page reached. For example, with 3 pages, leaving index 2 makes messageCount 3, and
		// 3 >= 3 closes the popup.
		if (messageCount >= _messageSet.Messages.Length) {
			// Rewards are banked and the totals animated before closing. Hide then waits 2.5 s
			// delay plus 0.5 s tween, 3 s in all, so the cash change can be seen.
			if (coinAdded) {
				
				if (_CashMessageCoins) {
					_CashMessageCoins.Bank();
				}
				if (_CashMessageBalls) {
					_CashMessageBalls.Bank();
				}
				
				// Both rows pass all four flags as true, coins alone pass the first two, and balls
				// alone pass the last two.
				if (_CashMessageCoins && _CashMessageBalls) {
                    TournamentGarageMgr.instance._CashButton.ChangeTotalCash(true,true,true,true,0.2f);
				} else {
					if (_CashMessageCoins) {
						TournamentGarageMgr.instance._CashButton.ChangeTotalCash(true,true,false,false,0.2f);
					}
					if (_CashMessageBalls) {
						TournamentGarageMgr.instance._CashButton.ChangeTotalCash(false,false,true,true,0.2f);
					}
				}
				sequence = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms().AutoKill(true));
				// The tween on temp exists only to call Hide when it completes.
				sequence.Insert(2.5f, Holoville.HOTween.HOTween.To(this, 0.5f, new Holoville.HOTween.TweenParms().Prop("temp", 123f).Ease(Holoville.HOTween.EaseType.Linear).OnComplete(Hide)));
				sequence.Play ();
			} else {
				Hide();
			}
		} else {
			// A middle page with rewards banks them the same way, then fades the page out and
			// builds the next one when the panel fade completes.
			if (coinAdded) {
				if (_CashMessageCoins) {
					_CashMessageCoins.Bank();
				}
				if (_CashMessageBalls) {
					_CashMessageBalls.Bank();
				}
				
				if (_CashMessageCoins && _CashMessageBalls) {
                    TournamentGarageMgr.instance._CashButton.ChangeTotalCash(true, true, true, true, 0.2f);
				} else {
					if (_CashMessageCoins) {
						TournamentGarageMgr.instance._CashButton.ChangeTotalCash(true,true,false,false,0.2f);
					}
					if (_CashMessageBalls) {
						TournamentGarageMgr.instance._CashButton.ChangeTotalCash(false,false,true,true,0.2f);
					}
				}
				// Set only in this branch, after a middle page that gave coins or balls.
				TournamentGarageMgr.instance._CashButton.showBalls = true;
				
			    sequence = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms().AutoKill(true));
				// The button caption fades from 0.5 s to 0.9 s, after the panel alpha has already
				// reached 0 at 0.5 s.
				sequence.Insert(0.5f, Holoville.HOTween.HOTween.To(ButtonTitleField, 0.4f, new Holoville.HOTween.TweenParms().Prop("color", new Color(0f,0f,0f,0f)).Ease(Holoville.HOTween.EaseType.Linear)));
				sequence.Insert(0.0f, Holoville.HOTween.HOTween.To(MessagePanel, 0.5f, new Holoville.HOTween.TweenParms().Prop("alpha", 0f).Ease(Holoville.HOTween.EaseType.Linear).OnComplete(SwapMessageNow)));
				sequence.Play ();
			} else {
		        // With no rewards, the caption and panel fade together from time 0, and
		        // SwapMessageNow runs after 0.5 s.
		        sequence = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms().AutoKill(true));
				sequence.Insert(0.0f, Holoville.HOTween.HOTween.To(ButtonTitleField, 0.4f, new Holoville.HOTween.TweenParms().Prop("color", new Color(0f,0f,0f,0f)).Ease(Holoville.HOTween.EaseType.Linear)));
				sequence.Insert(0.0f, Holoville.HOTween.HOTween.To(MessagePanel, 0.5f, new Holoville.HOTween.TweenParms().Prop("alpha", 0f).Ease(Holoville.HOTween.EaseType.Linear).OnComplete(SwapMessageNow)));
				sequence.Play ();    
			}
		}
    }
    /// <summary>
    /// Wraps the coroutine so that a tween OnComplete callback, which takes no arguments, can start
    /// it.
    /// </summary>
    void SwapMessageNow()
	{
		StartCoroutine(SwapMessage());
	}
	
	/// <summary>
	/// Rebuilds the rows for page messageCount and then fades the panel back in.
	/// </summary>
	IEnumerator SwapMessage()
    {
		// Clearing these before the rebuild makes Next bank only the rewards of the page it is
		// leaving.
		_CashMessageCoins = null;
		_CashMessageBalls = null;
		coinAdded = false;
		// Destroy is deferred, so childCount stays fixed during the loop. The end-of-frame wait
		// below lets the old rows disappear before new ones are added under the same hook.
		for(int i=0; i<MessagePanelHook.childCount; i++)
		{
			Destroy(MessagePanelHook.GetChild(i).gameObject);
		}  
        yield return new WaitForEndOfFrame();
		entryCount = 0;
		// Each entry type is tested on its own. A texture entry only logs and adds no row.
		foreach(MessageEntry entry in _messageSet.Messages[messageCount].Messages)
		{
			if (entry._messageType == MessageEntry.messageType.Text)
			{
				entryCount ++;
				GameObject Go 		= (GameObject)Instantiate(MessageType_Message);
				Transform goTran 	= Go.transform;
				// Rows are parented to the hook with zero position and unit scale, and
				// MessagePanelTable lays them out afterwards.
				goTran.parent 			= MessagePanelHook;
				goTran.localPosition 	= Vector3.zero;
				goTran.localScale	 	= Vector3.one;
				Go.name				= entryCount.ToString ();
				// The first child holds the label. The key is looked up in the CAREER_TEXT
				// section.
				goTran.GetChild (0).GetComponent <UILabel>().text = Language.Get(entry.messageKey, "CAREER_TEXT"); //set label
			}
			if (entry._messageType == MessageEntry.messageType.TextFromString)
			{
				entryCount ++;
				GameObject Go 		= (GameObject)Instantiate(MessageType_Message);
				Transform goTran 		= Go.transform;
				goTran.parent 			= MessagePanelHook;
				goTran.localPosition 	= Vector3.zero;
				goTran.localScale	 	= Vector3.one;
				Go.name				= entryCount.ToString ();
				goTran.GetChild (0).GetComponent <UILabel>().text = TextFromString; //set label
			}
			if (entry._messageType == MessageEntry.messageType.Coin)
			{
				entryCount ++;
				GameObject Go 		= (GameObject)Instantiate(MessageType_Coins);
				Transform goTran 		= Go.transform;
				goTran.parent 			= MessagePanelHook;
				goTran.localPosition 	= Vector3.zero;
				goTran.localScale	 	= Vector3.one;
				Go.name				= entryCount.ToString ();
				// The CashMessage keeps the amount for Bank in Next. An amount of 250 displays "
				// x250".
				_CashMessageCoins 			= Go.GetComponent <CashMessage>();
				_CashMessageCoins.amount 	= entry.amount;
				_CashMessageCoins.label.text = " x"+entry.amount.ToString(); //set amount
				_CashMessageCoins.table.repositionNow = true; //reposition cell
				coinAdded = true;
			}
			if (entry._messageType == MessageEntry.messageType.Ball)
			{
				entryCount ++;
				GameObject Go 		= (GameObject)Instantiate(MessageType_Balls);
				Transform goTran 		= Go.transform;
				goTran.parent 			= MessagePanelHook;
				goTran.localPosition 	= Vector3.zero;
				goTran.localScale 		= Vector3.one;
				Go.name				= entryCount.ToString ();
				_CashMessageBalls 			= Go.GetComponent <CashMessage>();
				_CashMessageBalls.amount 	= entry.amount;
				_CashMessageBalls.label.text = " x"+entry.amount.ToString(); //set amount
				_CashMessageBalls.table.repositionNow = true; //reposition cell
				coinAdded = true;
			}
			if (entry._messageType == MessageEntry.messageType.Sprite)
			{
				DDebugger.LogError("entry.messageKey");
				entryCount ++;
				GameObject Go 		= (GameObject)Instantiate(MessageType_Sprite);
				Transform goTran 		= Go.transform;
				goTran.parent 			= MessagePanelHook;
				goTran.localPosition 	= Vector3.zero;
				goTran.localScale	 	= Vector3.one;
				Go.name				= entryCount.ToString ();
				// The sprite name comes straight from messageKey, and MakePixelPerfect then sizes
				// the sprite to its native pixel size.
				goTran.GetChild(0).GetComponent <UISprite>().spriteName = entry.messageKey;
                goTran.GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
            }
			if (entry._messageType == MessageEntry.messageType.SpriteFromString)
			{
				DDebugger.LogError("entry.messageKey");
				entryCount ++;
				GameObject Go 		= (GameObject)Instantiate(MessageType_Sprite);
				Transform goTran 		= Go.transform;
				goTran.parent 			= MessagePanelHook;
				goTran.localPosition 	= Vector3.zero;
				goTran.localScale	 	= Vector3.one;
				Go.name				= entryCount.ToString ();
				goTran.GetChild(0).GetComponent <UISprite>().spriteName = SpriteString;
                goTran.GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
            }
			if (entry._messageType == MessageEntry.messageType.texture)
			{
				DDebugger.LogError("messageTyp texture");
			}
		}
		// Each page has its own button caption, also looked up in CAREER_TEXT.
		ButtonTitleField.text = Language.Get(_messageSet.Messages[messageCount].ButtonString, "CAREER_TEXT");
		// Requests a layout, then waits one frame so the rows are positioned before the fade-in
		// starts.
		MessagePanelTable.repositionNow = true;
		yield return new WaitForEndOfFrame();
		sequence = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms().AutoKill(true));
		// Panel alpha goes from 0 to 1 over 0.5 s and re-enables the button at the end. The
		// caption fades to opaque black from 0.05 s to 0.45 s.
		sequence.Insert(0f, Holoville.HOTween.HOTween.To(MessagePanel, 0.5f, new Holoville.HOTween.TweenParms().Prop("alpha", 1f).Ease(Holoville.HOTween.EaseType.Linear).OnComplete(EnableButton)));
		sequence.Insert(0.05f, Holoville.HOTween.HOTween.To(ButtonTitleField, 0.4f, new Holoville.HOTween.TweenParms().Prop("color", new Color(0f,0f,0f,1f)).Ease(Holoville.HOTween.EaseType.Linear)));
		sequence.Play ();
    }
	void EnableButton()
	{
		menuButton.HighLight();           		
	}
    /// <summary>
    /// The slide-in lasts 0.75 s, easing into place at the rest position and marking the popup Open
    /// when it lands. The cover darkens from clear to 80% black over 0.5 s. The sequence reference
    /// is later replaced by the fade-in that SwapMessage assigns a frame or two afterwards, so
    /// Next's guard ends up tracking that fade-in.
    /// </summary>
    void ShowNow()
    {
		No = false;
		if (TournamentGarageMgr.instance) {
			TournamentGarageMgr.instance.DisableTouch();
		}
        if (sequence != null)
        {
            sequence.Pause();
        }
		sequence 	= new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms().AutoKill(true));
		// Resetting to the parked position makes every show start from the same place, even if an
		// earlier hide was interrupted.
		thisTrans.localPosition = Vector3.up * 765;
		sequence.Insert(0f, Holoville.HOTween.HOTween.To( thisTrans, 0.75f, new Holoville.HOTween.TweenParms().Prop("localPosition", Vector3.zero).Ease(Holoville.HOTween.EaseType.EaseOutSine).OnStart(updateInfo).OnComplete(setOpen)));
		if (_cover) {
			_cover.color = Color.clear;
		}
		if (_cover) {
			sequence.Insert(0f, Holoville.HOTween.HOTween.To( _cover, 0.5f, new Holoville.HOTween.TweenParms().Prop("color", new Color(0f,0f,0f, 0.8f)).Ease(Holoville.HOTween.EaseType.EaseOutSine)));
		}
		sequence.Play();
    }
    /// <summary>
    /// The slide-up takes 0.75 s, but setClosed2 is tied to the 0.5 s cover or tweener tween. The
    /// popup therefore counts as Closed and touch returns 0.25 s before the slide ends.
    /// </summary>
    void HideNow()
    {
		if (_state != state.Open) {
			return;	
		}
		print ("HideNow");
		sequenceHide 	= new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms().AutoKill(true));
		sequenceHide.Insert ( 0f, Holoville.HOTween.HOTween.To( thisTrans,  0.75f,  new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(0,765,0)).Ease(Holoville.HOTween.EaseType.EaseOutSine)));
		if (_cover) {
			sequenceHide.Insert ( 0f, Holoville.HOTween.HOTween.To( _cover,  0.5f,  new Holoville.HOTween.TweenParms().Prop("color", new Color(0f,0f,0f,0f)).Ease(Holoville.HOTween.EaseType.EaseOutSine).OnComplete(setClosed2)));
		} else {
			sequenceHide.Insert ( 0f, Holoville.HOTween.HOTween.To( this,  0.5f,  new Holoville.HOTween.TweenParms().Prop("tweener", 1).Ease(Holoville.HOTween.EaseType.EaseOutSine).OnComplete(setClosed2)));
		}
		sequenceHide.Play();
    }
    void StartGlowSprite()
	{
		// Loops(-1) with Yoyo repeats the glow forward and back without end. AutoKill(false) keeps
		// the sequence alive between loops.
		glowsequence = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms().AutoKill(false).Loops(-1, Holoville.HOTween.LoopType.Yoyo));
		glowsequence.Insert(0f, Holoville.HOTween.HOTween.To( glowSprite, 2.75f, new Holoville.HOTween.TweenParms().Prop("color", Color.white).Ease(Holoville.HOTween.EaseType.EaseOutSine)));
		glowsequence.Play();
	}
    void Start()
    {
    }

    void Update()
    {
    }
    void setOpen()
    {
        OnOff(this.gameObject, true);
		// Open is the only state from which HideNow will slide out.
		_state = state.Open;
    }
    /// <summary>
    /// Returns touch to the garage manager, which Show and ShowNow disabled. It then marks the
    /// popup Closed so the next Show slides in again.
    /// </summary>
    void setClosed2()
    {
		print ("MESS AGE setClosed");
		foreach (UIPanel panel in panels) {
		}
		if (TournamentGarageMgr.instance) {
			TournamentGarageMgr.instance.EnableTouch();
		}
		OnOff(this.gameObject, false);
		_state = state.Closed;
    }
    public void Hide()
    {
		// The popup slides out only after some Show has created a sequence. The follow-up below
		// starts right away, so it overlaps the slide-out.
		if (sequence != null)
			HideNow();

        if (_specialState != 0)
        {
			StartCoroutine(ProcessSpecial());
        }
    }
	/// <summary>
	/// Spec value from getSpec for the car picked in cases 2 and 3, then passed to swapSpec.
	/// </summary>
	int specNo;
	/// <summary>
	/// Each case clears _specialState, so a later Hide does not run the same action twice. Values
	/// outside 1 to 22 match no case and stay set. Only case 2 yields.
	/// </summary>
	private IEnumerator ProcessSpecial()
    {
		switch (_specialState)
		{
			// Applies the player's car texture before loading the match level.
			case 1:
				_specialState = 0;
				TournamentGarageMgr.instance._TextureMaker.ApplyCar1Texture();
				LoadingScreen.instance.LoadNewLevel("MatchScene_Stadium_Dock_Night");
				break;
			// Clears the state before its 2 s wait, so a Hide during the wait cannot restart it.
			// It saves career stage 3 and shows coins, then opens the buy menu on the first car of
			// the current manufacturer list.
			case 2:	
				_specialState = 0;
				TournamentGarageMgr.instance._MenuState = TournamentGarageMgr.MenuState.BuyFirstCarsOpen;
				TournamentGarageMgr.instance._GarageCameraController.SwitchToSpinCamStatsOpen();
				Tracker.TimedEvent("Career 3 - Buy First Car");
				CareerMgr.instance.careerStage = 3;
				CareerMgr.instance.SAVE();
				TournamentGarageMgr.instance._CashButton.showCoins = true;
				TournamentGarageMgr.instance._CashButton.SAVE();
				TournamentGarageMgr.instance._CashButton.ChangeTotalCash(true,true,false,false,0f);
				yield return new WaitForSeconds(2f);
				// The first car of this list is used, so the list must not be empty.
				UpgradeCarNode[] list = TournamentGarageMgr.instance._ManufacturerLists.GetCurrentList();
				TournamentGarageMgr.instance._CarBuyMenu.car = list[0];
				TournamentGarageMgr.instance.swapCarNumber = list[0].carNumber;
				specNo = UpgradeMgr.instance.Cars[TournamentGarageMgr.instance.swapCarNumber].getSpec();
				TournamentGarageMgr.instance._CarSpecBar.slider.sliderValue = 0f;
				TournamentGarageMgr.instance._CarSpecBar.swapSpec(specNo);
				TournamentGarageMgr.instance.swapAfterFade();
				TournamentGarageMgr.instance._CarBuyMenu.updateInfoAfter(0f);
				TournamentGarageMgr.instance._CarBuyMenu.Show();
                break;
			
			// Opens the same buy menu as case 2, without saving a stage or waiting, and refreshes
			// the cash display with the current total.
			case 3:	
				print("Returning not bought Car");
				TournamentGarageMgr.instance._MenuState = TournamentGarageMgr.MenuState.BuyFirstCarsOpen;
				TournamentGarageMgr.instance._CashButton.Show(CashMgr.getTotalCash());
				_specialState = 0;
				TournamentGarageMgr.instance._GarageCameraController.SwitchToSpinCamStatsOpen();
				UpgradeCarNode[] list2 = TournamentGarageMgr.instance._ManufacturerLists.GetCurrentList();
				TournamentGarageMgr.instance._CarBuyMenu.car = list2[0];
				TournamentGarageMgr.instance.swapCarNumber = list2[0].carNumber;
				specNo = UpgradeMgr.instance.Cars[TournamentGarageMgr.instance.swapCarNumber].getSpec();
				TournamentGarageMgr.instance._CarSpecBar.slider.sliderValue = 0f;
				TournamentGarageMgr.instance._CarSpecBar.swapSpec(specNo);
				TournamentGarageMgr.instance.swapAfterFade();
				TournamentGarageMgr.instance._CarBuyMenu.updateInfoAfter(0f);
				TournamentGarageMgr.instance._CarBuyMenu.Show();
				break;	
			
			// Slides the tournaments card out to RightOffSet over 0.5 s and returns the menu to
			// Main.
			case 4:	
				TournamentCard.instance.Hide();
                Holoville.HOTween.HOTween.To ( TournamentGarageMgr.instance.TournamentsCard, 0.5f, new Holoville.HOTween.TweenParms().Prop ( "localPosition", Vector3.right * TournamentGarageMgr.instance.RightOffSet).Ease( Holoville.HOTween.EaseType.EaseInSine).Delay(0.0f));
		        TournamentGarageMgr.instance._MenuState = TournamentGarageMgr.MenuState.Main;
				_specialState = 0;
				TournamentGarageMgr.instance.hideStandingsCover();
				TournamentGarageMgr.instance.Menu_CareerMain.enableNow();
				TournamentGarageMgr.instance.ShowMainBar(0.5f);
				break;
				
			case 5:	
				TournamentCard.instance.Hide();
		        Holoville.HOTween.HOTween.To ( TournamentGarageMgr.instance.TournamentsCard, 0.5f, new Holoville.HOTween.TweenParms().Prop ( "localPosition", Vector3.right * TournamentGarageMgr.instance.RightOffSet).Ease( Holoville.HOTween.EaseType.EaseInSine).Delay(0.0f));
                // The golden-ball prize is zeroed once winCount exceeds 1. With a prize of 3,
                // winCount 1 shows "x3", while winCount 2 shows "x0" and sets alreadyWon. Coins
                // always show the tournament's Prize.
                int goldB = TournamentMgr.instance.SelectedTournament.GoldenBallPrize;
                if (TournamentMgr.instance.SelectedTournament.winCount > 1)
                {
                    DDebugger.LogError("Already Won");
                    TournamentMgr.instance.alreadyWon = true;
                    goldB = 0;
                }
                TournamentGarageMgr.instance._TrophyScreen._BallMessage.amount = goldB;
				TournamentGarageMgr.instance._TrophyScreen._CoinMessage.amount = TournamentMgr.instance.SelectedTournament.Prize;
				TournamentGarageMgr.instance._TrophyScreen._BallMessage.label.text = "x"+TournamentGarageMgr.instance._TrophyScreen._BallMessage.amount.ToString();
				TournamentGarageMgr.instance._TrophyScreen._CoinMessage.label.text = "x"+TournamentGarageMgr.instance._TrophyScreen._CoinMessage.amount.ToString();
		        TournamentGarageMgr.instance._TrophyMgr.Show(TournamentMgr.instance.SelectedTournament.trophyID);
		        TournamentGarageMgr.instance._TrophyScreen.Show();
				_specialState = 0;
				
				print("TournamentsCollectingTrophy");
		        TournamentGarageMgr.instance._MenuState = TournamentGarageMgr.MenuState.TournamentsCollectingTrophy; 
				break;
				
			// Returns to Main after a car purchase. The main panel slides to zero over 0.4 s after
			// a 0.4 s delay.
			case 6:	
				_specialState = 0;
				print("Bought First Car");
				TournamentGarageMgr.instance._MenuState = TournamentGarageMgr.MenuState.Main;
				TournamentGarageMgr.instance._GarageCameraController.SwitchToAnimation();
				TournamentGarageMgr.instance.Menu_CareerMain.enableNow();
				Holoville.HOTween.HOTween.To(TournamentGarageMgr.instance.MainPanel, 0.4f, new Holoville.HOTween.TweenParms().Prop("localPosition", Vector3.zero).Ease(Holoville.HOTween.EaseType.EaseInSine).Delay(0.4f));
				TournamentGarageMgr.instance._CarBuyMenu.Hide();
				TournamentGarageMgr.instance.ShowMainBar(1f);
				break;
				
			// Hides the main bar at once, then starts team-name entry.
			case 7:	
				_specialState = 0;
				TournamentGarageMgr.instance.HideMainBar(0f);
				TournamentGarageMgr.instance.ChangeTeamNameFirst();
				break;	
				
				
			case 8:	
				_specialState = 0;
				TournamentGarageMgr.instance._Blinkers.TournamentsMenu.Blink(10f);
				break;	
			case 9:	
				_specialState = 0;
				StartCoroutine(backAfter());
				break;	
            case 10:
                _specialState = 0;
               
                StartCoroutine(backAfterMainMenu());
				break;	
			
			// Configures the challenge from SpecialEvents[1] and clears the second car type and
			// the match-ball requirement before the level loads.
			case 11:	
				_specialState = 0;
                MatchSettings.MatchType = CareerMgr.instance.SpecialEvents[1].GetComponent<Challenge>().getChallengeMode();
                MatchSettings._ChallengeSetup = CareerMgr.instance.SpecialEvents[1];
				CarSetupSettings.car2_Type = -1;
				MatchSettings.requiresMatchBall = false;
				TournamentGarageMgr.instance._TextureMaker.ApplyCar1Texture();
                LoadingScreen.instance.LoadNewLevel("Dock_Dusk");
                break;
			// Cases 12 to 16 only highlight menu buttons that lead toward the next step.
			case 12:	
				_specialState = 0;
				TournamentGarageMgr.instance._MenuButtons.ChallengesMenu.HighLight();
				break;
			case 13:	
				_specialState = 0;
				TournamentGarageMgr.instance._MenuButtons.CarMenu.HighLight();
				TournamentGarageMgr.instance._MenuButtons.CarDealer.HighLight();
				break;	
			case 14:	
				_specialState = 0;
				TournamentGarageMgr.instance._MenuButtons.CarMenu.HighLight();
				TournamentGarageMgr.instance._MenuButtons.PaintMenu.HighLight();
				break;
			case 15:	
				_specialState = 0;
				TournamentGarageMgr.instance._MenuButtons.CarMenu.HighLight();
				TournamentGarageMgr.instance._MenuButtons.UpgradeCar.HighLight();
				break;	
			case 16:	
				_specialState = 0;
				TournamentGarageMgr.instance._MenuButtons.TournamentsMenu.HighLight();
				break;
			case 17:	
				_specialState = 0;
				DDebugger.LogError("SHOW SPONSOR");
				break;

            // Only clears the state, with no further action.
            case 18:
                _specialState = 0;
                break;
			case 19:	
				Debug.Log("FILL BOOST");
				// Adds two boosts capped at 3: 0 becomes 2, and 2 becomes 4, which is clamped to
				// 3. It then saves and fills the gauge if one exists in the scene.
				MatchSettings.player1BoostCount += 2;
				if (MatchSettings.player1BoostCount > 3) {
					MatchSettings.player1BoostCount = 3;
				}
				MatchSettings.SAVE();
				MenuBoostGauge findBossArrow1 = (MenuBoostGauge)GameObject.FindObjectOfType(typeof(MenuBoostGauge));
				if (findBossArrow1) {
					findBossArrow1.FillAllFREE();
				}
				_specialState = 0;
				break;	
			case 20:
				_specialState = 0;
				TournamentGarageMgr.instance.FindCar(true);
				break;	
			// Blocks garage input, then chains WaitForGUIDisable, WaitForShopOpen and
			// WaitForShopClose. The chain ends by showing SECOND_CHALLENGE_WON_2 with follow-up 0.
			case 21:	
				_specialState = 0;
				
				Debug.Log("SECOND_CHALLENGE_WON");
				TournamentGarageMgr.instance.DisableTouch();
	            TournamentGarageMgr.instance.DisableTouchSpin();
	            StartCoroutine(WaitForGUIDisable());
				break;
			// Saves MatchSettings without changing the boost count here. The gauge itself does the
			// single fill.
			case 22:	
				Debug.Log("FILL ONE BOOST");
				MatchSettings.SAVE();
				MenuBoostGauge findBossArrow2 = (MenuBoostGauge)GameObject.FindObjectOfType(typeof(MenuBoostGauge));
				if (findBossArrow2) {
					findBossArrow2.FillOneFREE();
				}
				_specialState = 0;
				break;	
		}
    }
    /// <summary>
    /// Polls each frame until the GUIDisable collider is off, then turns it back on, darkens the
    /// cover to 80% and shows the store arrow found by name.
    /// </summary>
    IEnumerator WaitForGUIDisable()
    {
        while (TournamentGarageMgr.instance.GUIDisable.GetComponent<Collider>().enabled)
        {
            yield return null;
        }
		TournamentGarageMgr.instance.GUIDisable.GetComponent<Collider>().enabled = true;
		//make black
		Holoville.HOTween.HOTween.To(_cover, 0.5f, new Holoville.HOTween.TweenParms().Prop("color", new Color(0f, 0f, 0f, 0.8f)).Ease(Holoville.HOTween.EaseType.EaseOutSine));
		Debug.LogError("ALEX");
		UISprite sprite = GameObject.Find("StoreButtonArrow").GetComponent<UISprite>();
        sprite.enabled = true;
        StartCoroutine(WaitForShopOpen());
    }
    /// <summary>
    /// Polls until the store opens, then hides the arrow, starts watching for the close, removes
    /// the input block and clears the cover over 0.5 s.
    /// </summary>
    IEnumerator WaitForShopOpen()
    {
        while (!Store.instance.StoreOpen)
        {
            yield return null;
        }
		Debug.LogError("  Store Open");
		UISprite sprite = GameObject.Find("StoreButtonArrow").GetComponent<UISprite>();
        sprite.enabled = false;
        StartCoroutine(WaitForShopClose());
		TournamentGarageMgr.instance.GUIDisable.GetComponent<Collider>().enabled = false;
		Holoville.HOTween.HOTween.To(_cover, 0.5f, new Holoville.HOTween.TweenParms().Prop("color", new Color(0f, 0f, 0f, 0f)).Ease(Holoville.HOTween.EaseType.EaseOutSine));
    }

    /// <summary>
    /// Once the store closes, shows the follow-up set with follow-up 0, so the chain does not
    /// repeat.
    /// </summary>
    IEnumerator WaitForShopClose()
    {
        while (Store.instance.StoreOpen)
        {
            yield return null;
        }
		Debug.LogError("  Store Closed");
		TournamentGarageMgr.instance._MultiMessage.Show(CareerMgr.instance.SECOND_CHALLENGE_WON_2,0);

    }
    /// <summary>
    /// Waits 0.1 s, then polls each frame until the controls screen reports Closed.
    /// </summary>
    IEnumerator WaitForControlsDone()
    {
        yield return new WaitForSeconds(0.1f);
        while (ControlOptionsIOS.instance._state != ControlOptionsIOS.state.Closed)
        {
            yield return null;
        }
		Debug.LogError("ALEX");
    }
	
	private void ProcessSpecialStage2()
	{
		DDebugger.LogError("Needs limp");
	}

    /// <summary>
    /// Polls each frame until the popup reaches Closed.
    /// </summary>
    IEnumerator ReShow()
    {
		while (_state != state.Closed) {
			yield return null;
		}
    }
	
	/// <summary>
	/// If a challenge is open, waits 1 s and goes back one level. In every case it then highlights
	/// the car menu and disables the stats, challenges and tournaments buttons.
	/// </summary>
	private IEnumerator backAfter()
	{
		DDebugger.LogError("backAfter");
		if (TournamentGarageMgr.instance._MenuState == TournamentGarageMgr.MenuState.ChallengeOpen)
		{
            yield return new WaitForSeconds(1.0f);
            TournamentGarageMgr.instance.BackButtonCallBack();
		}
		TournamentGarageMgr.instance._MenuButtons.CarMenu.HighLight();
		TournamentGarageMgr.instance._MenuButtons.StatsMenu.Disable();
		TournamentGarageMgr.instance._MenuButtons.ChallengesMenu.Disable();
		TournamentGarageMgr.instance._MenuButtons.TournamentsMenu.Disable();
    }

    /// <summary>
    /// Presses back three times, 0.8 s apart. After the first two it also waits while MenuBusy, so
    /// it takes at least 2.4 s before the back button is hidden.
    /// </summary>
    private IEnumerator backAfterMainMenu()
    {
        DDebugger.LogError("backAfter");
        TournamentGarageMgr.instance.BackButtonCallBack();
        yield return new WaitForSeconds(0.8f);
        while (TournamentGarageMgr.instance.MenuBusy)
        {
            yield return null;
        }
        TournamentGarageMgr.instance.BackButtonCallBack();
        yield return new WaitForSeconds(0.8f);
        while (TournamentGarageMgr.instance.MenuBusy)
        {
            yield return null;
        }
        TournamentGarageMgr.instance.BackButtonCallBack();
        yield return new WaitForSeconds(0.8f);
        TournamentGarageMgr.instance.HideBackButton();
    }

	void updateInfo()
	{
    }
    void OnOff(GameObject obj, bool active)
    {
    }
	/// <summary>
	/// Set only by waitAndHide.
	/// </summary>
	public bool hidden;

	/// <summary>
	/// Sets hidden after the given delay, without moving or closing anything itself.
	/// </summary>
	IEnumerator waitAndHide(float delay)
	{
		yield return new WaitForSeconds(delay);
		hidden = true;
	}
}
