using UnityEngine;
using System.Collections;
using Holoville.HOTween;

/// <summary>
/// Main part of the garage scene's manager: the menu state and back button, the car shown on the
/// turntable, touch locking and the references to every garage panel. The car-dealer part is in
/// TournamentGarageMgr.cs.
/// </summary>
public partial class TournamentGarageMgr : MonoBehaviour
{
	public static TournamentGarageMgr instance;
	/// <summary>
	/// Target of the menu buttons built at run time.
	/// </summary>
	public static GameObject instanceGameObject;
	/// <summary>
	/// Build index of the garage scene (Menu_TournamentView), compared with Application.loadedLevel.
	/// </summary>
	public static int SceneNumber = 4;

	public enum MenuState
	{
		Main,
		H2HMain,
		CarsMenuOpen,
		CarsManFacOpen,
		BuyCarsOpen,
		BuyFirstCarsOpen,
		MyCarsOpen,
		ChallengeOpen,
		TournamentsCardOpen,
		TournamentsProcessingResults1,
		TournamentsCollectingTrophy,
		H2HSelectPaint1Car,
		H2HSelectPaint2Car,
		PaintOpen
	}
	public MenuState _MenuState = MenuState.Main;

	/// <summary>
	/// The car on the turntable, an index into UpgradeMgr.Cars. A car shown in the dealer or as a
	/// tournament opponent is not saved; SAVE keeps the player's choice.
	/// </summary>
	public int currentCarNumber;
	public int swapCarNumber;
	public bool destroy;
	public bool CarSpawnDone;
	/// <summary>
	/// True while a menu slides; handlers that start another slide are ignored until it clears.
	/// </summary>
	public bool MenuBusy;
	public bool backDisabled;
	public float RightOffSet = 2000f;
	public int CarListCount;

	public Transform manfactHook;
	public GameObject manfactButton;
	public Transform CarListHook;
	public Transform CarMenuTrans;
	public Transform ChallengesTrans;
	public Transform TournamentsCard;
	public Transform MainPanel;
	public Transform MainBar;
	public Transform BackTrans;
	public Transform SelectTrans;
	public UILabel SelectLabel;
	public Transform CarHook;
	/// <summary>
	/// A full-screen collider that swallows touches while it is enabled.
	/// </summary>
	public GameObject GUIDisable;
	public UIColorAnimator StandingsCover;
	public UIColorAnimator StandingsCoverVin;

	public CashButton _CashButton;
	public CarBuyMenu _CarBuyMenu;
	public CarSpecBar _CarSpecBar;
	public GarageCameraController _GarageCameraController;
	public ManufacturerLists _ManufacturerLists;
	public MultiMessage _MultiMessage;
	public GarageMessage _Message;
	public GarageMessageBox _GarageMessageBox;
	public TextureMakerNew _TextureMaker;
	public ButtonBlinkers _Blinkers;
	public MenuButtons _MenuButtons;
	public TrophyScreen _TrophyScreen;
	public TrophyMgr _TrophyMgr;
	public FIAApproved _FIAApproved;
	public TopBarTitle _TopBarTitle;
	public DisableList Menu_CareerMain;
	public TextEntryTeamName _TextEntryTeamName;

	private GameObject currentCar;
	private bool challengeGroupOpen;
	private Sequence backSequence;
	private Sequence mainBarSequence;
	private Sequence selectSequence;

	/// <summary>
	/// Prefab names by car number, as CarSpawner loads them.
	/// </summary>
	private static readonly string[] carPrefabs = {"Car_Rally_SR2", "Car_Limp_SR2", "Car_Buggy_SR2", "Car_Muscle_SR2", "Car_HotRod_SR2", "Car_Monster_SR2", "Car_Bug_SR2", "Car_Van_SR2", "Car_Truck_SR2", "Car_Coupe_SR2", "Car_Rally_Super_SR2", "Car_Van_Super_SR2", "Car_Muscle_Super_SR2", "Car_Coupe_Super_SR2"};

	void Awake()
	{
		instance = this;
		instanceGameObject = gameObject;
		currentCarNumber = DData.GetInt("currentCar");
		if(DData.GetInt("H2HMode") == 1)
			_MenuState = MenuState.H2HMain;
		BackTrans.localPosition = Vector3.left * 200f;
		SelectTrans.localPosition = Vector3.down * 180f;
	}

	void OnDestroy()
	{
		instance = null;
		instanceGameObject = null;
	}

	void Start()
	{
		swapCarNumber = currentCarNumber;
		SwapCarNow();
		if(_MenuState == MenuState.H2HMain)
			StartCoroutine(H2HStart());
	}

