/*
 * Runs the in-game shop. It registers Unibiller purchase callbacks, builds a scrolling list of
 * item cards for one of five categories chosen by loadList, and animates the store in and out with
 * HOTween sequences. updateStore is the core: it fades HookPanel out, destroys the old cards,
 * filters Unibiller's items against the category's SR2StoreItem array, instantiates and fills new
 * cards, then fades back in and clears swapping. Buy locks input through MenuButton.DisableAll,
 * and the purchase callbacks and Renable release it; a successful purchase also sets UpdateNow so
 * LateUpdate rebuilds the list. The ad methods show reward videos, set one of three static reward
 * flags, and share showAdCount as a cap.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;

/// <summary>
/// Persists across scenes and exposes itself through the static instance, so other objects reach
/// the shop as Store.instance.
/// </summary>
public class Store : MonoBehaviour 
{
	public GameObject CoverGo;
	public Transform MainStoreTrans;
	
	public Camera StoreCamera;
	
	/// <summary>
	/// The cover's fade-in completing is what turns the other cameras off, and its fade-out
	/// starting turns them back on.
	/// </summary>
	public UIPanel coversPanel;		//0-1	1-0
	
	public UIPanel HookPanel;

	public UIPanel BackButtonPanel;
	public UIPanel RestoreButtonPanel;
							   
	public UIDraggablePanel dragPanel;	
	
	
	public Transform backButton;		//left   right
	public Transform restoreButton;		//left   right
	
	/// <summary>
	/// Mirrors the persisted "IAPDONE" key: loaded in Awake and set to 1, both here and in DData,
	/// after any successful purchase.
	/// </summary>
	public int IAPDONE  = 0 ;	
	/// <summary>
	/// Set by onPurchased and consumed once by LateUpdate, which then starts a single updateStore
	/// rebuild.
	/// </summary>
	bool UpdateNow = false;
	
	public Transform ItemsHook;	//Holds items to show
	
	public UITable ItemsHookTable;
	public GameObject storeItemGo;
	public SR2StoreItem[] 	CoinItems;
	public SR2StoreItem[] 	GoldItems;
	public SR2StoreItem[] 	H2HItems;
	public SR2StoreItem[] 	ExtraItems;
	public SR2StoreItem[] 	FreeItems;
	
	/// <summary>
	/// Category index read by updateStore: 0 coins, 1 gold, 2 H2H, 3 extras, 4 free; any other
	/// value matches nothing and yields an empty list.
	/// </summary>
	int loadList = 0;
	
	public MenuButton CoinsButton;
	public MenuButton GoldButton;
	public MenuButton H2HButton;
	public MenuButton ExtrasButton;
	
	/// <summary>
	/// True while a tab-triggered rebuild runs, so the Show* tab methods ignore clicks until
	/// updateStore finishes; ShowStore and LateUpdate start rebuilds without checking it.
	/// </summary>
	bool swapping = false;

	/// <summary>
	/// The current open or close animation; it is killed before a new one is built so an opening
	/// and a closing tween never drive the same transforms at once.
	/// </summary>
	Sequence sequence;
	
	public bool StoreOpen = false;
	
	List<Camera> cameraList = new List<Camera>();
    #region Singleton
	
    /// <summary>
    /// Assigned in Awake, so if several Store objects wake, the last one is the instance.
    /// </summary>
    public static Store instance = null;
	

	/// <summary>
	/// Parks everything at its closed position (store at x=2000, back button at x=-200, restore
	/// button at x=200). These match the targets of the close tweens in BackButtonCallBack, so
	/// opening and closing always move between these points and zero.
	/// </summary>
	void Awake()  
	{
        instance = this;
        DontDestroyOnLoad(gameObject);		
		MainStoreTrans.localPosition = Vector3.right * 2000;
		coversPanel.alpha = 0f;
		backButton.localPosition = Vector3.left * 200;
		restoreButton.localPosition = Vector3.right * 200;
		CoverGo.SetActive(false);
		IAPDONE = DData.GetInt("IAPDONE");
	}
	
	/// <summary>
	/// Handlers are subscribed before Unibiller.Initialise so the ready callback and later purchase
	/// results are not missed; the panels stay disabled until ShowStore enables them.
	/// </summary>
	void Start()
	{
		if(Resources.Load("unibillInventory") == null)
		{
			DDebugger.LogError("You must define your purchasable inventory within the inventory editor!");
		}


		Unibiller.onBillerReady += onBillerReady;
		Unibiller.onTransactionsRestored += onTransactionsRestored;
		Unibiller.onPurchaseCancelled += onCancelled;
		Unibiller.onPurchaseFailed += onFailed;
		Unibiller.onPurchaseComplete += onPurchased;
		Unibiller.Initialise();
		
		HookPanel.enabled = false;
		
		coversPanel.enabled = false;
		BackButtonPanel.enabled = false;
		RestoreButtonPanel.enabled = false;
		dragPanel.enabled = false;
		
	}
	
	void onBillerReady(UnibillState state)
	{
		DDebugger.Log("onBillerReady:" +  state);
	}
	
	/// <summary>
	/// Only a successful restore produces a log and alert; a failed restore is silently ignored.
	/// </summary>
	void onTransactionsRestored (bool success){

		if(success)
		{		
			DDebugger.Log ("Transactions restored.");
			Tracker.TimedEvent("Store - Transactions Restored Success");
			Alert.PopAlertBox("STORE", Language.Get("RESTORED", "IAP"));
		}
	}

	/// <summary>
	/// Marks the player as having bought something, refreshes the cash display and, for item IDs
	/// containing "Boost", the boost gauge, then schedules a list rebuild so purchase-dependent
	/// cards update.
	/// </summary>
	void onPurchased(PurchasableItem item){
		
		Alert.PopAlertBox("STORE", item.localizedTitle +" "+ Language.Get("SUCCESS", "IAP"));
		DDebugger.Log("Purchase OK: " + item.Id);
		DDebugger.Log(string.Format("{0} has now been purchased {1} times.", item.name, Unibiller.GetPurchaseCount(item)));

		DData.SetInt("IAPDONE", 1);
		IAPDONE = 1;
			
		if(CashButton.instance)
		{
			CashButton.instance.ChangeTotalCash(true, true, true, true, 0.5f);
		}
		
		if(item.Id.Contains("Boost"))
		{
			GameObject boostGo = GameObject.Find("BoostMenuGauge");
			if(boostGo)
			{
				MenuBoostGauge boostGauge = boostGo.GetComponent<MenuBoostGauge>();
				boostGauge.Refresh();
			}
		}
		
		Tracker.TimedEvent("Store Buy Success - All");
		Tracker.TimedEvent("Store Buy Success - "+ item.Id);
		
		
		// The rebuild is deferred to LateUpdate rather than started here; it picks up new purchase
		// counts, for example turning an owned non-consumable into a disabled "PURCHASED" card.
		UpdateNow = true;
		// Releases the input lock and cover that Buy set, after a short delay.
		StartCoroutine(Renable());
		
	}
	
	void LateUpdate ()
	{
		if(UpdateNow)
		{

			UpdateNow = false;
			StartCoroutine(updateStore());
		}
	}
	
	/// <summary>
	/// Undoes the lock from Buy immediately and again through Renable 0.1 s later.
	/// </summary>
	void onCancelled(PurchasableItem item){
		DDebugger.Log("Purchase cancelled: " + item.Id);
		Alert.PopAlertBox("STORE", item.localizedTitle +" "+ Language.Get("CANCELLED", "IAP"));
		Tracker.TimedEvent("Store Buy Cancelled - All");
		Tracker.TimedEvent("Store Buy Cancelled - "+ item.Id);
		
		MenuButton.DisableAll = false;
		CoverGo.SetActive(false);
		
		Handheld.StopActivityIndicator();
		
		StartCoroutine(Renable());
	}
	
	void onFailed(PurchasableItem item){
		DDebugger.Log("Purchase failed: " + item.Id);
		Alert.PopAlertBox("STORE", item.localizedTitle +" "+ Language.Get("FAILED", "IAP"));
		Tracker.TimedEvent("Store Buy Failed - All");
		Tracker.TimedEvent("Store Buy Failed - "+ item.Id);
		
		MenuButton.DisableAll = false;
		CoverGo.SetActive(false);
		
		Handheld.StopActivityIndicator();
		StartCoroutine(Renable());
	}
	
	/// <summary>
	/// Shared cleanup for every purchase outcome: waits 0.1 s, then clears MenuButton.DisableAll,
	/// hides the cover and stops the activity indicator.
	/// </summary>
	IEnumerator Renable()
	{
		DDebugger.Log("Renable : ");
		yield return new WaitForSeconds(0.1f);
		DDebugger.Log("Renable Renable Now: ");
		MenuButton.DisableAll = false;
		CoverGo.SetActive(false);
		Handheld.StopActivityIndicator();
	}
	
	/// <summary>
	/// Each tab method follows the same pattern: refuse while a rebuild runs, set loadList, start
	/// updateStore, then highlight only its own tab button.
	/// </summary>
	void ShowCoins()
	{
		
		if(swapping)
		{
			return;
		}
		swapping = true;
		
		DDebugger.Log("ShowCoins");
		loadList = 0;
		
		StartCoroutine(updateStore());
		CoinsButton.HighLight();
		GoldButton.UnHighLight();
		H2HButton.UnHighLight();
		ExtrasButton.UnHighLight();
		
		Tracker.TimedEvent("Store - Coins");
		
	}
	
	void ShowGBs()
	{
		if(swapping)
		{
			return;
		}
		swapping = true;
		
		DDebugger.Log("ShowGBs");
		loadList = 1;
		
		StartCoroutine(updateStore());
		CoinsButton.UnHighLight();
		GoldButton.HighLight();
		H2HButton.UnHighLight();
		ExtrasButton.UnHighLight();
		
		Tracker.TimedEvent("Store - Balls");
	}
	
	void ShowH2H()
	{
		if(swapping)
		{
			return;
		}
		swapping = true;
		

		DDebugger.Log("ShowH2H");
		loadList = 2;
		StartCoroutine(updateStore());
		CoinsButton.UnHighLight();
		GoldButton.UnHighLight();
		H2HButton.HighLight();
		ExtrasButton.UnHighLight();
		
		Tracker.TimedEvent("Store - H2H");
		
	}
	
	void ShowExtras()
	{
		if(swapping)
		{
			return;
		}
		swapping = true;
		
		DDebugger.Log("ShowExtras");
		loadList = 3;
		StartCoroutine(updateStore());
		CoinsButton.UnHighLight();
		GoldButton.UnHighLight();
		H2HButton.UnHighLight();
		ExtrasButton.HighLight();
		
		Tracker.TimedEvent("Store - Show Extras");
	}
	
	/// <summary>
	/// Unlike the other tabs, no button is highlighted here; all four are unhighlighted.
	/// </summary>
	void ShowFree()
	{
		if(swapping)
		{
			return;
		}
		swapping = true;
		
		DDebugger.Log("ShowFree");
		loadList = 4;
		StartCoroutine(updateStore());
		CoinsButton.UnHighLight();
		GoldButton.UnHighLight();
		H2HButton.UnHighLight();
		ExtrasButton.UnHighLight();
		
		Tracker.TimedEvent("Store - Show Free");
	}
	
	/// <summary>
	/// Takes about 0.8 s plus two frames: a 0.4 s fade-out, the clear, the build, then a 0.4 s
	/// fade-in.
	/// </summary>
	IEnumerator updateStore()
	{
		
		HOTween.To(HookPanel, 0.4f, new TweenParms().Prop("alpha", 0).Ease(EaseType.Linear));
		
		yield return new WaitForSeconds(0.4f);
		//destroy old
		int i=0;
		// Unity's Destroy takes effect at the end of the frame, so childCount stays the same
		// during this loop and the index visits every old child.
		while( i < ItemsHook.childCount )
		{
			Destroy(ItemsHook.GetChild(i).gameObject);
			i++;
		}
		
		//ItemsHook
		
		ItemsHook.parent.localPosition = new Vector3(0, -28 , 20);
		// The clip window is 890 wide and centred, so placing the hook at x=-445 (half of 890)
		// puts the first card at the left edge of the visible area.
		ItemsHook.parent.GetComponent<UIPanel>().clipRange = new Vector4(0, 0, 890, 361);
		// A leftover SpringPanel from an earlier drag would keep pulling the panel toward its old
		// target, so it is removed after the reset position is set.
		SpringPanel spri = ItemsHook.parent.GetComponent<SpringPanel>();
		if(spri)
		{
			Destroy(spri);
		}
		ItemsHook.localPosition = new Vector3(-445,0,0);
		
		// Waiting one frame lets the destroyed cards actually disappear before new ones are
		// parented to the hook.
		yield return new WaitForEndOfFrame();
		
		
		int count = 0;
		int added = 0;
		// Cards come out in Unibiller's item order. For categories 0 to 3, an item is kept only if
		// its Id matches an entry in the category array.
		foreach(PurchasableItem item in Unibiller.AllPurchasableItems)
		{
			bool found = false;		
			SR2StoreItem tempSR2Item = null;
			
			switch(loadList)
			{
			case 0:
				foreach(SR2StoreItem sr2Item in CoinItems)
				{
					if(sr2Item.id == item.Id)
					{
						found =true;
						tempSR2Item = sr2Item;
						break;
					}
				}
				break;
			case 1:
				foreach(SR2StoreItem sr2Item in GoldItems)
				{
					if(sr2Item.id == item.Id)
					{
						found =true;
						tempSR2Item = sr2Item;
						break;
					}
				}
				break;
			case 2:
				foreach(SR2StoreItem sr2Item in H2HItems)
				{
					if(sr2Item.id == item.Id)
					{
						found =true;
						tempSR2Item = sr2Item;
						break;
					}
				}
				break;
			case 3:
				foreach(SR2StoreItem sr2Item in ExtraItems)
				{
					if(sr2Item.id == item.Id)
					{
						found =true;
						tempSR2Item = sr2Item;
						break;
					}
				}
				break;
				
			// Free items are not matched by Id; each Unibiller item simply takes the next
			// FreeItems entry. With 3 free entries and 10 Unibiller items, the first three
			// iterations take entries 0, 1 and 2, the rest are skipped, and each card gets the Id
			// of the Unibiller item at that position.
			case 4:
				if(count > FreeItems.Length -1)
				{
					found = false;
				}
				else
				{
					tempSR2Item = FreeItems[count];
					found =true;
					count++;
				}
				break;
			}
			
			if(!found)
			{
				continue;
			}
			
			// Items flagged noAndroid are never shown by this code.
			if(tempSR2Item.noAndroid)
			{
				continue;
			}
			
			// Items with a prerequisite stay hidden until mustByFirstID has been bought at least
			// once.
			if(tempSR2Item.mustByFirst)
			{
				if(Unibiller.GetPurchaseCount(tempSR2Item.mustByFirstID) <= 0)
				{
					continue;
				}
			}
			
			// An empty ID means no hide condition; otherwise the item disappears once either
			// listed ID has been bought.
			if(tempSR2Item.hideIfBoughtID1 != string.Empty)
			{
				if(Unibiller.GetPurchaseCount(tempSR2Item.hideIfBoughtID1) > 0)
				{
					continue;
				}
			}
			
			if(tempSR2Item.hideIfBoughtID2 != string.Empty)
			{
				if(Unibiller.GetPurchaseCount(tempSR2Item.hideIfBoughtID2) > 0)
				{
					continue;
				}
			}
			
			GameObject newGo = Instantiate(storeItemGo) as GameObject;
			DDebugger.Log("ADD "+ tempSR2Item.textureID);
			newGo.SetActive(true);
			// Prefixes the instantiated name with MenuOrder and a running index, for example
			// MenuOrder 3 as the first card added gives "3_0" followed by the instance name.
			newGo.name = tempSR2Item.MenuOrder.ToString() +"_"+ added.ToString() + newGo.name;
			added++;
			Transform newTrans = newGo.transform;
			// Scale is reset after reparenting so the card keeps unit scale under the hook.
			newTrans.parent = ItemsHook;
			newTrans.localScale = Vector3.one;
			
			StoreItem newStoreItem = newGo.GetComponent<StoreItem>();
			MenuButton newMenuButton = newGo.GetComponent<MenuButton>();
			
			// Special cards route both the card click and its "BuyButton" child to specialFunction
			// instead of a purchase, hide the badges and show "FREE" as the price.
			if(tempSR2Item.special)
			{
				newGo.name = tempSR2Item.MenuOrder.ToString() +"_"+tempSR2Item.textureID;
				newMenuButton._MenuButtonMessage.Function = tempSR2Item.specialFunction;
				
				// Reuses i from the destroy loop; it is reset here and not read afterwards.
				for(i=0; i < newGo.transform.childCount; i++)
				{
					if(newGo.transform.GetChild(i).name == "BuyButton")
					{
						MenuButton tempMenuButton = newGo.transform.GetChild(i).GetComponent<MenuButton>();
						tempMenuButton._MenuButtonMessage.Function = tempSR2Item.specialFunction;
					}
				}
								
				if(tempSR2Item.balls)
				{
					newStoreItem.titleLabel.text = string.Empty;
					newStoreItem.titleLabel2.text = "x" + tempSR2Item.stringValue;
					newStoreItem.extraTitleSprite.repositionNow = true;
				}
				else if(tempSR2Item.coin)
				{
					newStoreItem.titleLabel.text = string.Empty;
					newStoreItem.titleLabel2.text = "x" + tempSR2Item.stringValue;
					newStoreItem.currencySprite.spriteName = "Coin";
					newStoreItem.extraTitleSprite.repositionNow = true;
				}
				else
				{
					newStoreItem.titleLabel.text = string.Empty;
					newStoreItem.titleLabel2.text = string.Empty;
					newStoreItem.currencySprite.gameObject.SetActive(false);
					newStoreItem.extraTitleSprite.repositionNow = true;
				}
							
				newStoreItem.PopularGo.SetActive(false);
	   			newStoreItem.BestValueGo.SetActive(false);
				newStoreItem.priceLabel.text = "FREE";
			}
			else
			{
				if(tempSR2Item.balls)
				{
					newStoreItem.titleLabel.text = string.Empty;
					newStoreItem.titleLabel2.text ="x"+ tempSR2Item.stringValue;
					newStoreItem.extraTitleSprite.repositionNow = true;
				}
				else if(tempSR2Item.coin)
				{
					newStoreItem.titleLabel.text = string.Empty;
					newStoreItem.titleLabel2.text = "x" + tempSR2Item.stringValue;
					newStoreItem.currencySprite.spriteName = "Coin";
					newStoreItem.extraTitleSprite.repositionNow = true;
				}
				else
				{				   
					// Plain items hide the currency display and show the store title cut at the
					// first '(', so "Big Pack (Game)" becomes "Big Pack "; a title without '(' is
					// kept whole.
					newStoreItem.currencyDisplayGo.SetActive(false);
					string title = item.localizedTitle;
					string[] split = item.localizedTitle.Split('(');
					
					
					title = split[0];
				   	newStoreItem.titleLabel.text = title;
				}
				    
				// Full title and description are kept on the card; Info shows the description.
				newStoreItem.title = item.localizedTitle;
				newStoreItem.Description = item.localizedDescription;
				
					
				if(tempSR2Item.mostPopular)
				{
					newStoreItem.PopularGo.SetActive(true);
				}
				else
				{
					newStoreItem.PopularGo.SetActive(false);
				}
				
				if(tempSR2Item.bestValue)
				{
					newStoreItem.BestValueGo.SetActive(true);
				}
				else
				{
					newStoreItem.BestValueGo.SetActive(false);
				}
				
				// A non-consumable already owned shows the localized "PURCHASED" text and a
				// disabled buy button; everything else shows the store's localized price.
				if(item.PurchaseType == PurchaseType.NonConsumable)
				{
					if(Unibiller.GetPurchaseCount(item) > 0)
					{
						newStoreItem.priceLabel.text= Language.Get("PURCHASED", "MAIN_MENU");
						newStoreItem.buyButton.Disable();
					}
					else
					{
						newStoreItem.priceLabel.text = item.localizedPriceString;
					}
				}
				else
				{
					newStoreItem.priceLabel.text = item.localizedPriceString;
				}
			}
			
			string textureString = string.Empty;
			// Card art is loaded from a Resources path of the form "Store/<textureID>".
			textureString = "Store/"+ tempSR2Item.textureID;
			newStoreItem.texture.mainTexture = Resources.Load(textureString) as Texture2D;			
			// Buy later reads this ID from the card to start the purchase.
			newStoreItem.itemID = item.Id;		
		}
		
		// The table is repositioned once after all cards are added, and one frame passes so the
		// layout is applied before the fade-in.
		ItemsHookTable.repositionNow = true;
		yield return new WaitForEndOfFrame();	
		HOTween.To(HookPanel, 0.4f, new TweenParms().Prop("alpha", 1).Ease(EaseType.Linear));	
		
		yield return new WaitForSeconds(0.4f);	
		// The only place swapping is cleared, so the tabs unlock only after the full fade-in.
		swapping = false;	
	}
	
	/// <summary>
	/// Public entry for opening the store on a category; tracking events exist only for categories
	/// 0 to 3.
	/// </summary>
	public void ShowStore(int _loadList)
	{
		loadList = _loadList;
		StartCoroutine(updateStore());
		
		switch (loadList)
		{
			case 0:
				Tracker.TimedEvent("StoreOpen - Coins");
				break;
			case 1:
				Tracker.TimedEvent("StoreOpen - Gold");
				break;
			case 2:
				Tracker.TimedEvent("StoreOpen - H2H");
				break;
			case 3:
				Tracker.TimedEvent("StoreOpen - Extras");
				break;
		}
		
		HookPanel.enabled = true;
		
		coversPanel.enabled = true;
		BackButtonPanel.enabled = true;
		RestoreButtonPanel.enabled = true;
		dragPanel.enabled = true;
								
		if(loadList == 0)
		{
			CoinsButton.HighLight();
		}
		else
		{
			CoinsButton.UnHighLight();
		}
		
		if(loadList == 1)
		{
			GoldButton.HighLight();
		}
		else
		{
			GoldButton.UnHighLight();
		}
		
		if(loadList == 2)
		{
			H2HButton.HighLight();
		}
		else
		{
			H2HButton.UnHighLight();
		}
		
		if(loadList == 3)
		{
			ExtrasButton.HighLight();
		}
		else
		{
			ExtrasButton.UnHighLight();
		}

		if(sequence != null)
		{
			sequence.Kill();
		}
		
		sequence = new Sequence(new SequenceParms());
		
		if(TournamentGarageMgr.instance)
		{
			TournamentGarageMgr.instance.DisableTouch();
		}
		
		// Timeline: the cover fades in over 0 to 0.5 s and then turns the other cameras off; the
		// store slides in from 0.5 to 1.5 s, and both buttons from 0.75 to 1.75 s.
		sequence.Insert(0, HOTween.To(coversPanel, 0.5f, new TweenParms()
		                                                 .Prop("alpha", 1f)
		                                                 .OnComplete(DisableOtherCameras)
		                                                 ));         
		sequence.Insert(0.5f, HOTween.To(MainStoreTrans, 1f, new TweenParms()
		                             .Prop("localPosition", Vector3.zero)
		                             .Ease(EaseType.EaseOutExpo)
												 ));
		
		sequence.Insert(0.75f, HOTween.To(backButton, 1f, new TweenParms()
		                            .Prop("localPosition", Vector3.zero)
		                            .Ease(EaseType.EaseOutExpo)
											 ));
				
		sequence.Insert(0.75f, HOTween.To(restoreButton, 1f, new TweenParms()
		                            .Prop("localPosition", Vector3.zero)
		                            .Ease(EaseType.EaseOutExpo)
											 ));
		
		sequence.Play();
		
		StoreOpen = true;
	}
	
	/// <summary>
	/// The result arrives asynchronously through onTransactionsRestored.
	/// </summary>
	public void RestoreButtonCallBack()
	{
		DDebugger.Log("RestoreButtonCallBack store");
		Unibiller.restoreTransactions ();
	}
	
	/// <summary>
	/// Closing slides the store and buttons out over 0 to 0.5 s, then fades the cover from 0.5 to
	/// 1.25 s. The fade re-enables the other cameras as it starts and calls SetClosed as it ends.
	/// The branches differ only in which result screens are asked to show again.
	/// </summary>
	public void BackButtonCallBack()
	{
		DDebugger.Log("BackButtonCallBack store");
		if(sequence != null)
		{
			sequence.Kill();
		}
		
		sequence = new Sequence(new SequenceParms());
		
		if(TournamentGarageMgr.instance)
		{
			TournamentGarageMgr.instance.DisableTouch();
			
			sequence.Insert(0.5f, HOTween.To(coversPanel, 0.75f, new TweenParms()
			                                                     .Prop("alpha", 0f)
			                                                     .OnStart(EnableOtherCameras)
			                                                     .OnComplete(SetClosed)
			                                                     ));
		}
		else
		{
			bool challenge= false;
			// Screens are located by their instantiated clone names; if one is found, only that
			// challenge board is reshown.
			GameObject challengeGo = GameObject.Find("ChallengeScoreBoard(Clone)");
			if(challengeGo)
			{
				ChallengeScoreBoard board = challengeGo.GetComponent<ChallengeScoreBoard>();
				board.ReShow();
				challenge = true;
				
				// In the challenge branch the fade also calls EnableOtherCameras on start.
				sequence.Insert(0.5f, HOTween.To(coversPanel, 0.75f, new TweenParms()
				                                                     .Prop("alpha", 0f)
				                                                     .OnStart(EnableOtherCameras)
				                                                     .OnComplete(SetClosed)
				                                                     ));
			}
			if(!challenge)
			{
				sequence.Insert(0.5f, HOTween.To(coversPanel, 0.75f, new TweenParms()
				                                                     .Prop("alpha", 0f)
				                                                     .OnStart(EnableOtherCameras)
				                                                     .OnComplete(SetClosed)
				                                                     ));
				
				GameObject matchGo = GameObject.Find("MatchResultsCard(Clone)");
				if(matchGo)
				{
					MatchResultsCard card = matchGo.GetComponent<MatchResultsCard>();
					card.Reshow();
				}
				
				GameObject scoreGo = GameObject.Find("ScoreBoardText(Clone)");
				if(scoreGo)
				{
					ScoreBoardText board = scoreGo.GetComponent<ScoreBoardText>();
					board.ReShow();
				}
			}
			
		}
		
		sequence.Insert(0, HOTween.To(MainStoreTrans, 0.5f, new TweenParms()
		                             .Prop("localPosition", Vector3.right * 2000)
		                             .Ease(EaseType.EaseInExpo)
												 ));
		
		sequence.Insert(0, HOTween.To(backButton, 0.5f, new TweenParms()
		                            .Prop("localPosition", Vector3.left *200)
		                            .Ease(EaseType.EaseInExpo)
											 ));
		
		sequence.Insert(0, HOTween.To(restoreButton, 0.5f, new TweenParms()
		                            .Prop("localPosition", Vector3.right *200)
		                            .Ease(EaseType.EaseInExpo)
											 ));
		
		sequence.Play();
		
		
		
					 
	}
		
	/// <summary>
	/// Returns to the state Start left: panels disabled, garage touch restored and StoreOpen
	/// cleared.
	/// </summary>
	void SetClosed()
	{
		
		if(TournamentGarageMgr.instance)
		{
			TournamentGarageMgr.instance.EnableTouch();
		}			
		StoreOpen = false;
		
		HookPanel.enabled = false;
		
		coversPanel.enabled = false;
		BackButtonPanel.enabled = false;
		RestoreButtonPanel.enabled = false;
		dragPanel.enabled = false;
	}
	
	/// <summary>
	/// Runs while the cover is fully opaque; it turns off the camera tagged MainCamera and, in the
	/// tournament garage scene, the GUICamera too, leaving the store's own camera to render.
	/// </summary>
	void DisableOtherCameras()
	{
		GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
		if(go)
		{
			go.camera.enabled = false;
		}
		
		if(Application.loadedLevel == TournamentGarageMgr.SceneNumber)
		{
			go = GameObject.Find("GUICamera");
			if(go)
			{
				go.camera.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Exact reverse of DisableOtherCameras, called when the closing fade starts so the scene is
	/// visible as the cover clears.
	/// </summary>
	void EnableOtherCameras()
	{
		GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
		if(go)
		{
			go.camera.enabled = true;
		}
		if(Application.loadedLevel == TournamentGarageMgr.SceneNumber)
		{
			go = GameObject.Find("GUICamera");
			if(go)
			{
				go.camera.enabled = true;
			}
		}
	}
	
	#endregion
	
	
	/// <summary>
	/// go is the buy button, so the StoreItem is found on its parent card. Input stays locked and
	/// the activity indicator spins until a purchase callback or Renable releases them.
	/// </summary>
	void Buy(GameObject go)
	{
		DDebugger.Log(go.name, go);
		StoreItem tempItem = go.transform.parent.GetComponent<StoreItem>();
		
		Unibiller.initiatePurchase (tempItem.itemID);

		Tracker.TimedEvent("Store Buy - All");
		Tracker.TimedEvent("Store Buy - "+  tempItem.itemID);
		
		MenuButton.DisableAll = true;
		
		Handheld.StartActivityIndicator();
	}
	
	/// <summary>
	/// Unlike Buy, go here is the card itself.
	/// </summary>
	void Info(GameObject go)
	{
		DDebugger.Log(go.name, go);
		StoreItem tempItem = go.GetComponent<StoreItem>();
		
		DDebugger.Log("INFO");
		Alert.PopAlertBox("STORE",tempItem.Description);
		
		Tracker.TimedEvent("Store - All");
		Tracker.TimedEvent("Store Info - " +  tempItem.itemID);
	}
	
	
	public void TapJoy()
	{
		DDebugger.Log("TapJoy");
		TapjoyPluginAndroid.ShowOffers();
	}
	
	/// <summary>
	/// Shared by all three ad methods and isVideoAvaliable, and not reset in this class; because
	/// the object persists across scenes, the count carries over scene loads.
	/// </summary>
	int showAdCount = 0;
	
	
	/// <summary>
	/// Set true by adColony, with the other two reward flags cleared, so at most one reward kind is
	/// flagged after an ad is shown.
	/// </summary>
	public static bool adColonyForCash = false;
	
	/// <summary>
	/// V4VC is tried first and is not counted. Otherwise a zone video is shown only while
	/// showAdCount is under 2, so after two zone videos from any ad method this one logs "Shown To
	/// Many", while the balls and boost methods continue until 5.
	/// </summary>
	void adColony()
	{
		DDebugger.Log("adColony");
		if(AdColony.IsV4VCAvailable())
		{
			AdColony.ShowV4VC(false);
			DDebugger.Log("adColony show V4VC");
			
			// Music target volume is dropped to zero before the ad plays.
			MusicMgr.instance.adVolumeTarget = 0f;
			adColonyForBalls = false;
			adColonyForCash = true;
			adColonyForBoost = false;
		}
		else if(showAdCount < 2)
		{
			if(AdColony.IsVideoAvailable(AdColonyBasic.instance.zoneId2))
			{
				DDebugger.Log("adColony show zone2");
				MusicMgr.instance.adVolumeTarget = 0f;
				AdColony.ShowVideoAd(AdColonyBasic.instance.zoneId2);
				adColonyForBalls = false;
				adColonyForCash = true;
				adColonyForBoost = false;
				
				showAdCount++;
			}
			else if(AdColony.IsVideoAvailable(AdColonyBasic.instance.zoneId1))
			{
				DDebugger.Log("adColony show zone1");
				
				MusicMgr.instance.adVolumeTarget = 0f;
				AdColony.ShowVideoAd(AdColonyBasic.instance.zoneId1);
				adColonyForBalls = false;
				adColonyForCash = true;
				adColonyForBoost = false;
				
				showAdCount++;
			}
		}
		else
		{
			DDebugger.LogError("Shown To Many");
		}
	}
	
	/// <summary>
	/// Set true by adColonyBalls, with the cash and boost flags cleared.
	/// </summary>
	public static bool adColonyForBalls = false;
	
	/// <summary>
	/// Same flow as adColony, but with a cap of 5 zone videos and flagging the balls reward.
	/// </summary>
	public void adColonyBalls()
	{
		DDebugger.Log("adColonyBalls");
		if(AdColony.IsV4VCAvailable())
		{
			AdColony.ShowV4VC(false);
			DDebugger.Log("adColony Balls show V4VC");
			MusicMgr.instance.adVolumeTarget = 0f;
			adColonyForBalls = true;
			adColonyForCash = false;
			adColonyForBoost = false;
		}
		else if(showAdCount < 5)
		{
			if(AdColony.IsVideoAvailable(AdColonyBasic.instance.zoneId2))
			{
				DDebugger.Log("adColony Balls show zone 2");
				
				MusicMgr.instance.adVolumeTarget = 0f;
				AdColony.ShowVideoAd(AdColonyBasic.instance.zoneId2);
				adColonyForBalls = true;
				adColonyForCash = false;
				adColonyForBoost = false;
				
				showAdCount++;
			}
			else if(AdColony.IsVideoAvailable(AdColonyBasic.instance.zoneId1))
			{
				DDebugger.Log("adColony Balls show zone 1");
			
				MusicMgr.instance.adVolumeTarget = 0f;
				AdColony.ShowVideoAd(AdColonyBasic.instance.zoneId1);
				adColonyForBalls = true;
				adColonyForCash = false;
				adColonyForBoost = false;
				showAdCount++;
			}
		}
		else
		{
			DDebugger.LogError("Shown To Many");
		}
	}
	
	/// <summary>
	/// Applies the cap of 5 used by the balls and boost methods, not adColony's cap of 2, so it can
	/// report true when adColony would refuse.
	/// </summary>
	public bool isVideoAvaliable()
	{
		
		if(AdColony.IsV4VCAvailable())
		{
			Debug.Log("HAS V4VC");
			return true;
		}
		else if(showAdCount >= 5)
		{
			Debug.Log("showAdCount >= 5");
			return false;
		}
		else if(AdColony.IsVideoAvailable(AdColonyBasic.instance.zoneId2))
		{
			Debug.Log("HAS zone2");
			return true;
		}
		else if(AdColony.IsVideoAvailable(AdColonyBasic.instance.zoneId1))
		{
			Debug.Log("HAS zone1");
			return true;
		}
		
		Debug.Log("HAS Nothing");
		return false;
	}
	
	/// <summary>
	/// Set true by adColonyBoost, with the cash and balls flags cleared.
	/// </summary>
	public static bool adColonyForBoost = false;
	
	/// <summary>
	/// Same flow as adColonyBalls, including the shared cap of 5, but flagging the boost reward.
	/// </summary>
	public void adColonyBoost()
	{
		DDebugger.Log("adColonyBoost");
		if(AdColony.IsV4VCAvailable())
		{
			AdColony.ShowV4VC(false);
			DDebugger.Log("adColony Balls show V4VC");
			
			
			MusicMgr.instance.adVolumeTarget = 0f;
			adColonyForBalls = false;
			adColonyForCash = false;
			adColonyForBoost = true;
		}
		else if(showAdCount < 5)
		{
			if(AdColony.IsVideoAvailable(AdColonyBasic.instance.zoneId2))
			{
				DDebugger.Log("adColony Balls show zone 2");
				
				MusicMgr.instance.adVolumeTarget = 0f;
				AdColony.ShowVideoAd(AdColonyBasic.instance.zoneId2);
				adColonyForBalls = false;
				adColonyForCash = false;
				adColonyForBoost = true;
				
				showAdCount++;
			}
			else if(AdColony.IsVideoAvailable(AdColonyBasic.instance.zoneId1))
			{
				DDebugger.Log("adColony Balls show zone 1");
			
				MusicMgr.instance.adVolumeTarget = 0f;
				AdColony.ShowVideoAd(AdColonyBasic.instance.zoneId1);
				adColonyForBalls = false;
				adColonyForCash = false;
				adColonyForBoost = true;
				showAdCount++;
			}
		}
		else
		{
			DDebugger.LogError("Shown To Many");
		}
	}
	
	/// <summary>
	/// Shows the wall only when it reports ready; otherwise it does nothing beyond logging.
	/// </summary>
	void Chartboost()
	{
		Debug.Log("Chartboost");
		if(ChartboostMgr.WallReady())
		{
			ChartboostMgr.ShowWall();
		}
	}
}
