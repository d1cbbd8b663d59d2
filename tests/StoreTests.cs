using UnityEngine;
using Xunit;

// J20-J26: paint-shop menus and the decal grant, car paint textures, wallet and cash HUD, the store, purchases,
// rewarded videos and offer walls, boost charges bought with golden balls.
public class StoreTests : GameTest {
	const string Boost1 = "com.nordefen.SoccerRally2.Boost1";

	static SR2StoreItem Item(string id, string function = null, string value = null) {
		return new SR2StoreItem { id = id, textureID = id, special = function != null, specialFunction = function,
			stringValue = value, balls = value != null, mustByFirstID = "", hideIfBoughtID1 = "", hideIfBoughtID2 = "" };
	}

	static PurchasableItem Sell(string id, string price, PurchaseType type = PurchaseType.Consumable) {
		PurchasableItem item = new PurchasableItem(id, type);
		item.localizedPriceString = price;
		Unibiller.TestAddItem(item);
		return item;
	}

	// The persistent store as its scene holds it: the row template is an inactive child whose buy button sends Buy.
	static Store Shop() {
		GameObject go = Inactive("Store");
		Store store = Fill(go.AddComponent<Store>(), false, typeof(MenuButton));
		store.dragPanel.gameObject.AddComponent<UIPanel>();
		store.ItemsHook.parent = store.dragPanel.transform;
		store.storeItemGo.SetActive(false);
		StoreItem row = Fill(store.storeItemGo.AddComponent<StoreItem>(), false, typeof(MenuButton));
		Button(store.storeItemGo, go, "Info");
		row.buyButton.name = "BuyButton";
		row.buyButton._MenuButtonMessage.target = go;
		row.buyButton._MenuButtonMessage.Function = "Buy";
		new GameObject("MusicMgr").AddComponent<MusicMgr>();
		Camera main = new GameObject("Main Camera").AddComponent<Camera>();
		main.tag = "MainCamera";
		go.SetActive(true);
		return store;
	}

	static StoreItem Row(Store store, int i) {
		return store.ItemsHook.GetChild(i).GetComponent<StoreItem>();
	}

	static CashButton Hud() {
		GameObject go = Inactive("CashButton");
		Fill(go.AddComponent<CashButton>(), false, typeof(UIColorAnimator));
		go.SetActive(true);
		return CashButton.instance;
	}

	// The garage manager with the cash HUD, the touch blocker and the message box that the store and boost gauge use.
	static TournamentGarageMgr Garage() {
		Resources.Register("Car_Rally_SR2", Engine.Prefab("Car_Rally_SR2"));
		GameObject go = Inactive("TournamentGarageMgr");
		TournamentGarageMgr tgm = go.AddComponent<TournamentGarageMgr>();
		tgm.BackTrans = Child(tgm, "Back").transform;
		tgm.SelectTrans = Child(tgm, "Select").transform;
		tgm.CarHook = Child(tgm, "CarHook").transform;
		tgm.GUIDisable = Child(tgm, "GUIDisable");
		tgm.GUIDisable.AddComponent<BoxCollider>().enabled = false;
		tgm._CashButton = Hud();
		tgm._GarageMessageBox = Fill(Add<GarageMessageBox>(tgm, "GarageMessageBox"), false, typeof(MenuButton));
		go.SetActive(true);
		return tgm;
	}

	static MenuBoostGauge Gauge() {
		GameObject go = Inactive("BoostMenuGauge");
		MenuBoostGauge gauge = Fill(go.AddComponent<MenuBoostGauge>(), false, typeof(MenuButton));
		gauge.nodes = new BoostNode[6];
		for (int i = 0; i < 6; i++) {
			gauge.nodes[i] = Fill(Add<BoostNode>(gauge, "Node" + i));
		}
		go.SetActive(true);
		Engine.Frame();
		return gauge;
	}

	static PaintDecal Decal(string name, PaintSet.Location location, PaintSet.Catagorys catagory) {
		return new PaintDecal { name = name, DisplayName = name + "_Sprite", location = location, catagory = catagory, ExcludedCars = new int[0] };
	}

