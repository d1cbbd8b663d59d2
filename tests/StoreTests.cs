using UnityEngine;
using Xunit;

// Paint-shop menus and the decal grant, car paint textures, wallet and cash HUD, the store, purchases,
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

	// A paint-shop button prefab holding T, its menu button on the prefab itself sending function to the garage.
	static GameObject PaintButton<T>(string name, string function) where T : Component {
		GameObject go = Engine.Prefab(name);
		T part = go.AddComponent<T>();
		typeof(T).GetField("menuButton").SetValue(part, Button(go, null, function));
		Fill(part, true, typeof(PaintSet));
		return go;
	}

	// The garage's paint shop: cars Rally and Limp, each with four layer slots (the first two bought, the first set to
	// Flame), decal sets at Side, Roof, Side and the special Camo; decals Flame and Tiger (Side, Stripes) and Skull
	// (Roof, Skulls); red and white; the national team Brazil.
	static PaintMgr PaintShop() {
		GameObject go = Inactive("PaintMgr");
		PaintMgr paint = go.AddComponent<PaintMgr>();
		paint.PaintDecalLayerPrefab = PaintButton<DecalLayer>("Layer", "SelectLayer");
		paint.LocationsPrefab = PaintButton<DecalLocationButton>("Location", "SelectLocation");
		paint.CatagorysPrefab = PaintButton<DecalCatagoryButton>("Catagory", "SelectCatagory");
		paint.DecalButtonPrefab = PaintButton<DecalButton>("Decal", "SelectDecal");
		paint.ColorButton = PaintButton<PaintColorButton>("Colour", "BaseColor");
		paint.SpecialButton = PaintButton<PaintColorButton>("Special", "SelectSpecial");
		paint.FlagButton = PaintButton<PaintColorButton>("Flag", "SelectFlag");
		Fill(paint);
		foreach (Transform hook in new[] { paint.PaintDecalLayerHook, paint.LocationsHook, paint.Catagorys2Hook, paint.DecalMenuHook, paint.ColorMenuHook }) {
			hook.gameObject.AddComponent<UITable>();
		}
		paint.decalListPanelTrans.gameObject.AddComponent<UIPanel>();
		paint.CarPaints = new PaintCarSet[2];
		paint.Cars = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			PaintCarSet car = paint.CarPaints[i] = Fill(Child(paint, i == 0 ? "Rally" : "Limp").AddComponent<PaintCarSet>());
			paint.Cars[i] = car.gameObject;
			car.layers = new[] { new PaintLayer { purcased = true, layerSet = true, name = "Flame" }, new PaintLayer { purcased = true }, new PaintLayer(), new PaintLayer() };
			foreach (PaintSet.Location location in new[] { PaintSet.Location.Side, PaintSet.Location.Roof, PaintSet.Location.Side }) {
				Child(car.Decals, location.ToString()).AddComponent<PaintSet>().location = location;
			}
			Child(car.Specials, "Camo").AddComponent<PaintSet>();
		}
		paint.PaintDecals.Add(Decal("Flame", PaintSet.Location.Side, PaintSet.Catagorys.Stripes));
		paint.PaintDecals.Add(Decal("Tiger", PaintSet.Location.Side, PaintSet.Catagorys.Stripes));
		paint.PaintDecals.Add(Decal("Skull", PaintSet.Location.Roof, PaintSet.Catagorys.Skulls));
		paint.PaintColors = new Color32[] { new Color32(255, 0, 0, 255), new Color32(255, 255, 255, 255) };
		Team("Brazil").transform.parent = paint.interTeams;
		go.SetActive(true);
		return paint;
	}

	// The layer slots end at the first unbought one; locations, categories (owned/total) and decals follow the
	// owned decals; the colour buttons are named by hue, saturation and brightness; the daily deal grants a new decal.
	[Fact]
	public void PaintShopMenusShowOwnedDecalsAndTheDealGrantsAnUnownedOne() {
		PlayerPrefs.SetInt("Flame", 1);
		PaintMgr paint = PaintShop();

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

	// The car painter (inactive) with mounts layer_1 up to layer_n and that many slots for each car and backup.
	static TextureMakerNew Painter(int n) {
		GameObject go = Inactive("TextureCreator");
		TextureMakerNew maker = Fill(go.AddComponent<TextureMakerNew>());
		maker._camera = go.AddComponent<Camera>();
		Transform[] mounts = { maker.layer_1, maker.layer_2, maker.layer_3, maker.layer_4 };
		maker.carLayers = new TextureLayer[n];
		maker.car1Layers = new TextureLayer[n];
		maker.car2Layers = new TextureLayer[n];
		maker.car1LayersBK = new TextureLayer[n];
		maker.car2LayersBK = new TextureLayer[n];
		for (int i = 0; i < n; i++) {
			maker.carLayers[i] = new TextureLayer { layerTranform = mounts[i] };
			maker.car1Layers[i] = new TextureLayer();
			maker.car2Layers[i] = new TextureLayer();
			maker.car1LayersBK[i] = new TextureLayer();
			maker.car2LayersBK[i] = new TextureLayer();
		}
		return maker;
	}

	// A render asked for while another runs is dropped; car 2 is staged in its colour and drawn into
	// TEAM2_TEXTURE; on resume both cars are redrawn from their backups, car 1 then car 2.
	[Fact]
	public void SecondCarRendersToTeam2AndResumeRedrawsBothCars() {
		Design("PaintDesignes/Van/Stripes/S1");
		Resources.Register("PaintDesignes/_Extras/Van_Extras", Engine.Prefab("Van_Extras"));
		TextureMakerNew maker = Painter(1);
		Transform layer1 = maker.layer_1;
		maker.car2Layers[0] = new TextureLayer { active = true, layerLocation = "Stripes", layerName = "S1", layerColor = Color.blue };
		maker.car2_Number = 7;
		maker.gameObject.SetActive(true);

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

	// The older painter, asked for both cars, captures car 1 into its texture and then car 2 into its own.
	[Fact]
	public void OlderPainterCapturesCar1ThenCar2() {
		GameObject go = Inactive("TextureMaker");
		TextureMaker maker = Fill(go.AddComponent<TextureMaker>());
		maker.target_Team1_1X = new RenderTexture(8, 8, 24);
		maker.target_Team2_1X = new RenderTexture(8, 8, 24);
		maker.targetMaterial_car1 = new Material((Shader)null);
		maker.targetMaterial_car2 = new Material((Shader)null);
		go.SetActive(true);

		maker.renderBothCars();
		Engine.Frames(4);
		Assert.Same(maker.textureTeam1, maker.targetMaterial_car1.mainTexture);
		Assert.Null(maker.targetMaterial_car2.mainTexture);
		Engine.Frames(4);
		Assert.Same(maker.target_Team2_1X, maker._camera.targetTexture);
		Assert.Same(maker.textureTeam2, maker.targetMaterial_car2.mainTexture);
		Assert.False(maker.shouldRenderCar2);
		Assert.Empty(Engine.Errors);
	}

	// A paint design's prefab: one tinted mesh, named after the end of its path.
	static void Design(string path) {
		GameObject design = Engine.Prefab(path.Substring(path.LastIndexOf('/') + 1));
		design.AddComponent<PaintColorGroup>();
		design.AddComponent<MeshRenderer>().material = new Material((Shader)null);
		Resources.Register(path, design);
	}

	// The garage scene with its paint shop, car painter, player's flag and tournaments, and the parts that set adds.
	internal static void PaintGarage(System.Action<TournamentGarageMgr> set = null) {
		PaintShop();
		GarageTests.Garage(tgm => {
			tgm._CashButton = Hud();
			tgm.PaintTrans = Child(tgm, "PaintPanel").transform;
			tgm._TextureMaker = Painter(4);
			tgm._TextureMaker.gameObject.SetActive(true);
			tgm._MatchFlags = Panel<MatchFlags>("MatchFlags", flags => {
				flags.garageMode = true;
				flags.flag1 = new Material((Shader)null);
				flags.flagBig1 = new Material((Shader)null);
				flags.flagBig2 = new Material((Shader)null);
			});
			if (set != null) {
				set(tgm);
			}
		});
		Panel<TournamentMgr>("TournamentMgr");
	}

	static void Click(Transform hook, string name) {
		hook.Find(name).gameObject.SendMessage("OnClick");
		Engine.Run(0.1f);
	}

	// From the garage's paint button: Rally's "add layer" slot is bought and takes the owned Flame (not the
	// unowned Tiger) in red, the base turns red, the special Camo and the flag Brazil are picked and TEAM1_TEXTURE is
	// drawn from them; the swap to Limp repaints it, and Limp buys a layer, puts on Skull, the one decal of the Roof's
	// Skulls, and buys until the coins fall short; back closes the paint panel; the reloaded garage keeps it all and
	// paints the car with it.
	[Fact]
	public void PaintShopPaintsTheShownCarAndTheGarageKeepsIt() {
		PlayerPrefs.SetInt("Flame", 1);
		PlayerPrefs.SetInt("Skull", 1);
		CashMgr.addCash(2500, false);
		Resources.Register("Car_Limp_SR2", Engine.Prefab("Car_Limp_SR2"));
		Design("PaintDesignes/Rally/Decals/Flame");
		Design("PaintDesignes/Rally/Camo");
		Design("PaintDesignes/Limp/Decals/Skull");
		Texture2D brazil = new Texture2D(2, 2);
		Resources.Register("Flags/Brazil", brazil);
		Engine.Scenes["Menu_TournamentView"] = () => PaintGarage();
		PaintGarage();
		TournamentGarageMgr tgm = TournamentGarageMgr.instance;
		PaintMgr paint = PaintMgr.instance;
		TextureMakerNew maker = tgm._TextureMaker;
		System.Action<string> send = function => {
			tgm.gameObject.SendMessage(function);
			Engine.Run(1f);
		};
		send("CarMenu");
		send("PaintMenu");
		Click(paint.PaintDecalLayerHook, "2");
		Assert.Equal(1500, CashMgr.getTotalCash());
		Click(paint.LocationsHook, "Side");
		Click(paint.Catagorys2Hook, "Stripes");
		Click(paint.DecalMenuHook, "Tiger");
		Assert.False(paint.CarPaints[0].layers[2].layerSet);
		Click(paint.DecalMenuHook, "Flame");
		Click(paint.ColorMenuHook, "_0_11");
		send("ColorMenu");
		Click(paint.ColorMenuHook, "_0_11");
		send("SpecialMenu");
		Click(paint.ColorMenuHook, "Special(Clone)");
		Assert.Equal("TEAM1_TEXTURE", maker._camera.targetTexture.name);
		Assert.Equal("Camo", maker.car_Base);
		Assert.Equal(Color.red, maker.car_Base_Color);
		Assert.Equal("Flame", maker.carLayers[2].layerName);
		Assert.Equal("Decals/", maker.carLayers[2].layerLocation);
		Assert.Equal(Color.red, maker.carLayers[2].layerColor);
		send("FlagMenu");
		Click(paint.ColorMenuHook, "Brazil");
		Assert.Equal("Brazil", TournamentMgr.instance.customPlayersInterTeam);
		Assert.True(tgm._MatchFlags.SP1.activeSelf);
		Assert.Same(brazil, tgm._MatchFlags.flag1.mainTexture);

		tgm.BackButtonCallBack();
		Engine.Run(1f);
		Assert.Equal(TournamentGarageMgr.MenuState.CarsMenuOpen, tgm._MenuState);
		tgm.swapCarNumber = 1;
		tgm.SwapCarNow();
		Engine.Run(0.2f);
		Assert.Equal(1, maker.car1_Number);
		Assert.Equal("_Empty", maker.car_Base);
		send("PaintMenu");
		Click(paint.PaintDecalLayerHook, "2");
		Assert.Equal(new[] { "Side", "Roof" }, Names(paint.LocationsHook));
		Click(paint.LocationsHook, "Roof");
		Click(paint.Catagorys2Hook, "Skulls");
		Click(paint.DecalMenuHook, "Skull");
		Assert.Equal("Skull", maker.carLayers[2].layerName);
		Click(paint.PaintDecalLayerHook, "3");
		Assert.Equal(500, CashMgr.getTotalCash());
		Assert.False(paint.CarPaints[1].layers[3].purcased);

		Application.LoadLevel("Menu_TournamentView");
		Engine.Frames(2);
		PaintLayer flame = PaintMgr.instance.CarPaints[0].layers[2];
		Assert.True(flame.purcased && flame.layerSet);
		Assert.Equal(Color.red, flame._Color);
		Assert.True(PaintMgr.instance.CarPaints[1].layers[2].purcased);
		Assert.Equal("Brazil", TournamentMgr.instance.customPlayersInterTeam);
		maker = TournamentGarageMgr.instance._TextureMaker;
		Assert.Equal(Color.red, maker.baseTransform.Find("Camo(Clone)").renderer.material.color);
		Assert.Equal(Color.red, maker.layer_3.Find("Flame(Clone)").renderer.material.color);
		Assert.Empty(Engine.Errors);
	}

	// Coins and golden balls are kept by the billing ledger ("silver", "gold"), coins doubled for owners of the
	// coin doubler; the HUD counts its labels up to the balances; a reward pop-up banks its amount with fly-in copies,
	// gone once they land.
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
		Engine.Run(0.3f);
		Assert.Equal("CoinBig_Blur", message.targetHook.GetChild(0).GetComponent<UISprite>().spriteName);
		Engine.Run(0.9f);
		Assert.Equal("x0", message.label.text);
		Assert.Equal(0, message.targetHook.childCount);
		Assert.Empty(Engine.Errors);
	}

	// The shop button opens the store on the golden-ball list: its rows are the billing inventory's items that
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

	// With the button for more slots: buying an item that the billing service charges (a test marks it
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

	// The store's free row sends its function: a ready video plays with the music down, and once it has been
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

	// With 4 golden balls at 3 a charge, one charge spends 3 balls, is saved, and the rest are priced at the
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
