/*
 * Runs the garage's car-buying flow: opening the manufacturer picker, picking a manufacturer, and
 * fading into the car purchase menu. BuyCarMenu only acts from the cars menu state; it builds
 * manufacturer buttons under manfactHook on first use and afterwards re-enables and fades in the
 * existing ones. SelectManfac and SelectManfacAll set the current manufacturer list, load its
 * first car into the buy menu and spec bar, and fade the standings cover to black. SwapCarNow runs
 * when a fade finishes and starts the car-swap coroutine, and manFacOpen shows the buy menu as the
 * cover fades back out.
 */
using UnityEngine;
using Holoville.HOTween;

public partial class TournamentGarageMgr : MonoBehaviour
{
	private void BuyCarMenu()
	{
		print("BuyCarMenu");
		// Returns early while a menu transition is busy or when the cars menu isn't open, so
		// repeated taps can't rebuild the buttons or stack tweens.
		if(MenuBusy) return;
		if(_MenuState != MenuState.CarsMenuOpen) return;
		_TopBarTitle.ChangeTitle("SELECT MANUFACTURE");		
		Move2Dealer();
		HideBackButton();
		_MenuState = MenuState.CarsManFacOpen;
		showStandingsCover(1f);
		// Buttons are created only while the hook is empty; later opens go to the else branch and
		// reuse them.
		if(manfactHook.childCount == 0)
		{
			for(int x=0; x<_ManufacturerLists.Manufacturers.Length; x++)
			{
				// Only entries flagged isManufacturer get a button, but each button keeps the
				// array index x, which SelectManfac uses to index Manufacturers directly.
				if(_ManufacturerLists.Manufacturers[x].isManufacturer)
				{
					GameObject go = Instantiate(manfactButton) as GameObject;
                    Transform temp = go.transform;
                    temp.parent = manfactHook;
                    temp.localPosition = Vector3.zero;
                    temp.localScale = Vector3.one;
					ManufacturerButton _ManufacturerButton = go.GetComponent<ManufacturerButton>();
					_ManufacturerButton.menuButton._MenuButtonMessage.target = instanceGameObject;
					_ManufacturerButton.manufacturerNumber = x;
					string texName = "GUIExtras/" + _ManufacturerLists.Manufacturers[x].TextureName;
					
					_ManufacturerButton.texture.mainTexture = Resources.Load(texName) as Texture2D;
					_ManufacturerButton.texture.transform.localScale = new Vector3(512f, 512f, 0f);
					// The logo starts transparent and fades to white with a delay staggered by
					// index, e.g. x = 3 starts after 1.3 s, so skipped entries leave gaps in the
					// stagger.
					_ManufacturerButton.texture.color = Color.clear;
					HOTween.To(_ManufacturerButton.texture, 0.4f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInExpo).Delay(1f + (0.1f * x)));
					_ManufacturerButton.gameObject.name = x.ToString();
					NGUITools.AddWidgetCollider(go);
				}
			}
		}
		else
		{
			for(int x=0; x<manfactHook.childCount; x++)
			{
				ManufacturerButton _ManufacturerButton = manfactHook.GetChild(x).GetComponent<ManufacturerButton>();
				// Colliders are switched back on here because SelectManfac disables every button's
				// collider.
				_ManufacturerButton.collider.enabled = true;
				HOTween.To(_ManufacturerButton.texture, 0.4f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInExpo).Delay(1f + (0.1f * x)));
			}
		}	
		// Dot count is the manufacturer count minus three, e.g. 10 manufacturers give 7.
		UIDots.instance.changeDots(_ManufacturerLists.Manufacturers.Length-1-2);
		manfactHook.GetComponent<UITable>().repositionNow = true;
		CarListHook.GetComponent<UITable>().repositionNow = true;
		
		_Message.Hide();
		// Slides the car menu left by RightOffSet after a 1.4 s delay.
		HOTween.To(CarMenuTrans, 0.4f, new TweenParms().Prop("localPosition", Vector3.left * RightOffSet).Ease(EaseType.EaseInExpo).Delay(1.4f));
	}
	private void SelectManfacAll()
	{
		Debug.LogError("SelectManfacAll");
		Debug.LogError("SelectManfacAll2");
		
		_MenuState = MenuState.BuyCarsOpen;
		// Always selects list 6 instead of reading a button.
		_ManufacturerLists._CurrentList = 6;
		_TopBarTitle.ChangeTitle("SELECT CAR");
		print("SelectManfac" + _ManufacturerLists._CurrentList);
		
		CarListCount = 0;
		// The first car of the list is shown; updateInfo runs once with the car and again after
		// Cost is set.
		_CarBuyMenu.car = _ManufacturerLists.Manufacturers[_ManufacturerLists._CurrentList].Cars[0];
		_CarSpecBar.slider.sliderValue = 0.02f;
		swapCarNumber = _CarBuyMenu.car.carNumber;
		_CarBuyMenu.updateInfo();
		_CarBuyMenu.Cost = _ManufacturerLists.Manufacturers[_ManufacturerLists._CurrentList].Cars[0].cost;
		_CarBuyMenu.updateInfo();
		destroy = true;
		UIDots.instance.hideDots();
		_CarSpecBar.swapSpec(UpgradeMgr.instance.Cars[swapCarNumber].getSpec());
		// The cover goes black over 0.5 s and the car is swapped when that ends; from 0.8 s it
		// fades out over 1.8 s, enabling the main camera and showing the buy menu as it starts.
		HOTween.To(StandingsCover, 0.5f, new TweenParms().Prop("color", new Color(0f, 0f, 0f, 1f)).Ease(EaseType.EaseInOutExpo).Delay(0f).OnComplete(SwapCarNow));
		HOTween.To(StandingsCover, 1.8f, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 0f)).Ease(EaseType.EaseInOutExpo).Delay(0.8f).OnStart(enableMainCamera));
		HOTween.To(StandingsCoverVin, 1.8f, new TweenParms().Prop("color", new Color(0f, 0f, 0f, 0f)).Ease(EaseType.EaseOutExpo).Delay(0.8f).OnStart(manFacOpen));
		_GarageCameraController.SwitchToSpinCamStatsOpen();
	}
	
	private void SelectManfac(GameObject GO)
	{
		// Selection is ignored while backDisabled is set.
		if(backDisabled) return;
		_MenuState = MenuState.BuyCarsOpen;
		ManufacturerButton _ManufacturerButton = GO.GetComponent<ManufacturerButton>();
		_ManufacturerLists._CurrentList = _ManufacturerButton.manufacturerNumber;
		
		_TopBarTitle.ChangeTitle("SELECT CAR");
		print("SelectManfac" + _ManufacturerLists._CurrentList);
		
		CarListCount = 0;
		_CarBuyMenu.car = _ManufacturerLists.Manufacturers[GO.GetComponent<ManufacturerButton>().manufacturerNumber].Cars[0];
		_CarSpecBar.slider.sliderValue = 0.02f;
		swapCarNumber = _CarBuyMenu.car.carNumber;
		_CarBuyMenu.offerOn = false;
		
		_CarBuyMenu.updateInfo();
		_CarBuyMenu.Cost = _ManufacturerLists.Manufacturers[GO.GetComponent<ManufacturerButton>().manufacturerNumber].Cars[0].cost;
		_CarBuyMenu.updateInfo();
		destroy = true;
		UIDots.instance.hideDots();
	
		_CarSpecBar.swapSpec(UpgradeMgr.instance.Cars[swapCarNumber].getSpec());
		for(int x=0; x<manfactHook.childCount; x++)
		{
			ManufacturerButton temp = manfactHook.GetChild(x).GetComponent<ManufacturerButton>();
			// Only the chosen button's fade calls SwapCarNow, so the car is swapped once per
			// selection; that button also grows to 1.5 times its scale.
			if(temp.manufacturerNumber == _ManufacturerLists._CurrentList)
			{
				HOTween.To(temp.texture, 0.5f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseInQuad).OnComplete(SwapCarNow));
				temp.collider.enabled = false;
				HOTween.To(temp.texture.transform, 0.5f, new TweenParms().Prop("localScale", _ManufacturerButton.texture.transform.localScale * 1.5f).Ease(EaseType.EaseInQuad));
			}
			else
			{
				HOTween.To(temp.texture, 0.5f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseInQuad));
				// Every collider is disabled so no manufacturer can be picked mid-transition;
				// BuyCarMenu turns them back on.
				temp.collider.enabled = false;
			}
		}
		HOTween.To(StandingsCover, 0.5f, new TweenParms().Prop("color", new Color(0f, 0f, 0f, 1f)).Ease(EaseType.EaseInOutExpo).Delay(0f));
		HOTween.To(StandingsCover, 1.8f, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 0f)).Ease(EaseType.EaseInOutExpo).Delay(0.8f).OnStart(enableMainCamera));
		HOTween.To(StandingsCoverVin, 1.8f, new TweenParms().Prop("color", new Color(0f, 0f, 0f, 0f)).Ease(EaseType.EaseOutExpo).Delay(0.8f).OnStart(manFacOpen));
		_GarageCameraController.SwitchToSpinCamStatsOpen();
	}
	
	private void manFacOpen()
	{
		_CarBuyMenu.Show();
	}

	public void SwapCarNow()
	{
		// CarSpawnDone is reset to false before the SwapCarNowNow coroutine starts.
		CarSpawnDone = false;
		StartCoroutine(SwapCarNowNow());
	}
}