	// J20: the layer slots end at the first unbought one; locations, categories (owned/total) and decals follow the
	// owned decals; the colour buttons are named by hue, saturation and brightness; the daily deal grants a new decal.
	[Fact]
	public void PaintShopMenusShowOwnedDecalsAndTheDealGrantsAnUnownedOne() {
		PlayerPrefs.SetInt("Flame", 1);
		GameObject go = Inactive("PaintMgr");
		PaintMgr paint = Fill(go.AddComponent<PaintMgr>());
		paint.PaintDecalLayerPrefab = Engine.Prefab("Layer");
		Fill(paint.PaintDecalLayerPrefab.AddComponent<DecalLayer>(), true, typeof(MenuButton));
		paint.LocationsPrefab = Engine.Prefab("Location");
		Fill(paint.LocationsPrefab.AddComponent<DecalLocationButton>(), true, typeof(MenuButton), typeof(PaintSet));
		paint.CatagorysPrefab = Engine.Prefab("Catagory");
		Fill(paint.CatagorysPrefab.AddComponent<DecalCatagoryButton>(), true, typeof(MenuButton));
		paint.DecalButtonPrefab = Engine.Prefab("Decal");
		Fill(paint.DecalButtonPrefab.AddComponent<DecalButton>(), true, typeof(MenuButton));
		paint.ColorButton = Engine.Prefab("Colour");
		Fill(paint.ColorButton.AddComponent<PaintColorButton>(), true, typeof(MenuButton));
		foreach (Transform hook in new[] { paint.PaintDecalLayerHook, paint.LocationsHook, paint.Catagorys2Hook, paint.DecalMenuHook, paint.ColorMenuHook }) {
			hook.gameObject.AddComponent<UITable>();
		}
		paint.decalListPanelTrans.gameObject.AddComponent<UIPanel>();
		PaintCarSet car = Fill(Child(paint, "Rally").AddComponent<PaintCarSet>());
		car.layers = new[] { new PaintLayer { purcased = true, layerSet = true, name = "Flame" }, new PaintLayer { purcased = true }, new PaintLayer(), new PaintLayer() };
		foreach (PaintSet.Location location in new[] { PaintSet.Location.Side, PaintSet.Location.Roof, PaintSet.Location.Side }) {
			Child(car.Decals, location.ToString()).AddComponent<PaintSet>().location = location;
		}
		paint.Cars = new[] { car.gameObject };
		paint.PaintDecals.Add(Decal("Flame", PaintSet.Location.Side, PaintSet.Catagorys.Stripes));
		paint.PaintDecals.Add(Decal("Tiger", PaintSet.Location.Side, PaintSet.Catagorys.Stripes));
		paint.PaintDecals.Add(Decal("Skull", PaintSet.Location.Roof, PaintSet.Catagorys.Skulls));
		paint.PaintColors = new Color32[] { new Color32(255, 0, 0, 255), new Color32(255, 255, 255, 255) };
		go.SetActive(true);

		paint.AddDecalMenu(0);
		paint.AddDecalLocations(0);
		paint.AddCatagorys(0, "Side");
		paint.AddColorMenu(0);
		Engine.Frame();
		paint.AddDecalsForCatagory(0, PaintSet.Catagorys.Stripes);
		Assert.Equal(3, paint.PaintDecalLayerHook.childCount);
		DecalLayer first = paint.PaintDecalLayerHook.GetChild(0).GetComponent<DecalLayer>();
		Assert.Equal("DECAL LAYER\n#1", first.lable.text);
		Assert.True(first.tickSprite.enabled);
		Assert.Equal("Flame_Sprite", first.icon.spriteName);
		Assert.Equal("PaintLayerAdd", paint.PaintDecalLayerHook.GetChild(2).GetComponent<DecalLayer>().icon.spriteName);
		Assert.Equal(new[] { "Side", "Roof" }, Names(paint.LocationsHook));
		Assert.Equal("Side", paint.LocationsHook.GetChild(0).GetComponent<DecalLocationButton>().lable.text);
		Assert.Equal(new[] { "Stripes" }, Names(paint.Catagorys2Hook));
		Assert.Equal("1/2", paint.Catagorys2Hook.GetChild(0).GetComponent<DecalCatagoryButton>().progresslable.text);
		Assert.Equal(new[] { "Flame", "Tiger" }, Names(paint.DecalMenuHook));
		Assert.True(paint.DecalMenuHook.GetChild(0).GetComponent<DecalButton>().tickSprite.enabled);
		Assert.False(paint.DecalMenuHook.GetChild(1).GetComponent<DecalButton>().tickSprite.enabled);
		Assert.Equal(new[] { "_0_11", "0_01" }, Names(paint.ColorMenuHook));

		paint.FindUnpurchasedDecal();
		string granted = paint.FindUnpurchasedDecalSprite.Replace("_Sprite", "");
		Assert.Contains(granted, new[] { "Tiger", "Skull" });
		Assert.Equal(1, PlayerPrefs.GetInt(granted));
		Assert.EndsWith(" - " + paint.FindUnpurchasedDecalSprite, paint.FindUnpurchasedDecalName);
		paint.FindUnpurchasedDecal();
		Assert.Equal(2, PlayerPrefs.GetInt("Tiger") + PlayerPrefs.GetInt("Skull"));
		// With every decal owned, the grant changes nothing and keeps its last result.
		string last = paint.FindUnpurchasedDecalName;
		paint.FindUnpurchasedDecal();
		Assert.Equal(last, paint.FindUnpurchasedDecalName);
		Assert.Empty(Engine.Errors);
	}