	public void SAVE()
	{
		DData.SetInt("currentCar", currentCarNumber);
	}

	#region Touch
	public void DisableTouch()
	{
		GUIDisable.collider.enabled = true;
	}

	public void EnableTouch()
	{
		GUIDisable.collider.enabled = false;
	}

	public void DisableTouchSpin()
	{
		_GarageCameraController.disableSpinCam = true;
	}
	#endregion

	#region Menus
	/// <summary>
	/// Opens the car menu from the main menu.
	/// </summary>
	private void CarMenu()
	{
		if(MenuBusy || _MenuState != MenuState.Main) return;
		_MenuState = MenuState.CarsMenuOpen;
		Menu_CareerMain.disableNow();
		HOTween.To(MainPanel, 0.4f, new TweenParms().Prop("localPosition", Vector3.left * RightOffSet).Ease(EaseType.EaseInExpo));
		HOTween.To(CarMenuTrans, 0.4f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutExpo).Delay(0.4f));
		StartCoroutine(menuBusyFor(0.8f, true));
	}

	/// <summary>
	/// Opens the upgrades of the current car's grade from the car menu, with the car's stats.
	/// </summary>
	private void UpgradeCar()
	{
		if(MenuBusy || _MenuState != MenuState.CarsMenuOpen) return;
		UpgradeMgr.instance._CarStatsPanel._CarUpgradeSetup = UpgradeMgr.instance.Cars[currentCarNumber].GetComponent<CarUpgradeSetup>();
		UpgradeMgr.instance._CarStatsPanel.Show();
		UpgradeMgr.instance.AddUpgradesNodesMenuAll(currentCarNumber, UpgradeMgr.instance.Cars[currentCarNumber].getSpec());
	}

	public void showChallenges()
	{
		if(MenuBusy || _MenuState != MenuState.Main) return;
		_MenuState = MenuState.ChallengeOpen;
		Menu_CareerMain.disableNow();
		HOTween.To(MainPanel, 0.4f, new TweenParms().Prop("localPosition", Vector3.left * RightOffSet).Ease(EaseType.EaseInExpo));
		HOTween.To(ChallengesTrans, 0.4f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutExpo).Delay(0.4f));
		ChallengeMgr.instance.openChallenges();
		StartCoroutine(menuBusyFor(0.8f, true));
	}

	public void ChallengeGroupOpen()
	{
		challengeGroupOpen = true;
	}

	/// <summary>
	/// The dealer's buttons fade in for about 1.4 s; the back button returns once they are in.
	/// </summary>
	private void Move2Dealer()
	{
		StartCoroutine(menuBusyFor(1.8f, true));
	}

	/// <summary>
	/// Steps back one menu level. The first-car shop, the trophy and the results have no way back.
	/// </summary>
	public void BackButtonCallBack()
	{
		if(MenuBusy || backDisabled) return;
		switch(_MenuState)
		{
			case MenuState.CarsMenuOpen:
				HOTween.To(CarMenuTrans, 0.4f, new TweenParms().Prop("localPosition", Vector3.right * RightOffSet).Ease(EaseType.EaseInExpo));
				BackToMain();
				break;
			case MenuState.CarsManFacOpen:
				for(int x=0; x<manfactHook.childCount; x++)
				{
					ManufacturerButton _ManufacturerButton = manfactHook.GetChild(x).GetComponent<ManufacturerButton>();
					_ManufacturerButton.collider.enabled = false;
					HOTween.To(_ManufacturerButton.texture, 0.4f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseInQuad));
				}
				UIDots.instance.hideDots();
				hideStandingsCover();
				_TopBarTitle.ChangeTitle(string.Empty);
				HOTween.To(CarMenuTrans, 0.4f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutExpo).Delay(0.4f));
				_MenuState = MenuState.CarsMenuOpen;
				StartCoroutine(menuBusyFor(0.8f, true));
				break;
			case MenuState.BuyCarsOpen:
				_CarBuyMenu.Hide();
				_GarageCameraController.SwitchToAnimation();
				_TopBarTitle.ChangeTitle("SELECT MANUFACTURE");
				// The cover hides the switch back to the player's own car.
				showStandingsCover(0f);
				swapCarNumber = DData.GetInt("currentCar");
				destroy = true;
				Invoke("SwapCarNow", 0.5f);
				for(int x=0; x<manfactHook.childCount; x++)
				{
					ManufacturerButton _ManufacturerButton = manfactHook.GetChild(x).GetComponent<ManufacturerButton>();
					_ManufacturerButton.collider.enabled = true;
					_ManufacturerButton.texture.transform.localScale = new Vector3(512f, 512f, 0f);
					HOTween.To(_ManufacturerButton.texture, 0.4f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInExpo).Delay(0.5f + (0.1f * x)));
				}
				UIDots.instance.changeDots(_ManufacturerLists.Manufacturers.Length-1-2);
				_MenuState = MenuState.CarsManFacOpen;
				StartCoroutine(menuBusyFor(1f, true));
				break;
			case MenuState.MyCarsOpen:
				MyCarsBack();
				break;
			case MenuState.ChallengeOpen:
				if(challengeGroupOpen)
				{
					// ChallengeMgr gives the back button back when its groups are in again.
					challengeGroupOpen = false;
					backDisabled = true;
					hideStandingsCover();
					ChallengeMgr.instance.BackToGroups();
				}
				else if(!ChallengeCardMgr.instance.CloseOpenCard())
				{
					HOTween.To(ChallengesTrans, 0.4f, new TweenParms().Prop("localPosition", Vector3.right * RightOffSet).Ease(EaseType.EaseInExpo));
					BackToMain();
				}
				break;
			case MenuState.TournamentsCardOpen:
				TournamentCard.instance.Hide();
				HOTween.To(TournamentsCard, 0.5f, new TweenParms().Prop("localPosition", Vector3.right * RightOffSet).Ease(EaseType.EaseOutExpo));
				// The card showed the opponent's car.
				swapCarNumber = DData.GetInt("currentCar");
				destroy = true;
				swapAfterFade();
				hideStandingsCover();
				ShowMainBar(0.5f);
				BackToMain();
				break;
			case MenuState.PaintOpen:
				HOTween.To(PaintTrans, 0.4f, new TweenParms().Prop("localPosition", Vector3.right * RightOffSet).Ease(EaseType.EaseInExpo));
				HOTween.To(CarMenuTrans, 0.4f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutExpo).Delay(0.4f));
				_MenuState = MenuState.CarsMenuOpen;
				StartCoroutine(menuBusyFor(0.8f, true));
				break;
			case MenuState.H2HMain:
			case MenuState.H2HSelectPaint1Car:
			case MenuState.H2HSelectPaint2Car:
				H2HBack();
				break;
		}
	}

	private void BackToMain()
	{
		_MenuState = MenuState.Main;
		HOTween.To(MainPanel, 0.4f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutExpo).Delay(0.4f));
		Menu_CareerMain.enableNow();
		HideBackButton();
		StartCoroutine(menuBusyFor(0.8f, false));
	}

	private IEnumerator menuBusyFor(float seconds, bool showBack)
	{
		MenuBusy = true;
		yield return new WaitForSeconds(seconds);
		MenuBusy = false;
		if(showBack)
			ShowBackButton(0f);
	}

	/// <summary>
	/// Slides one panel out to the left and the next one in, as the menu enters state.
	/// </summary>
	private void SlideMenu(Transform from, Transform to, MenuState state)
	{
		_MenuState = state;
		HOTween.To(from, 0.4f, new TweenParms().Prop("localPosition", Vector3.left * RightOffSet).Ease(EaseType.EaseInExpo));
		HOTween.To(to, 0.4f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutExpo).Delay(0.4f));
		StartCoroutine(menuBusyFor(0.8f, true));
	}

	/// <summary>
	/// The select button starts the challenge picked in the challenge menu, makes the car shown in
	/// MyCars the player's car, or closes the trophy screen once the prize is collected.
	/// </summary>
	public void SelectButtonCallBack()
	{
		switch(_MenuState)
		{
			case MenuState.ChallengeOpen:
				SelectChallenge(ChallengeMgr.instance._ChallengeGarageInfo._challenge);
				break;
			case MenuState.MyCarsOpen:
				currentCarNumber = swapCarNumber;
				SAVE();
				break;
			case MenuState.TournamentsCollectingTrophy:
				_TrophyScreen.Hide();
				_TrophyMgr.Hide();
				hideStandingsCover();
				ShowMainBar(0.5f);
				BackToMain();
				break;
		}
	}

	/// <summary>
	/// Sets up the match for the challenge with the current car and loads its stadium. The
	/// challenge menu opens again on return.
	/// </summary>
	public void SelectChallenge(Challenge challenge)
	{
		DisableTouch();
		ChallengeMgr.instance.PlayedChallenge = 1;
		ChallengeMgr.instance.SAVE();
		MatchSettings.MatchType = challenge.getChallengeMode();
		MatchSettings._ChallengeSetup = challenge.gameObject;
		// Only the AI-match challenge plays with a match ball; the others spawn their own.
		MatchSettings.requiresMatchBall = MatchSettings.MatchType == 4;
		CarSetupSettings.car1_Type = currentCarNumber;
		CarSetupSettings.car1_AI = false;
		CarSetupSettings.car1_OverrideSpec = false;
		CarSetupSettings.car2_AI = challenge._AICar.UseAICar;
		CarSetupSettings.car2_Type = challenge._AICar.UseAICar ? challenge._AICar.CarType : -1;
		_TextureMaker.ApplyCar1Texture();
		LoadingScreen.instance.LoadNewLevel("MatchScene_Stadium_" + challenge._Stadiums.ToString().Replace("Docks", "Dock"));
	}

	private void ShowCarListFromChallenges(GameObject go)
	{
		HOTween.To(ChallengesTrans, 0.4f, new TweenParms().Prop("localPosition", Vector3.right * RightOffSet).Ease(EaseType.EaseInExpo));
		challengeGroupOpen = false;
		_MenuState = MenuState.Main;
		CarMenu();
	}

	public void showSelectButton(string text, float delay)
	{
		SelectLabel.text = text;
		if(selectSequence != null)
			selectSequence.Kill();
		selectSequence = new Sequence();
		selectSequence.Insert(delay, HOTween.To(SelectTrans, 0.5f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutExpo)));
		selectSequence.Play();
	}

	public void hideSelectButton()
	{
		if(selectSequence != null)
			selectSequence.Kill();
		selectSequence = new Sequence();
		selectSequence.Insert(0f, HOTween.To(SelectTrans, 0.3f, new TweenParms().Prop("localPosition", Vector3.down * 180f).Ease(EaseType.EaseInExpo)));
		selectSequence.Play();
	}

	private void ShowBackButton(float delay)
	{
		if(backSequence != null)
			backSequence.Kill();
		backSequence = new Sequence();
		backSequence.Insert(delay, HOTween.To(BackTrans, 0.5f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutExpo)));
		backSequence.Play();
	}

	public void HideBackButton()
	{
		if(backSequence != null)
			backSequence.Kill();
		backSequence = new Sequence();
		backSequence.Insert(0f, HOTween.To(BackTrans, 0.3f, new TweenParms().Prop("localPosition", Vector3.left * 200f).Ease(EaseType.EaseInExpo)));
		backSequence.Play();
	}

	public void ShowMainBar(float delay)
	{
		ShowMainBarExtra(delay, 0.85f);
	}

	public void HideMainBar(float delay)
	{
		HideMainBarExtra(delay, 0.5f);
	}

	public void ShowMainBarExtra(float delay, float time)
	{
		if(mainBarSequence != null)
			mainBarSequence.Kill();
		mainBarSequence = new Sequence();
		mainBarSequence.Insert(delay, HOTween.To(MainBar, time, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutExpo)));
		mainBarSequence.Play();
	}

	public void HideMainBarExtra(float delay, float time)
	{
		if(mainBarSequence != null)
			mainBarSequence.Kill();
		mainBarSequence = new Sequence();
		mainBarSequence.Insert(delay, HOTween.To(MainBar, time, new TweenParms().Prop("localPosition", Vector3.down * 180f).Ease(EaseType.EaseInExpo)));
		mainBarSequence.Play();
	}

	/// <summary>
	/// Fades the cover to black over the 3D view; the main camera stops rendering under it.
	/// </summary>
	public void showStandingsCover(float delay = 0f)
	{
		HOTween.To(StandingsCover, 0.5f, new TweenParms().Prop("color", new Color(0f, 0f, 0f, 1f)).Ease(EaseType.EaseInOutExpo).Delay(delay).OnComplete(disableMainCamera));
		HOTween.To(StandingsCoverVin, 0.5f, new TweenParms().Prop("color", new Color(0f, 0f, 0f, 1f)).Ease(EaseType.EaseInOutExpo).Delay(delay));
	}

	public void hideStandingsCover()
	{
		enableMainCamera();
		HOTween.To(StandingsCover, 0.5f, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 0f)).Ease(EaseType.EaseInOutExpo));
		HOTween.To(StandingsCoverVin, 0.5f, new TweenParms().Prop("color", new Color(0f, 0f, 0f, 0f)).Ease(EaseType.EaseInOutExpo));
	}

	public void enableMainCamera()
	{
		_GarageCameraController.mainCamera.enabled = true;
	}

	private void disableMainCamera()
	{
		_GarageCameraController.mainCamera.enabled = false;
	}
	#endregion

	#region Cars
	public void LastCar()
	{
		if(MenuBusy) return;
		CarListCount--;
		if(CarListCount < 0)
			CarListCount = CarList().Length - 1;
		ShowListCar();
	}

	public void NextCar()
	{
		if(MenuBusy) return;
		CarListCount++;
		if(CarListCount >= CarList().Length)
			CarListCount = 0;
		ShowListCar();
	}

	/// <summary>
	/// Shows car CarListCount of the current list in the buy menu and on the turntable.
	/// </summary>
	private void ShowListCar()
	{
		_CarBuyMenu.car = CarList()[CarListCount];
		_CarBuyMenu.offerOn = false;
		_CarBuyMenu.Cost = _CarBuyMenu.car.cost;
		_CarBuyMenu.updateInfo();
		_CarSpecBar.slider.sliderValue = 0.02f;
		swapCarNumber = _CarBuyMenu.car.carNumber;
		_CarSpecBar.swapSpec(UpgradeMgr.instance.Cars[swapCarNumber].getSpec());
		destroy = true;
		swapAfterFade();
		StartCoroutine(menuBusyFor(1f, false));
	}

	/// <summary>
	/// Looks for a car the player has not bought and can pay for; with show, the dealer opens on it.
	/// </summary>
	public bool FindCar(bool show)
	{
		for(int list=0; list<_ManufacturerLists.Manufacturers.Length; list++)
		{
			UpgradeCarNode[] cars = _ManufacturerLists.Manufacturers[list].Cars;
			for(int i=0; i<cars.Length; i++)
			{
				if(!cars[i].Purcased && cars[i].cost <= CashMgr.getTotalCash())
				{
					if(show)
					{
						_ManufacturerLists._CurrentList = list;
						CarListCount = i;
						_MenuState = MenuState.BuyCarsOpen;
						Menu_CareerMain.disableNow();
						HOTween.To(MainPanel, 0.4f, new TweenParms().Prop("localPosition", Vector3.left * RightOffSet).Ease(EaseType.EaseInExpo));
						_TopBarTitle.ChangeTitle("SELECT CAR");
						_GarageCameraController.SwitchToSpinCamStatsOpen();
						ShowListCar();
						_CarBuyMenu.Show();
						ShowBackButton(1f);
					}
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Fades the cover to black, swaps the car under it, then fades back.
	/// </summary>
	public void swapAfterFade()
	{
		HOTween.To(StandingsCover, 0.5f, new TweenParms().Prop("color", new Color(0f, 0f, 0f, 1f)).Ease(EaseType.EaseInOutExpo).OnComplete(SwapCarNow));
		HOTween.To(StandingsCover, 1f, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 0f)).Ease(EaseType.EaseInOutExpo).Delay(0.8f));
	}

	private IEnumerator SwapCarNowNow()
	{
		if(destroy && currentCar)
			Destroy(currentCar);
		currentCar = Instantiate(Resources.Load(carPrefabs[swapCarNumber])) as GameObject;
		Transform carTrans = currentCar.transform;
		carTrans.parent = CarHook;
		carTrans.localPosition = Vector3.zero;
		carTrans.localRotation = Quaternion.identity;
		currentCarNumber = swapCarNumber;
		StartCoroutine(renderPaint());
		yield return null;
		CarSpawnDone = true;
	}
	#endregion

	#region Paint
	public Transform PaintTrans;
	public MatchFlags _MatchFlags;
	/// <summary>
	/// The layer slot picked last; a decal and its colour go on this layer of the shown car.
	/// </summary>
	private int paintLayer;

	/// <summary>
	/// Opens the paint panel from the car menu with the shown car's layer slots and base colours.
	/// </summary>
	private void PaintMenu()
	{
		if(MenuBusy || _MenuState != MenuState.CarsMenuOpen) return;
		SlideMenu(CarMenuTrans, PaintTrans, MenuState.PaintOpen);
		PaintMgr.instance.AddDecalMenu(currentCarNumber);
		ColorMenu();
	}

	/// <summary>
	/// The paint panel's tabs fill one hook: the base colours, the specials or the national flags.
	/// </summary>
	private void ColorMenu()
	{
		PaintMgr.instance.AddColorMenu(currentCarNumber);
		PaintMgr.instance.updateBaseColorButton(currentCarNumber);
	}

	private void SpecialMenu()
	{
		PaintMgr.instance.AddSpecialMenu(currentCarNumber);
	}

	private void FlagMenu()
	{
		PaintMgr.instance.AddInterMenu(currentCarNumber);
	}

	/// <summary>
	/// A layer slot: a bought layer is picked and its locations shown; the "add layer" slot is bought
	/// first, for PaintLayerCost coins (refused when they fall short).
	/// </summary>
	private void SelectLayer(GameObject go)
	{
		int layer = go.GetComponent<DecalLayer>().layer;
		PaintCarSet carPaint = PaintMgr.instance.CarPaints[currentCarNumber];
		if(!carPaint.layers[layer].purcased)
		{
			if(RemoteSettings.PaintLayerCost > CashMgr.getTotalCash()) return;
			CashMgr.spendCash(RemoteSettings.PaintLayerCost);
			carPaint.layers[layer].purcased = true;
			carPaint.SAVE();
			_CashButton.ChangeTotalCash(true, false, false, false, 0f);
			PaintMgr.instance.AddDecalMenu(currentCarNumber);
		}
		paintLayer = layer;
		PaintMgr.instance.AddDecalLocations(currentCarNumber);
	}

	private void SelectLocation(GameObject go)
	{
		PaintMgr.instance.AddCatagorys(currentCarNumber, go.name);
	}

	private void SelectCatagory(GameObject go)
	{
		PaintMgr.instance.AddDecalsForCatagory(currentCarNumber, go.GetComponent<DecalCatagoryButton>().catagory);
	}

	/// <summary>
	/// Puts an owned decal on the picked layer and offers its colours; decals are won, not bought,
	/// so an unowned one is not put on.
	/// </summary>
	private void SelectDecal(GameObject go)
	{
		PaintDecal decal = go.GetComponent<DecalButton>().decal;
		if(DData.GetInt(decal.name) != 1) return;
		PaintLayer layer = PaintMgr.instance.CarPaints[currentCarNumber].layers[paintLayer];
		layer.name = decal.name;
		layer.Location = PaintLayer.DecalLocation.Decals.ToString();
		layer.layerSet = true;
		PaintMgr.instance.AddDecalMenu(currentCarNumber);
		PaintMgr.instance.AddDecalColorMenu(currentCarNumber);
		paintChanged();
	}

	private void DecalColor(GameObject go)
	{
		PaintMgr.instance.CarPaints[currentCarNumber].layers[paintLayer]._Color = go.GetComponent<PaintColorButton>().color;
		paintChanged();
	}

	private void BaseColor(GameObject go)
	{
		PaintMgr.instance.CarPaints[currentCarNumber].BaseColor = go.GetComponent<PaintColorButton>().color;
		PaintMgr.instance.updateBaseColorButton(currentCarNumber);
		paintChanged();
	}

	private void SelectSpecial(GameObject go)
	{
		PaintMgr.instance.CarPaints[currentCarNumber].Special = go.GetComponent<PaintColorButton>().skinName;
		paintChanged();
	}

	/// <summary>
	/// Picks the player's national team, which the World Cup tournaments play as, and shows its flag; in a
	/// head-to-head pick, the picking player's.
	/// </summary>
	private void SelectFlag(GameObject go)
	{
		string team = go.GetComponent<PaintColorButton>().skinName;
		if(h2hPlayer != 0)
		{
			H2HFlag(team);
			return;
		}
		TournamentMgr.instance.customPlayersInterTeam = team;
		DData.SetString("InterTeam", team);
		_MatchFlags.UpdateFlags(1, team);
	}

	private void paintChanged()
	{
		PaintMgr.instance.CarPaints[currentCarNumber].SAVE();
		StartCoroutine(renderPaint());
	}

	/// <summary>
	/// Paints the shown car into TEAM1_TEXTURE, filling car 1 as TextureMakerNewEditMode.renderCarsTeamNow
	/// does; a special replaces the plain base. Waits for a render still running, which would drop the call.
	/// A scene without the paint shop has nothing to paint.
	/// </summary>
	private IEnumerator renderPaint()
	{
		if(!PaintMgr.instance) yield break;
		while(_TextureMaker.busy)
			yield return null;
		PaintCarSet carPaint = PaintMgr.instance.CarPaints[currentCarNumber];
		_TextureMaker.car1_Base = string.IsNullOrEmpty(carPaint.Special) ? "_Empty" : carPaint.Special;
		_TextureMaker.car1_Base_Color = carPaint.BaseColor;
		_TextureMaker.car1_Number = currentCarNumber;
		for(int i=0; i<carPaint.layers.Length; i++)
		{
			TextureLayer layer = _TextureMaker.car1Layers[i];
			layer.active = carPaint.layers[i].layerSet;
			layer.layerName = carPaint.layers[i].name;
			layer.layerColor = carPaint.layers[i]._Color;
			layer.layerLocation = carPaint.layers[i].Location;
		}
		_TextureMaker.RenderCar(1);
	}
	#endregion

	#region My cars
	private UpgradeCarNode[] myCars;

	/// <summary>
	/// The car menu's MyCars: the dealer's browse over the cars the player owns; select makes the
	/// car shown the player's car.
	/// </summary>
	private void MyCars()
	{
		if(MenuBusy || _MenuState != MenuState.CarsMenuOpen) return;
		_MenuState = MenuState.MyCarsOpen;
		myCars = System.Array.FindAll(UpgradeMgr.instance.Cars, delegate(UpgradeCarNode car) { return car.Purcased; });
		CarListCount = 0;
		HOTween.To(CarMenuTrans, 0.4f, new TweenParms().Prop("localPosition", Vector3.left * RightOffSet).Ease(EaseType.EaseInExpo));
		_GarageCameraController.SwitchToSpinCamStatsOpen();
		ShowListCar();
		_CarBuyMenu.Show();
		ShowBackButton(1f);
		showSelectButton("SELECT", 1f);
	}

	/// <summary>
	/// Back from MyCars to the car menu, with the player's car on the turntable.
	/// </summary>
	private void MyCarsBack()
	{
		_CarBuyMenu.Hide();
		hideSelectButton();
		_GarageCameraController.SwitchToAnimation();
		swapCarNumber = DData.GetInt("currentCar");
		destroy = true;
		swapAfterFade();
		HOTween.To(CarMenuTrans, 0.4f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutExpo).Delay(0.4f));
		_MenuState = MenuState.CarsMenuOpen;
		StartCoroutine(menuBusyFor(0.8f, true));
	}

	/// <summary>
	/// The list the dealer's browse goes through: the cars owned in MyCars, else the manufacturer's.
	/// </summary>
	private UpgradeCarNode[] CarList()
	{
		return _MenuState == MenuState.MyCarsOpen ? myCars : _ManufacturerLists.GetCurrentList();
	}
	#endregion

	#region H2H
	public H2HSetups _H2HSetups;
	/// <summary>
	/// The head-to-head setup panel, shown in place of the career's main panel.
	/// </summary>
	public Transform H2HTrans;

	/// <summary>
	/// The player picking a car and flag (1 or 2), else 0.
	/// </summary>
	private int h2hPlayer
	{
		get { return _MenuState == MenuState.H2HSelectPaint1Car ? 1 : _MenuState == MenuState.H2HSelectPaint2Car ? 2 : 0; }
	}

	/// <summary>
	/// Head-to-head, from the main menu (PP H2HMode 1, read in Awake: InputMgr's start ends the mode in this
	/// scene, for its one-player touch controls). Once the scene has started, the mode is set again for the
	/// players' flags and the match; the setup panel and the spin camera replace the career menu, both players
	/// start on the shown car, and the first visit shows the welcome.
	/// </summary>
	private IEnumerator H2HStart()
	{
		yield return null;
		DData.SetInt("H2HMode", 1);
		MainPanel.localPosition = Vector3.left * RightOffSet;
		H2HTrans.localPosition = Vector3.zero;
		_GarageCameraController.SwitchToSpinCam();
		_GarageCameraController.mainCamera.transform.parent = _GarageCameraController.SpinCamHookH2H;
		CarSetupSettings.car1_Type = CarSetupSettings.car2_Type = currentCarNumber;
		H2HShowCars();
		ShowBackButton(0f);
		if(DData.GetInt("H2HSetup") == 0)
		{
			_MultiMessage.Show(CareerMgr.instance.H2H_WC_WELCOME, CareerMgr.instance.H2H_WC_WELCOME.special);
			DData.SetInt("H2HSetup", 1);
		}
	}

	private void H2HShowCars()
	{
		_H2HSetups.player1CarLable.text = UpgradeMgr.instance.Cars[CarSetupSettings.car1_Type].Name;
		_H2HSetups.player2CarLable.text = UpgradeMgr.instance.Cars[CarSetupSettings.car2_Type].Name;
	}

	/// <summary>
	/// Player1Select or Player2Select: that player's car is shown to pick another (H2HNextCar), beside the
	/// flags, where the other player's flag is disabled.
	/// </summary>
	private void H2HSelectCar(GameObject go)
	{
		if(MenuBusy || _MenuState != MenuState.H2HMain) return;
		SlideMenu(H2HTrans, PaintTrans, go == _H2HSetups.Player1Select ? MenuState.H2HSelectPaint1Car : MenuState.H2HSelectPaint2Car);
		swapCarNumber = h2hPlayer == 1 ? CarSetupSettings.car1_Type : CarSetupSettings.car2_Type;
		destroy = true;
		swapAfterFade();
		FlagMenu();
	}

	/// <summary>
	/// The picking player takes the garage's next car.
	/// </summary>
	private void H2HNextCar()
	{
		if(MenuBusy || h2hPlayer == 0) return;
		swapCarNumber = (currentCarNumber + 1) % UpgradeMgr.instance.Cars.Length;
		if(h2hPlayer == 1)
			CarSetupSettings.car1_Type = swapCarNumber;
		else
			CarSetupSettings.car2_Type = swapCarNumber;
		H2HShowCars();
		destroy = true;
		swapAfterFade();
		StartCoroutine(menuBusyFor(1f, false));
	}

	/// <summary>
	/// The picking player's flag is his team, shown on the garage's flag.
	/// </summary>
	private void H2HFlag(string team)
	{
		string player = "H2H_p" + h2hPlayer;
		DData.SetString(player + "_Team", team);
		DData.SetInt(player + "_SetInter", 1);
		DData.SetString(player + "_SpName", team);
		_MatchFlags.UpdateFlags(h2hPlayer, team);
	}

	/// <summary>
	/// The pitch, timer and ball buttons are named after their choice: the stadium of the match scene
	/// "MatchScene_Stadium_" + name, the match length in seconds, the index into the match's balls. The
	/// panel's sprites show the choices.
	/// </summary>
	private void SelectPitch(GameObject go)
	{
		_H2HSetups.selectPitchSprite.spriteName = go.name;
	}

	private void SelectTimer(GameObject go)
	{
		_H2HSetups.TimerSprite.spriteName = go.name;
		MatchSettings.matchLength = float.Parse(go.name);
	}

	private void SelectBall(GameObject go)
	{
		_H2HSetups.BallSprite.spriteName = go.name;
		MatchSettings.H2HBallNumber = int.Parse(go.name);
		DData.SetInt("H2HballNumber", MatchSettings.H2HBallNumber);
	}

	/// <summary>
	/// Kicks off at the pitch the panel shows: both cars human, on even upgrades, the players' flags as their teams.
	/// </summary>
	private void H2HPlay()
	{
		if(MenuBusy || _MenuState != MenuState.H2HMain) return;
		DisableTouch();
		MatchSettings.MatchType = 0;
		MatchSettings._ChallengeSetup = null;
		CarSetupSettings.car1_AI = CarSetupSettings.car2_AI = false;
		CarSetupSettings.car1_OverrideSpec = CarSetupSettings.car2_OverrideSpec = true;
		MatchSettings.team1NameLong = MatchSettings.team1NameLongFlag = DData.GetString("H2H_p1_Team");
		MatchSettings.team2NameLong = MatchSettings.team2NameLongFlag = DData.GetString("H2H_p2_Team");
		LoadingScreen.instance.LoadNewLevel("MatchScene_Stadium_" + _H2HSetups.selectPitchSprite.spriteName);
	}

	/// <summary>
	/// Back from a player's pick returns to the setup panel, and from the panel to the main menu.
	/// </summary>
	private void H2HBack()
	{
		if(_MenuState == MenuState.H2HMain)
			LoadingScreen.instance.LoadNewLevel("Menus_Main");
		else
			SlideMenu(PaintTrans, H2HTrans, MenuState.H2HMain);
	}
	#endregion

	#region Prompts
	public void NotEnoughBalls(string message)
	{
		_GarageMessageBox.Message = message;
		_GarageMessageBox.YesFunction = string.Empty;
		_GarageMessageBox.YesButtonText = "OK";
		_GarageMessageBox.NoButtonText = "OK";
		_GarageMessageBox.oneOptions = true;
		_GarageMessageBox.NoFunction = null;
		_GarageMessageBox.ShowOneOption(gameObject, null);
	}

	/// <summary>
	/// Offers a free boost for watching a video; yes starts the store's boost video.
	/// </summary>
	public void BoostForAd()
	{
		_GarageMessageBox.Message = "Watch a video to get a free boost?";
		_GarageMessageBox.YesFunction = "adColonyBoost";
		_GarageMessageBox.YesButtonText = "YES";
		_GarageMessageBox.NoButtonText = "NO THANKS";
		_GarageMessageBox.oneOptions = false;
		_GarageMessageBox.NoFunction = null;
		_GarageMessageBox.Show(Store.instance.gameObject, null);
	}

	/// <summary>
	/// Asks for the player's team name and saves it; the main bar returns once it is entered.
	/// </summary>
	public void ChangeTeamNameFirst()
	{
		_TextEntryTeamName.Show();
		StartCoroutine(waitForTeamName());
	}

	private IEnumerator waitForTeamName()
	{
		while(_TextEntryTeamName.WaitingForText)
			yield return null;
		TournamentMgr.instance.customPlayersTeamName = _TextEntryTeamName.textLabel.text;
		DData.SetString("TeamName", _TextEntryTeamName.textLabel.text);
		ShowMainBar(0.5f);
	}
	#endregion
}
