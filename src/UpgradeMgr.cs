/*
 * Builds the garage upgrade menus from a hierarchy in which each car node's children are
 * categories and each category's children carry UpgradeNode components, and copies stored spec
 * values onto a car's physics components. The menus form a chain: AddSpecMenu lists specs,
 * AddUpgradesMenu lists categories for one spec and records it in tempSpec, and
 * AddUpgradesNodesMenu lists one category's nodes for that recorded spec. AddUpgradesNodesMenuAll
 * lists every category's nodes for a given spec. Each builder clears its hook's children first and
 * has the hook's UITable reposition. The Apple methods write current, averaged or debug-adjusted
 * values onto the car, then run the recalculation calls.
 */
using System;
using UnityEngine;

public class UpgradeMgr : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so other code reaches the live manager through it and
	/// finds null once it is destroyed.
	/// </summary>
	public static UpgradeMgr instance;

	public enum SPEC_MODES { STOCK, UPGRADED }

	/// <summary>
	/// Indexed by car number in every method below.
	/// </summary>
	public UpgradeCarNode[] Cars;

	public UpgradeCarNode[] OfferCars;

	public GameObject upgradeButton;

	public GameObject upgradePanel;

	public GameObject upgradePanelHook;

	public GameObject upgradeNodeButton;

	public GameObject upgradeNodeHook;

	public GameObject upgradeSpecButtonPrefab;

	public Transform upgradeSpecHook;

	public GameObject upgradeCardIconPrefab;

	public int totalCars;

	public int totalBought;

	/// <summary>
	/// Holds the spec from the last AddUpgradesMenu or AddUpgradesNodesMenuAll call;
	/// AddUpgradesNodesMenu filters by it, so it must run after one of them.
	/// </summary>
	public int tempSpec;

	public int catagoryCount;

	public UILabel NoUpdgradesLabel;

	public UIPanel NoUpdgradesPanel;

	private Holoville.HOTween.Sequence NoUpdgradesSequence;

	/// <summary>
	/// First node of the current spec added by the last node-menu build, and upgradeCount is how
	/// many were added; both are reset at the start of each build.
	/// </summary>
	public UpgradeNode tempFirstNode;

	public int upgradeCount;

	public CarStatsPanel _CarStatsPanel;

	/// <summary>
	/// Used for stat labels in AddUpgradesNodesMenuAll: green for a change that helps, red for one
	/// that hurts.
	/// </summary>
	private Color green = new Color32(0, 200, 0, byte.MaxValue);

	private Color red = new Color32(200, 0, 0, byte.MaxValue);

	private void OnDestroy()
	{
		UpgradeMgr.instance = null;
	}

	private void Awake()
	{
		UpgradeMgr.instance = this;
	}

	private void Start()
	{
		if (NoUpdgradesPanel)
		{
			// The panel starts invisible so showNoUpdgrades can fade it in from alpha 0.
			NoUpdgradesPanel.alpha = 0f;
		}
		// The counters are added to, not reset, so they end at their serialized values plus the
		// car count and the purchased-car count.
		for (int i = 0; i < Cars.Length; i++)
		{
			totalCars++;
			if (Cars[i].Purcased)
			{
				totalBought++;
			}
		}
	}

	/// <summary>
	/// Rebuilds one button per spec from the car's start spec to its max spec inclusive, each
	/// carrying its SpecNumber; for example, start 2 and max 4 give three buttons.
	/// </summary>
	public void AddSpecMenu(int carNumber)
	{
		print("AddSpecMenu");
		UpgradeCarNode upgradeCarNode = Cars[carNumber];
		// Object.Destroy is deferred to the end of the frame, so childCount stays fixed and a
		// forward loop reaches every old child.
		for (int i = 0; i < upgradeSpecHook.transform.childCount; i++)
		{
			UnityEngine.Object.Destroy(upgradeSpecHook.transform.GetChild(i).gameObject);
		}
		for (int j = upgradeCarNode.getStartSpec(); j <= upgradeCarNode.getMaxSpec(); j++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(upgradeSpecButtonPrefab) as GameObject;
			gameObject.transform.parent = upgradeSpecHook.transform;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localScale = Vector3.one;
			UpgradeSpecButton component = gameObject.GetComponent<UpgradeSpecButton>();
			component.label.text = "Upgrades for " + upgradeCarNode.getSpecLetter(j) + "-Spec";
			component.SpecNumber = j;
		}
		// Has the UITable lay out the newly added buttons.
		upgradeSpecHook.GetComponent<UITable>().repositionNow = true;
	}

	/// <summary>
	/// Removes the category buttons without building new ones; the destroys are deferred as in
	/// AddSpecMenu.
	/// </summary>
	public void clearUpgradeCatagorys()
	{
		for (int i = 0; i < upgradePanelHook.transform.childCount; i++)
		{
			UnityEngine.Object.Destroy(upgradePanelHook.transform.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// Destroys the old category buttons, then builds the new ones in a coroutine so the build
	/// starts after those deferred destroys have taken effect.
	/// </summary>
	public void AddUpgradesMenu(int carNumber, int specNumber)
	{
		if (upgradePanelHook.transform.childCount > 0)
		{
			for (int i = 0; i < upgradePanelHook.transform.childCount; i++)
			{
				UnityEngine.Object.Destroy(upgradePanelHook.transform.GetChild(i).gameObject);
			}
		}
		base.StartCoroutine(AddUpgradesMenuAfter(carNumber, specNumber));
	}

	private System.Collections.IEnumerator AddUpgradesMenuAfter(int carNumber, int specNumber)
	{
		tempSpec = specNumber;
		UpgradeCarNode car = Cars[carNumber];
		// The short wait lets the old buttons leave the hook, so the name check and childCount
		// below see only buttons built in this pass.
		yield return new WaitForSeconds(0.01f);
		// Each child of the car is a category; it gets a button when at least one of its nodes has
		// the chosen spec, and both counts cover only those nodes.
		foreach (Transform i in car.transform)
		{
			bool found = false;
			int total = 0;
			int totalPurchased = 0;
			foreach (Transform upgrades in i)
			{
				UpgradeNode node = upgrades.GetComponent<UpgradeNode>();
				node.LOAD();
				if (node.getSpec() == specNumber)
				{
					total++;
					if (node.purchased)
					{
						totalPurchased++;
					}
					// A category whose name already matches a button under the hook is not added
					// again; buttons are named from _Catagory below.
					bool alreadyAdded = false;
					foreach (Transform catagorys in upgradePanelHook.transform)
					{
						if (catagorys.name == node.transform.parent.name)
						{
							alreadyAdded = true;
						}
					}
					if (!alreadyAdded)
					{
						// found is set even when every matching node is purchased, so fully bought
						// categories still get a button.
						found = true;
					}
				}
			}
			if (found)
			{
				UpgradeCatagory catagory = i.GetComponent<UpgradeCatagory>();
				GameObject button = UnityEngine.Object.Instantiate(upgradeButton) as GameObject;
				button.transform.parent = upgradePanelHook.transform;
				button.transform.localPosition = Vector3.zero;
				button.transform.localScale = Vector3.one;
				UpgradeButton _upgradeButton = button.GetComponent<UpgradeButton>();
				// For example, 2 purchased out of 5 matching nodes reads "Purchased - 2/5".
				_upgradeButton.total.text = "Purchased - " + totalPurchased.ToString() + "/" + total.ToString();
				_upgradeButton.lable.text = catagory.getCatagory();
				_upgradeButton.gameObject.name = catagory._Catagory.ToString();
				_upgradeButton._UpgradeCatagory = catagory;
			}
		}
		// The dot count follows the number of category buttons built in this pass.
		catagoryCount = upgradePanelHook.transform.childCount;
		UIDots.instance.changeDots(catagoryCount);
		upgradePanelHook.GetComponent<UITable>().repositionNow = true;
		// With no category buttons, the message is chosen by the car's S_Spec flag and then faded
		// in.
		if (catagoryCount == 0)
		{
			Debug.LogError("No Upgrades");
			if (car.S_Spec)
			{
				NoUpdgradesLabel.text = "No Upgrades avaliable.\n\nThis car is S-Spec, and has been already been finely tuned!";
			}
			else
			{
				NoUpdgradesLabel.text = "No Upgrades avaliable.\n\nYou have purchased all the upgrades for this car.";
			}
			showNoUpdgrades();
		}
		yield break;
	}

	/// <summary>
	/// Kills any running fade before starting a new one, so two tweens never drive the panel alpha
	/// at once; fading in takes 1.4 seconds.
	/// </summary>
	public void showNoUpdgrades()
	{
		if (NoUpdgradesSequence != null)
		{
			NoUpdgradesSequence.Kill();
		}
		NoUpdgradesSequence = new Holoville.HOTween.Sequence();
		NoUpdgradesSequence.Insert(0f, Holoville.HOTween.HOTween.To(NoUpdgradesPanel, 1.4f, new Holoville.HOTween.TweenParms().Prop("alpha", 1f).Ease(Holoville.HOTween.EaseType.Linear)));
		NoUpdgradesSequence.Play();
	}

	/// <summary>
	/// Fades the panel back to alpha 0 over 0.8 seconds, first killing any running fade.
	/// </summary>
	public void HideNoUpdgrades()
	{
		if (NoUpdgradesSequence != null)
		{
			NoUpdgradesSequence.Kill();
		}
		NoUpdgradesSequence = new Holoville.HOTween.Sequence();
		NoUpdgradesSequence.Insert(0f, Holoville.HOTween.HOTween.To(NoUpdgradesPanel, 0.8f, new Holoville.HOTween.TweenParms().Prop("alpha", 0f).Ease(Holoville.HOTween.EaseType.Linear)));
		NoUpdgradesSequence.Play();
	}

	/// <summary>
	/// Rebuilds the node buttons for the one category passed in, keeping only nodes whose spec
	/// equals tempSpec, and adds one unlabelled icon per stat effect on each node.
	/// </summary>
	public void AddUpgradesNodesMenu(int carNumber, UpgradeCatagory _catagory)
	{
		print("AddUpgradesNodesMenu");
		UpgradeCarNode upgradeCarNode = Cars[carNumber];
		for (int i = 0; i < upgradeNodeHook.transform.childCount; i++)
		{
			UnityEngine.Object.Destroy(upgradeNodeHook.transform.GetChild(i).gameObject);
		}
		tempFirstNode = null;
		upgradeCount = 0;
		foreach (Transform transform in upgradeCarNode.transform)
		{
			UpgradeCatagory component = transform.GetComponent<UpgradeCatagory>();
			// Categories are matched by component reference, not by name.
			if (component == _catagory)
			{
				foreach (Transform transform2 in component.transform)
				{
					UpgradeNode component2 = transform2.GetComponent<UpgradeNode>();
					component2.LOAD();
					if (tempSpec == component2.getSpec())
					{
						if (upgradeCount == 0)
						{
							tempFirstNode = component2;
						}
						upgradeCount++;
						GameObject gameObject = UnityEngine.Object.Instantiate(upgradeNodeButton) as GameObject;
						gameObject.transform.parent = upgradeNodeHook.transform;
						gameObject.transform.localPosition = Vector3.zero;
						gameObject.transform.localScale = Vector3.one;
						UpgradeNodeButton component3 = gameObject.GetComponent<UpgradeNodeButton>();
						component3.lable.text = Language.Get(component2.Title, "UPGRADES");
						component3.Description.text = Language.Get(component2.Description, "UPGRADES");
						component3.SubTitle.text = Language.Get(component2.SubTitle, "UPGRADES");
						if (!component2.purchased)
						{
							// An unpurchased node costing 500 shows "BUY - $500" on a blue button;
							// purchased nodes get gray buttons and purchased labels instead.
							string text = "$" + component2.cost.ToString();
							component3.BuyLabel1.text = "BUY - " + text;
							component3.BuyLabel2.text = "BUY - " + text;
							component3.ButtonSprite.spriteName = "BlueButton";
						}
						else
						{
							component3.BuyLabel1.text = Language.Get("PURCHASED", "MAIN_MENU");
							component3.BuyLabel2.text = Language.Get("PURCHASED", "MAIN_MENU");
							component3.BuyLabel2.color = Color.gray;
							component3.PriceLabel.text = Language.Get("PURCHASED_LOW", "MAIN_MENU");
							component3.ButtonSprite.spriteName = "GrayButton";
						}
						component3._node = component2;
						component3._UpgradeCatagory = component;
						Debug.LogError("should add");
						for (int j = 0; j < component2.UpgradeStatEffectList._list.Count; j++)
						{
							Debug.Log("ADD");
							GameObject gameObject2 = UnityEngine.Object.Instantiate(upgradeCardIconPrefab) as GameObject;
							gameObject2.transform.parent = component3.iconHooks;
							gameObject2.transform.localPosition = Vector3.zero;
							gameObject2.transform.localScale = Vector3.one;
						}
						component3.iconHooks.GetComponent<UITable>().repositionNow = true;
					}
				}
			}
		}
		upgradeNodeHook.GetComponent<UITable>().repositionNow = true;
	}

	/// <summary>
	/// Rebuilds the node buttons for every category of the car at the given spec and stores that
	/// spec in tempSpec; nothing is built once the car has hit its max spec.
	/// </summary>
	public void AddUpgradesNodesMenuAll(int carNumber, int spec)
	{
		print("AddUpgradesNodesMenuAll");
		UpgradeCarNode upgradeCarNode = Cars[carNumber];
		for (int i = 0; i < upgradeNodeHook.transform.childCount; i++)
		{
			UnityEngine.Object.Destroy(upgradeNodeHook.transform.GetChild(i).gameObject);
		}
		tempFirstNode = null;
		tempSpec = spec;
		upgradeCount = 0;
		if (!upgradeCarNode.HitMaxSpec)
		{
			foreach (Transform transform in upgradeCarNode.transform)
			{
				print(transform.name);
				UpgradeCatagory upgradeCatagory = transform.GetComponent<UpgradeCatagory>();
				foreach (Transform transform2 in upgradeCatagory.transform)
				{
					print(transform2.name);
					UpgradeNode component = transform2.GetComponent<UpgradeNode>();
					component.LOAD();
					if (tempSpec == component.getSpec())
					{
						if (upgradeCount == 0)
						{
							tempFirstNode = component;
						}
						upgradeCount++;
						GameObject gameObject = UnityEngine.Object.Instantiate(upgradeNodeButton) as GameObject;
						gameObject.transform.parent = upgradeNodeHook.transform;
						gameObject.transform.localPosition = Vector3.zero;
						gameObject.transform.localScale = Vector3.one;
						UpgradeNodeButton component2 = gameObject.GetComponent<UpgradeNodeButton>();
						component2.lable.text = Language.Get(component.Title, "UPGRADES");
						component2.Description.text = Language.Get(component.Description, "UPGRADES");
						component2.SubTitle.text = Language.Get(component.SubTitle, "UPGRADES");
						// Names start with 1_ for unpurchased and 2_ for purchased nodes, followed
						// by the cost, so ordering by name puts unpurchased ones first; costs
						// compare as text, so 1_1000 comes before 1_500.
						if (!component.purchased)
						{
							string text = component.cost.ToString();
							component2.BuyLabel1.text = "x" + text;
							gameObject.name = "1_" + text;
							component2.ButtonSprite.spriteName = "BlueButton";
						}
						else
						{
							component2.BuyLabel1.text = Language.Get("PURCHASED", "MAIN_MENU");
							gameObject.name = "2_" + component.cost.ToString();
							component2.BuyLabel1.effectColor = Color.clear;
							component2.coinGO.SetActive(false);
							component2.ButtonSprite.spriteName = "GrayButton";
						}
						component2._node = component;
						component2._UpgradeCatagory = upgradeCatagory;
						component2.BuyButtonTable.repositionNow = true;
						Debug.LogError("should add");
						for (int j = 0; j < component.UpgradeStatEffectList._list.Count; j++)
						{
							Debug.Log("ADD");
							GameObject gameObject2 = UnityEngine.Object.Instantiate(upgradeCardIconPrefab) as GameObject;
							Transform transform3 = gameObject2.transform;
							transform3.parent = component2.iconHooks;
							transform3.localPosition = Vector3.zero;
							transform3.localScale = Vector3.one;
							UpgradeCardIcon component3 = gameObject2.GetComponent<UpgradeCardIcon>();
							// A negative strength already carries its minus sign from ToString, so
							// only positive values get a plus: 5 shows "+5" and -0.2 shows "-0.2".
							component3.InfoLabel.text = component.UpgradeStatEffectList._list[j].EffectStrength.ToString();
							if (component.UpgradeStatEffectList._list[j].EffectStrength > 0f)
							{
								component3.InfoLabel.text = "+" + component3.InfoLabel.text;
							}
							// Colour depends on whether a higher value is better. For grip and top
							// speed a negative change is red, while for 0-60 time, weight and
							// braking distance a positive change is red, so -0.3 Sec shows green.
							// The icon names 1 to 5 give each stat a fixed place when ordered by
							// name.
							switch (component.UpgradeStatEffectList._list[j].statEffects)
							{
							case UpgradeStatEffects.StatEffects.Grip:
								component3.IconSprite.spriteName = "Stats_Big_Grip";
								component3.InfoLabel.text = component3.InfoLabel.text + " g";
								if (component.UpgradeStatEffectList._list[j].EffectStrength < 0f)
								{
									component3.InfoLabel.color = red;
								}
								else
								{
									component3.InfoLabel.color = green;
								}
								gameObject2.name = "5";
								break;
							case UpgradeStatEffects.StatEffects.ZeroToSixty:
								component3.IconSprite.spriteName = "Stats_Big_ZeroSixty";
								component3.InfoLabel.text = component3.InfoLabel.text + " Sec";
								if (component.UpgradeStatEffectList._list[j].EffectStrength > 0f)
								{
									component3.InfoLabel.color = red;
								}
								else
								{
									component3.InfoLabel.color = green;
								}
								gameObject2.name = "2";
								break;
							case UpgradeStatEffects.StatEffects.TopSpeed:
								component3.IconSprite.spriteName = "Stats_Big_TopSpeed";
								component3.InfoLabel.text = component3.InfoLabel.text + " km/h";
								if (component.UpgradeStatEffectList._list[j].EffectStrength < 0f)
								{
									component3.InfoLabel.color = red;
								}
								else
								{
									component3.InfoLabel.color = green;
								}
								gameObject2.name = "1";
								break;
							case UpgradeStatEffects.StatEffects.Wieght:
								component3.IconSprite.spriteName = "Stats_Big_Wieght";
								component3.InfoLabel.text = component3.InfoLabel.text + " Kg";
								if (component.UpgradeStatEffectList._list[j].EffectStrength > 0f)
								{
									component3.InfoLabel.color = red;
								}
								else
								{
									component3.InfoLabel.color = green;
								}
								gameObject2.name = "3";
								break;
							case UpgradeStatEffects.StatEffects.BreakingDistance:
								component3.IconSprite.spriteName = "Stats_Big_Breaking";
								component3.InfoLabel.text = component3.InfoLabel.text + " m";
								if (component.UpgradeStatEffectList._list[j].EffectStrength > 0f)
								{
									component3.InfoLabel.color = red;
								}
								else
								{
									component3.InfoLabel.color = green;
								}
								gameObject2.name = "4";
								break;
							}
							// Resizes the icon to its sprite's native size after the sprite name
							// has changed.
							component3.IconSprite.MakePixelPerfect();
						}
						component2.iconHooks.GetComponent<UITable>().repositionNow = true;
						// Spec numbers 0 to 6 map to sprites F through S; any other value leaves
						// the prefab's sprite as it is.
						switch (spec)
						{
						case 0:
							component2.specSprite.spriteName = "CarSpec_F";
							break;
						case 1:
							component2.specSprite.spriteName = "CarSpec_E";
							break;
						case 2:
							component2.specSprite.spriteName = "CarSpec_D";
							break;
						case 3:
							component2.specSprite.spriteName = "CarSpec_C";
							break;
						case 4:
							component2.specSprite.spriteName = "CarSpec_B";
							break;
						case 5:
							component2.specSprite.spriteName = "CarSpec_A";
							break;
						case 6:
							component2.specSprite.spriteName = "CarSpec_S";
							break;
						}
					}
				}
			}
		}
		// HitMaxSpec skips the loop above, so upgradeCount is also 0 in that case; either way the
		// message is shown instead of updating the dots.
		if (upgradeCount == 0 || upgradeCarNode.HitMaxSpec)
		{
			Debug.LogError("No Upgrades");
			if (upgradeCarNode.S_Spec)
			{
				NoUpdgradesLabel.text = Language.Get("NO_UPGRADES", "MAIN_MENU") + "\n\n" + Language.Get("NO_UPGRADES_S_SPEC", "MAIN_MENU");
			}
			else
			{
				NoUpdgradesLabel.text = Language.Get("NO_UPGRADES", "MAIN_MENU") + "\n\n" + Language.Get("NO_UPGRADES_NORMAL", "MAIN_MENU");
			}
			showNoUpdgrades();
		}
		else
		{
			UIDots.instance.changeDots(upgradeCount);
		}
		upgradeNodeHook.GetComponent<UITable>().repositionNow = true;
	}

	/// <summary>
	/// A purchased node shows the car's setup as it is, while an unpurchased one is previewed
	/// against it. The car comes from TournamentGarageMgr's current car number, not from the node.
	/// </summary>
	public void ShowUpgradeNode(UpgradeNode node)
	{
		print("ShowUpgradeNode");
		CarUpgradeSetup component = Cars[TournamentGarageMgr.instance.currentCarNumber].GetComponent<CarUpgradeSetup>();
		if (node.purchased)
		{
			this._CarStatsPanel._CarUpgradeSetup = component;
			this._CarStatsPanel.updateInfo();
		}
		else
		{
			this._CarStatsPanel.updateInfoWithNode(node, TournamentGarageMgr.instance.currentCarNumber, component);
		}
	}

	/// <summary>
	/// Calls LOAD on every node of the car, has its CarUpgradeSetup run FindForPurcased, then
	/// copies each *_Current value of PurcasedSpec onto the car's Rigidbody, axles, CarDynamics and
	/// Drivetrain.
	/// </summary>
	public void AppleUpgrades(GameObject car, int currentCarNumber)
	{
		Debug.LogError("UPGRADES - AppleUpgrades " + currentCarNumber.ToString(), car);
		foreach (Transform transform in Cars[currentCarNumber].gameObject.transform)
		{
			foreach (Transform transform2 in transform)
			{
				UpgradeNode component = transform2.GetComponent<UpgradeNode>();
				component.LOAD();
			}
		}
		CarUpgradeSetup component2 = Cars[currentCarNumber].gameObject.GetComponent<CarUpgradeSetup>();
		component2.FindForPurcased();
		CarDynamics component3 = car.GetComponent<CarDynamics>();
		Drivetrain component4 = car.GetComponent<Drivetrain>();
		Axle frontAxle = car.GetComponent<Axles>().frontAxle;
		Axle rearAxle = car.GetComponent<Axles>().rearAxle;
		car.GetComponent<Rigidbody>().mass = component2.PurcasedSpec.RigidBody_Mass_Current;
		frontAxle.brakeFrictionTorque = component2.PurcasedSpec.Axle_Front_Brakes_Current;
		frontAxle.suspensionTravel = component2.PurcasedSpec.Axle_Front_Suspension_Travel_Current;
		frontAxle.suspensionRate = component2.PurcasedSpec.Axle_Front_Suspension_Rate_Current;
		frontAxle.antiRollBarRate = component2.PurcasedSpec.Axle_Front_Anti_Roll_Current;
		frontAxle.forwardGripFactor = component2.PurcasedSpec.Axle_Front_Forward_Grip_Factor_Current;
		frontAxle.sidewaysGripFactor = component2.PurcasedSpec.Axle_Front_Side_Grip_Factor_Current;
		rearAxle.brakeFrictionTorque = component2.PurcasedSpec.Axle_Rear_Brakes_Current;
		rearAxle.suspensionTravel = component2.PurcasedSpec.Axle_Rear_Suspension_Travel_Current;
		rearAxle.suspensionRate = component2.PurcasedSpec.Axle_Rear_Suspension_Rate_Current;
		rearAxle.antiRollBarRate = component2.PurcasedSpec.Axle_Rear_Anti_Roll_Current;
		rearAxle.forwardGripFactor = component2.PurcasedSpec.Axle_Rear_Forward_Grip_Factor_Current;
		rearAxle.sidewaysGripFactor = component2.PurcasedSpec.Axle_Rear_Side_Grip_Factor_Current;
		component3.extraSideGrip = component2.PurcasedSpec.CarDynamics_Extra_Side_Grip_Current;
		component3.extraFrontGrip = component2.PurcasedSpec.CarDynamics_Extra_Front_Current;
		component4.engineInertia = component2.PurcasedSpec.Drivetrain_Engine_Inertia_Current;
		component4.shiftTime = component2.PurcasedSpec.Drivetrain_ShiftTime_Current;
		component4.powerMultiplier = component2.PurcasedSpec.Drivetrain_Multiplier_Current;
		component4.powerMultiplierTemp = component4.powerMultiplier;
		component4.differentialLockCoefficient = component2.PurcasedSpec.Drivetrain_Differential_Lock_Current;
		// These three calls run last, once every field above holds its new value; the temp power
		// multiplier is set to match the new one before them.
		component4.CalcIdleThrottle();
		component4.CalcClutchTorque();
		component3.SetWheelsParams();
	}

	/// <summary>
	/// Has the setup build AveragedSpec from the given average, then copies its *_Target values
	/// onto the car; unlike AppleUpgrades, it leaves the sideways grip factors unchanged and calls
	/// LOAD on no node.
	/// </summary>
	public void AppleUpgradesAverage(GameObject car, int currentCarNumber, float average)
	{
		CarUpgradeSetup component = Cars[currentCarNumber].gameObject.GetComponent<CarUpgradeSetup>();
		Debug.LogError(string.Concat(new object[]
		{
			"AppleUpgrades CarNumber",
			component.name,
			" ",
			currentCarNumber,
			" Amount = ",
			average
		}), car);
		component.AverageAISpec(average);
		CarDynamics component2 = car.GetComponent<CarDynamics>();
		Drivetrain component3 = car.GetComponent<Drivetrain>();
		Axle frontAxle = car.GetComponent<Axles>().frontAxle;
		Axle rearAxle = car.GetComponent<Axles>().rearAxle;
		car.GetComponent<Rigidbody>().mass = component.AveragedSpec.RigidBody_Mass_Target;
		frontAxle.brakeFrictionTorque = component.AveragedSpec.Axle_Front_Brakes_Target;
		frontAxle.suspensionTravel = component.AveragedSpec.Axle_Front_Suspension_Travel_Target;
		frontAxle.suspensionRate = component.AveragedSpec.Axle_Front_Suspension_Rate_Target;
		frontAxle.antiRollBarRate = component.AveragedSpec.Axle_Front_Anti_Roll_Target;
		frontAxle.forwardGripFactor = component.AveragedSpec.Axle_Front_Forward_Grip_Factor_Target;
		rearAxle.brakeFrictionTorque = component.AveragedSpec.Axle_Rear_Brakes_Target;
		rearAxle.suspensionTravel = component.AveragedSpec.Axle_Rear_Suspension_Travel_Target;
		rearAxle.suspensionRate = component.AveragedSpec.Axle_Rear_Suspension_Rate_Target;
		rearAxle.antiRollBarRate = component.AveragedSpec.Axle_Rear_Anti_Roll_Target;
		rearAxle.forwardGripFactor = component.AveragedSpec.Axle_Rear_Forward_Grip_Factor_Target;
		component2.extraSideGrip = component.AveragedSpec.CarDynamics_Extra_Side_Grip_Target;
		component2.extraFrontGrip = component.AveragedSpec.CarDynamics_Extra_Front_Target;
		component3.engineInertia = component.AveragedSpec.Drivetrain_Engine_Inertia_Target;
		component3.shiftTime = component.AveragedSpec.Drivetrain_ShiftTime_Target;
		component3.powerMultiplier = component.AveragedSpec.Drivetrain_Multiplier_Target;
		component3.powerMultiplierTemp = component3.powerMultiplier;
		component3.differentialLockCoefficient = component.AveragedSpec.Drivetrain_Differential_Lock_Target;
		component3.CalcIdleThrottle();
		component3.CalcClutchTorque();
		component2.SetWheelsParams();
	}

	/// <summary>
	/// Loads every node and logs those below specLevel but writes no spec values to the car; only
	/// when the stored H2HMode is 1 are the DebugOptions offsets applied.
	/// </summary>
	public void AppleUpgradesToSpec(GameObject car, int carNumber, int specLevel)
	{
		print("AppleUpgrades ForSpec" + car.name + " = " + Cars[carNumber].Name);
		foreach (Transform catagoryTransform in Cars[carNumber].gameObject.transform)
		{
			foreach (Transform nodeTransform in catagoryTransform)
			{
				UpgradeNode node = nodeTransform.GetComponent<UpgradeNode>();
				node.LOAD();
				if (node.getSpec() < specLevel)
				{
					print("node" + node.getSpecLetter());
				}
			}
		}
		CarDynamics carDynamics = car.GetComponent<CarDynamics>();
		Drivetrain drivetrain = car.GetComponent<Drivetrain>();
		Debug.LogError("NotSetting AXEL");
		if (DData.GetInt("H2HMode") == 1)
		{
			print("Debug Settings beeing added");
			print("DebugOptions.ExtraPower " + DebugOptions.ExtraPower);
			print("DebugOptions.ExtraTurnIn " + DebugOptions.ExtraTurnIn);
			print("DebugOptions.ExtraFWDGrip " + DebugOptions.ExtraFWDGrip);
			print("DebugOptions.ExtraLessMass " + DebugOptions.ExtraLessMass);
			// Each offset is added to the value the car already holds, and mass is reduced by
			// ExtraLessMass, so every call with H2HMode 1 applies them again.
			drivetrain.powerMultiplier = drivetrain.powerMultiplier + DebugOptions.ExtraPower;
			drivetrain.powerMultiplierTemp = drivetrain.powerMultiplier;
			carDynamics.extraSideGrip = carDynamics.extraSideGrip + DebugOptions.ExtraTurnIn;
			carDynamics.extraFrontGrip = carDynamics.extraFrontGrip + DebugOptions.ExtraFWDGrip;
			Rigidbody body = car.GetComponent<Rigidbody>();
			body.mass = body.mass - DebugOptions.ExtraLessMass;
		}
		drivetrain.CalcIdleThrottle();
		drivetrain.CalcClutchTorque();
		carDynamics.SetWheelsParams();
	}

	/// <summary>
	/// Returns the first unpurchased node, in child order, of the matching category, or null when
	/// all its nodes are purchased.
	/// </summary>
	public UpgradeNode getNextUpgradeForCatagory(int carNumber, UpgradeCatagory inCatagory)
	{
		UpgradeCatagory upgradeCatagory = null;
		UpgradeCarNode upgradeCarNode = Cars[carNumber];
		UpgradeNode result = null;
		// If no child matches inCatagory, the loop ends holding the last child's category, and the
		// search below runs on that one.
		foreach (Transform transform in upgradeCarNode.gameObject.transform)
		{
			upgradeCatagory = transform.GetComponent<UpgradeCatagory>();
			if (inCatagory == upgradeCatagory)
			{
				print(upgradeCatagory.ToString() + "FOUND");
				break;
			}
		}
		foreach (Transform transform2 in upgradeCatagory.gameObject.transform)
		{
			UpgradeNode component = transform2.gameObject.GetComponent<UpgradeNode>();
			component.LOAD();
			if (!component.purchased)
			{
				result = component;
				break;
			}
		}
		return result;
	}
}