	// J21: a render asked for while another runs is dropped; car 2 is staged in its colour and drawn into
	// TEAM2_TEXTURE; on resume both cars are redrawn from their backups, car 1 then car 2.
	[Fact]
	public void SecondCarRendersToTeam2AndResumeRedrawsBothCars() {
		GameObject decal = Engine.Prefab("S1");
		decal.AddComponent<PaintColorGroup>();
		decal.AddComponent<MeshRenderer>().material = new Material((Shader)null);
		Resources.Register("PaintDesignes/Van/Stripes/S1", decal);
		Resources.Register("PaintDesignes/_Extras/Van_Extras", Engine.Prefab("Van_Extras"));
		GameObject go = Inactive("TextureCreator");
		TextureMakerNew maker = Fill(go.AddComponent<TextureMakerNew>());
		maker._camera = go.AddComponent<Camera>();
		Transform layer1 = Child(maker, "layer_1").transform;
		maker.carLayers = new[] { new TextureLayer { layerTranform = layer1 } };
		maker.car1Layers = new[] { new TextureLayer() };
		maker.car2Layers = new[] { new TextureLayer { active = true, layerLocation = "Stripes", layerName = "S1", layerColor = Color.blue } };
		maker.car1LayersBK = new[] { new TextureLayer() };
		maker.car2LayersBK = new[] { new TextureLayer() };
		maker.car2_Number = 7;
		go.SetActive(true);

		maker.RenderCar(1);
		maker.RenderCar(2);
		Assert.Equal(0, layer1.childCount);
		Engine.Frames(4);
		Assert.False(maker.busy);
		maker.RenderCar(2);
		Assert.Equal(Color.blue, layer1.GetChild(0).renderer.material.color);
		Assert.Equal("Van_Extras(Clone)", maker.layer_0.GetChild(0).name);
		Engine.Frames(3);
		Assert.Equal("TEAM2_TEXTURE", maker._camera.targetTexture.name);
		Engine.Frame();
		Assert.Equal(0, layer1.childCount);

		Engine.ApplicationPause(false);
		Assert.True(maker.busy);
		Assert.Equal(0, maker.layer_0.childCount);
		Engine.Frames(3);
		Assert.Same(maker.target_Team1_1X, maker._camera.targetTexture);
		Engine.Frames(2);
		Assert.Equal("Van_Extras(Clone)", maker.layer_0.GetChild(0).name);
		Engine.Frames(3);
		Assert.Same(maker.target_Team2_1X, maker._camera.targetTexture);
		Engine.Frame();
		Assert.False(maker.busy);
		Assert.Empty(Engine.Errors);
	}

	// J22: coins and golden balls are kept by the billing ledger ("silver", "gold"), coins doubled for owners of the
	// coin doubler; the HUD counts its labels up to the balances; a reward pop-up banks its amount with fly-in copies.
	[Fact]
	public void WalletKeepsCoinsAndBallsAndTheHudCountsUpToThem() {
		PlayerPrefs.SetInt("showCoins", 1);
		CashMgr.addCash(100, false);
		CashMgr.addBall(12, false);
		Unibiller.TestMarkBought("com.nordefen.SoccerRally2.coindoubler");
		CashMgr.addCash(100, false);
		CashMgr.spendCash(50);
		Assert.Equal(250, CashMgr.getTotalCash());
		Assert.Equal(250m, Unibiller.GetCurrencyBalance("silver"));
		Assert.Equal(12m, Unibiller.GetCurrencyBalance("gold"));
		Assert.Equal(200, PlayerPrefs.GetInt("STAT_CASH"));
		Assert.Equal(12, PlayerPrefs.GetInt("STAT_BALLS"));

		CashButton hud = Hud();
		Assert.True(hud.showBalls);
		Engine.Run(1f);
		Assert.Equal("250", hud.cashLable.text);
		Assert.Equal("12", hud.BallLabel.text);
		CashMgr.spendBalls(5);
		hud.ChangeTotalCash(false, false, true, false, 0f);
		Engine.Run(4f);
		Assert.Equal("7", hud.BallLabel.text);
		Assert.Equal(CashButton.state.Open, hud._state);

		GameObject go = Inactive("CashMessage");
		CashMessage message = Fill(go.AddComponent<CashMessage>());
		Child(message.sprite, "PFX").AddComponent<ParticleSystem>();
		message.amount = 3;
		go.SetActive(true);
		message.Bank();
		Engine.Run(1.2f);
		Assert.Equal("x0", message.label.text);
		Assert.Equal(3, message.targetHook.childCount);
		Assert.Equal("CoinBig_Blur", message.targetHook.GetChild(0).GetComponent<UISprite>().spriteName);
		Assert.Empty(Engine.Errors);
	}

	// J23: the shop button opens the store on the golden-ball list: its rows are the billing inventory's items that
	// the list names, in the inventory's order, with their prices; the cover hides the main camera and garage touch.
	// A second tab click while the list swaps is ignored; closing slides the store out and gives both back.
	[Fact]
	public void ShopButtonOpensTheBallListAndBackClosesTheStore() {
		TournamentGarageMgr tgm = Garage();
		Store store = Shop();
		store.GoldItems = new[] { Item("gold.10"), Item("gold.50"), Item("gold.100") };
		store.CoinItems = new[] { Item("coins.1000") };
		Sell("coins.1000", "$0.99");
		Sell("gold.50", "$1.99");
		Sell("gold.10", "$0.99");
		new GameObject("StoreButton").AddComponent<StoreButton>().SendMessage("GotoShop");
		Engine.Run(2f);
		Assert.Equal(2, store.ItemsHook.childCount);
		Assert.Equal("gold.50", Row(store, 0).itemID);
		Assert.Equal("$1.99", Row(store, 0).priceLabel.text);
		Assert.True(store.GoldButton.Hightlighted);
		Assert.Equal(Vector3.zero, store.MainStoreTrans.localPosition);
		Assert.False(GameObject.FindGameObjectWithTag("MainCamera").camera.enabled);
		Assert.True(tgm.GUIDisable.collider.enabled);

		store.SendMessage("ShowCoins");
		store.SendMessage("ShowGBs");
		Engine.Run(1f);
		Assert.Equal(1, store.ItemsHook.childCount);
		Assert.Equal("coins.1000", Row(store, 0).itemID);

		store.BackButtonCallBack();
		Engine.Run(1.5f);
		Assert.False(store.StoreOpen);
		Assert.False(store.HookPanel.enabled);
		Assert.Equal(Vector3.right * 2000, store.MainStoreTrans.localPosition);
		Assert.True(GameObject.FindGameObjectWithTag("MainCamera").camera.enabled);
		Assert.False(tgm.GUIDisable.collider.enabled);
		Assert.Empty(Engine.Errors);
	}

	// J24 (with J26's button for more slots): buying an item that the billing service charges (a test marks it
	// paid) sets IAPDONE, gives the boost gauge its extra slot and rebuilds the list, where the owned
	// non-consumable reads PURCHASED with its buy button disabled; the menu lock lifts. A coin pack's coins,
	// credited by the billing inventory, reach the HUD.
	[Fact]
	public void PaidItemsSetIapDoneAddTheBoostSlotAndCreditCoins() {
		TournamentGarageMgr tgm = Garage();
		MenuBoostGauge gauge = Gauge();
		Store store = Shop();
		store.ExtraItems = new[] { Item(Boost1) };
		store.CoinItems = new[] { Item("coins.1000") };
		Sell(Boost1, "$1.99", PurchaseType.NonConsumable);
		Sell("coins.1000", "$0.99");
		Unibiller.TestMapCurrency("coins.1000", "silver", 1000);
		gauge.SendMessage("GetMoreSlots");
		Engine.Run(2f);
		Assert.Equal("$1.99", Row(store, 0).priceLabel.text);

		Unibiller.TestMarkBought(Boost1);
		Row(store, 0).buyButton.SendMessage("OnClick");
		Assert.Equal(1, PlayerPrefs.GetInt("IAPDONE"));
		Assert.Equal(1, store.IAPDONE);
		Assert.Equal(4, MatchSettings.player1BoostMax);
		Assert.True(MenuButton.DisableAll);
		Engine.Run(2f);
		Assert.False(MenuButton.DisableAll);
		Assert.Equal("PURCHASED", Row(store, 0).priceLabel.text);
		Assert.True(Row(store, 0).buyButton.Disabled);

		store.SendMessage("ShowCoins");
		Engine.Run(1f);
		Unibiller.TestMarkBought("coins.1000");
		Row(store, 0).buyButton.SendMessage("OnClick");
		Engine.Run(2f);
		Assert.Equal(1000, CashMgr.getTotalCash());
		Assert.Equal("1000", tgm._CashButton.cashLable.text);
		Assert.Equal("$0.99", Row(store, 0).priceLabel.text);
		Assert.Empty(Engine.Errors);
	}

	// Unpaid (the billing stand-in's answer): the purchase fails with an alert, the menu lock lifts and nothing is
	// set; a restore with nothing to restore shows nothing.
	[Fact]
	public void UnpaidPurchaseFailsAndUnlocksTheMenu() {
		Store store = Shop();
		store.CoinItems = new[] { Item("coins.1000") };
		Sell("coins.1000", "$0.99");
		store.ShowStore(0);
		Engine.Run(2f);
		Application.platform = RuntimePlatform.Android;
		string alert = null;
		Debug.Listener = (type, line) => { if (line.StartsWith("Alert")) alert = line; };
		Row(store, 0).buyButton.SendMessage("OnClick");
		Assert.Equal("Alert: STORE: coins.1000 FAILED", alert);
		Engine.Run(0.2f);
		Assert.False(MenuButton.DisableAll);
		Assert.Equal(0, PlayerPrefs.GetInt("IAPDONE"));
		Assert.Equal(0, CashMgr.getTotalCash());
		alert = null;
		store.RestoreButtonCallBack();
		Assert.Null(alert);
		Assert.Empty(Engine.Errors);
	}

	static AdColonyBasic Ads() {
		GameObject go = Inactive("AdColony");
		AdColonyBasic ads = go.AddComponent<AdColonyBasic>();
		ads.zoneId1 = "zone1";
		ads.zoneId2 = "zone2";
		go.SetActive(true);
		return ads;
	}

	// J25: the store's free row sends its function: a ready video plays with the music down, and once it has been
	// shown it pays what the row shows, here 5 golden balls, and the HUD counts them. The offer-wall row opens a
	// ready wall.
	[Fact]
	public void FreeVideoRowPaysTheBallsItShows() {
		AdColonyBasic ads = Ads();
		CashButton hud = Hud();
		Store store = Shop();
		store.FreeItems = new[] { Item("free.video", "adColonyBalls", "5"), Item("free.wall", "Chartboost") };
		Sell("free.video", "");
		Sell("free.wall", "");
		store.ShowStore(4);
		Engine.Run(2f);
		StoreItem row = Row(store, 0);
		Assert.Equal("FREE", row.priceLabel.text);
		Assert.Equal("x5", row.titleLabel2.text);

		AdColony.TestMakeVideoAvailable("zone2");
		row.buyButton.SendMessage("OnClick");
		Assert.False(AdColony.IsVideoAvailable("zone2"));
		Assert.Equal(0f, MusicMgr.instance.adVolumeTarget);
		AdColony.TestFinishVideo(true);
		Assert.True(ads.videoComplete);
		Assert.Equal(1f, MusicMgr.instance.adVolumeTarget);
		Assert.Equal(5, CashMgr.getTotalBalls());
		Engine.Run(1f);
		Assert.Equal("5", hud.BallLabel.text);

		Chartboost.TestCacheMoreApps();
		Row(store, 1).SendMessage("OnClick");
		Assert.False(Chartboost.hasMoreApps());
		Assert.Empty(Engine.Errors);
	}

	// The garage's free-boost offer asks whether a video may be shown while fewer than five store videos were
	// shown; yes plays the boost video, which fills one charge only once it has been shown. After five shows only a
	// rewarded (V4VC) video is offered.
	[Fact]
	public void BoostVideoFillsOneChargeAndOffersStopAfterFiveShows() {
		Ads();
		TournamentGarageMgr tgm = Garage();
		Gauge();
		Store store = Shop();
		Engine.Run(1f);
		AdColony.TestMakeVideoAvailable("zone1");
		Assert.True(store.isVideoAvaliable());
		tgm.BoostForAd();
		Engine.Run(1f);
		tgm._GarageMessageBox.Yes();
		AdColony.TestFinishVideo(false);
		Assert.Equal(0, PlayerPrefs.GetInt("player1BoostCount"));
		AdColony.TestMakeVideoAvailable("zone1");
		store.adColonyBoost();
		AdColony.TestFinishVideo(true);
		Engine.Run(0.5f);
		Assert.Equal(1, PlayerPrefs.GetInt("player1BoostCount"));
		Assert.Equal(0, CashMgr.getTotalBalls());

		for (int i = 0; i < 3; i++) {
			AdColony.TestMakeVideoAvailable("zone1");
			store.adColonyBalls();
		}
		AdColony.TestMakeVideoAvailable("zone1");
		Assert.False(store.isVideoAvaliable());
		store.adColonyBalls();
		Assert.True(AdColony.IsVideoAvailable("zone1"));
		AdColony.TestMakeV4VCAvailable();
		Assert.True(store.isVideoAvaliable());
		Assert.Empty(Engine.Errors);
	}

	// J26: with 4 golden balls at 3 a charge, one charge spends 3 balls, is saved, and the rest are priced at the
	// remote discount; short of balls, buying all is refused with the garage's message; buying all fills to MAX
	// and offers more slots.
	[Fact]
	public void BoostChargesAreBoughtWithGoldenBalls() {
		RemoteSettings.BoostBasePrice = 3;
		RemoteSettings.BoostDiscount = 0.6f;
		try {
			TournamentGarageMgr tgm = Garage();
			CashMgr.addBall(4, false);
			MenuBoostGauge gauge = Gauge();
			Assert.Equal("x3", gauge.SingleCost.text);
			gauge.SendMessage("FillSingle");
			Assert.Equal(1, CashMgr.getTotalBalls());
			Assert.Equal(1, PlayerPrefs.GetInt("player1BoostCount"));
			Assert.Equal("x4", gauge.AllCost.text);

			gauge.SendMessage("FillAll");
			Engine.Run(1f);
			Assert.Equal("You do not have enough Golden Balls.", tgm._GarageMessageBox.MessageText.text);
			Assert.Equal(1, CashMgr.getTotalBalls());
			CashMgr.addBall(3, false);
			gauge.SendMessage("FillAll");
			Engine.Run(1f);
			Assert.Equal(0, CashMgr.getTotalBalls());
			Assert.Equal(3, PlayerPrefs.GetInt("player1BoostCount"));
			Assert.Equal("MAX", gauge.SingleCost.text);
			Assert.True(gauge.GetMoreButtonGo.activeSelf);
			Assert.False(gauge.BuyButtonsGo.activeSelf);
			Assert.Empty(Engine.Errors);
		} finally {
			RemoteSettings.BoostBasePrice = 5;
			RemoteSettings.BoostDiscount = 0.8f;
		}
	}

	static string[] Names(Transform hook) {
		string[] names = new string[hook.childCount];
		for (int i = 0; i < names.Length; i++) {
			names[i] = hook.GetChild(i).name;
		}
		return names;
	}
}
