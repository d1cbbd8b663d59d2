/*
 * Builds the garage paint menus for one car, chosen by its index in Cars: decal layer slots, decal
 * locations, categories within a location, decals within a category, base and decal colors,
 * special skins and team flags. Each Add method destroys the old children under its hook
 * transform, instantiates one prefab per entry, points the button's message at
 * TournamentGarageMgr.instanceGameObject and has the hook's UITable reposition. AddCatagorys
 * stores the chosen location in locationTemp, which AddDecalsForCatagory later filters on, so a
 * location must be picked before decals are listed. A decal counts as owned when DData holds 1
 * under its name.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// One decal entry. name is its DData ownership key, and DisplayName is used as its sprite name on
/// buttons and layer icons.
/// </summary>
[Serializable]
public class PaintDecal
{
	public string name;
	public string DisplayName;
	/// <summary>
	/// When true, the decal's button hides its color wheel.
	/// </summary>
	public bool ColorLocked;
	public PaintSet.Catagorys catagory;
	public PaintSet.Location location;
	/// <summary>
	/// Car indices for which this decal is left out of the category counts and the decal list.
	/// </summary>
	public int[] ExcludedCars;
}

public class PaintMgr : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null while no PaintMgr is alive.
	/// </summary>
	public static PaintMgr instance;
	
	//Cars
	public GameObject[] Cars;
	public PaintCarSet[] CarPaints;
	public List<PaintDecal> PaintDecals = new List<PaintDecal>();
	
	public Transform ColorMenuHook;
	public GameObject ColorButton;
	public GameObject SpecialButton;
	public GameObject FlagButton;
	
	public GameObject PaintDecalLayerPrefab;
	public Transform PaintDecalLayerHook;
	
	public GameObject CatagorysPrefab;
	public Transform Catagorys2Hook;

	public GameObject LocationsPrefab;
	public Transform LocationsHook;
	
	/// <summary>
	/// Scroll panel of the decal list; AddDecalsForCatagory moves it back to its start.
	/// </summary>
	public Transform decalListPanelTrans;
	
	public UISprite baseColorSprite;
	
	public Color32[] PaintColors;
	public Transform DecalColor;

	public GameObject DecalButtonPrefab;
	public Transform DecalMenuHook;
	
	public Transform interTeams;
	
	/// <summary>
	/// Filled by FindUnpurchasedDecal with the DisplayName of the decal it grants.
	/// </summary>
	public string FindUnpurchasedDecalSprite = string.Empty;
	/// <summary>
	/// Filled by FindUnpurchasedDecal as "location - category - DisplayName".
	/// </summary>
	public string FindUnpurchasedDecalName = string.Empty;
	
	/// <summary>
	/// Location last passed to AddCatagorys; AddDecalsForCatagory only lists decals whose location
	/// string equals it.
	/// </summary>
	private string locationTemp = "";
	
	private void OnDestroy()
	{
		instance = null;	
	}
	
	void Awake()
	{
		instance = this;
	}
	
	//=========================================
	public void updateBaseColorButton(int carNumber)
	{
		// Shows the car's current base color on the base color button.
		baseColorSprite.color = Cars[carNumber].GetComponent<PaintCarSet>().BaseColor;
	}
	
	//=========================================
	//Decal Layers
	public void AddDecalMenu(int carNumber)
	{
		// One slot button is built per layer up to and including the first unpurchased layer,
		// which becomes an "add layer" slot and ends the loop. Example: purchased flags true,
		// true, false, false give slots #1, #2 and an add slot #3.
		PaintCarSet carPaint = Cars[carNumber].GetComponent<PaintCarSet>();
		
		// Destroy is deferred to the end of the frame, so childCount stays fixed and indexing by i
		// reaches every old child.
		for (var i = 0; i < PaintDecalLayerHook.transform.childCount; i++)
		{ Destroy(PaintDecalLayerHook.transform.GetChild(i).gameObject); }
		
		int count = 0;
		bool LastSlot = false;
		for (var i = 0; i < carPaint.layers.Length; i++)
		{
			GameObject go = (GameObject)Instantiate(PaintDecalLayerPrefab);
			Transform trans = go.transform;
			trans.parent = PaintDecalLayerHook.transform;
			trans.localPosition = Vector3.zero;
			trans.localScale = Vector3.one;
			// count always equals i here; the button name and its layer field carry the slot
			// index.
			go.name = count.ToString();
			DecalLayer DecalLayer = go.GetComponent<DecalLayer>();
			DecalLayer.menuButton._MenuButtonMessage.target = TournamentGarageMgr.instanceGameObject;
			if (carPaint.layers[count].purcased)
			{
				DecalLayer.lable.text = Language.Get("DECAL_LAYER","MAIN_MENU") + "\n#"  + (count + 1).ToString();
				if (carPaint.layers[count].layerSet)
				{
					DecalLayer.tickSprite.enabled = true;
					PaintDecal find = null;
					// Looks up the decal placed on this layer by name to show its sprite; if no
					// PaintDecal matches, the icon keeps the prefab's sprite.
					for (int j = 0; j < PaintDecals.Count; j++)
					{
						if (carPaint.layers[count].name == PaintDecals[j].name) {
							find = PaintDecals[j];	
							break;
						}
					}
					if (find != null)
					{
						DecalLayer.icon.spriteName = find.DisplayName;
						DecalLayer.icon.MakePixelPerfect();
						DecalLayer.icon.transform.localPosition = Vector3.up * 150;
					}
				}
				else
				{
					DecalLayer.tickSprite.enabled = false;
				}
			}
			else
			{
				DecalLayer.lable.text = Language.Get("DECAL_LAYER_ADD","MAIN_MENU") + "\n#" + (count + 1).ToString();
				DecalLayer.tickSprite.enabled = false;
				DecalLayer.icon.spriteName = "PaintLayerAdd";
				DecalLayer.icon.MakePixelPerfect();
				// Set on the first unpurchased layer so the loop stops after building its add
				// slot.
				LastSlot = true;
			}
			DecalLayer.layer = count;
			count++;
			if (LastSlot)
			{
				break;
			}
		}

		PaintDecalLayerHook.GetComponent<UITable>().repositionNow = true;
	}
	
	//=========================================
	//Location Catagorys
	public void RemoveCatagorys()
	{
		for (var i = 0; i < Catagorys2Hook.transform.childCount; i++)
		{ Destroy(Catagorys2Hook.transform.GetChild(i).gameObject); }
	}
	public void AddCatagorys(int carNumber, string location)
	{
		print("AddCatagorys");
		// Remembered for AddDecalsForCatagory, which takes no location argument.
		locationTemp = location;
		
		if (Catagorys2Hook.transform.childCount > 0) {
		for (var i = 0; i < Catagorys2Hook.transform.childCount; i++)
		{ Destroy(Catagorys2Hook.transform.GetChild(i).gameObject); }
		}

		// The list is rebuilt a frame later, after the destroyed buttons are really gone;
		// otherwise the coroutine's search over Catagorys2Hook would find the old buttons and add
		// to their counts.
		StartCoroutine(AddCatagorysAfter(carNumber, location));
	}

	IEnumerator AddCatagorysAfter(int carNumber, string location)
	{
		print("AddCatagorysAfter");
		// WaitForEndOfFrame resumes after the deferred Destroy calls have run.
		yield return new WaitForEndOfFrame();

		PaintCarSet carPaint = Cars[carNumber].GetComponent<PaintCarSet>();
		
		int count = 0;
		// Builds one button per category among the non-excluded decals at this location, in order
		// of first appearance, and counts owned against total. Example: three Animals decals on
		// the Roof, one owned, give a single Animals button reading "1/3".
		foreach (PaintDecal decal in PaintDecals)
		{
			bool Excluded = false;
			for (int i = 0; i < decal.ExcludedCars.Length; i++)
			{
				if (decal.ExcludedCars[i] == carNumber) {
					Excluded = true;
					break;
				}
			}
			if (Excluded) {
				continue;
			}
			
			bool found = false;
			// Existing buttons are matched by name, which is set to the category's enum string
			// when created.
			foreach (Transform catagory in Catagorys2Hook)
			{
				if (catagory.name == decal.catagory.ToString())
				{
					// found is set even when the location differs, so such a decal neither creates
					// a button nor adds to the counts.
					found = true;
					if (location == decal.location.ToString())
					{
						DecalCatagoryButton DecalCatagoryButton = catagory.GetComponent<DecalCatagoryButton>();
						DecalCatagoryButton.menuButton._MenuButtonMessage.target = TournamentGarageMgr.instanceGameObject;
						if (DData.GetInt(decal.name) == 1)
						{
							DecalCatagoryButton.purcasedCount ++;
							DecalCatagoryButton.totalCount += 1;
						}
						else
						{
							DecalCatagoryButton.totalCount += 1;
						}
						DecalCatagoryButton.progresslable.text = DecalCatagoryButton.purcasedCount.ToString() + "/" + DecalCatagoryButton.totalCount.ToString();

					}
				}
			}
			
			// First decal of a category at this location: create its button and start its counts
			// from this decal.
			if (!found)
			{
				if (location == decal.location.ToString())
				{
					GameObject go = (GameObject)Instantiate(CatagorysPrefab);
					go.transform.parent = Catagorys2Hook.transform;
					go.transform.localPosition = Vector3.zero;
					go.transform.localScale = Vector3.one;
					go.name = decal.catagory.ToString();
					DecalCatagoryButton DecalCatagoryButton = go.GetComponent<DecalCatagoryButton>();
					DecalCatagoryButton.menuButton._MenuButtonMessage.target = TournamentGarageMgr.instanceGameObject;
					if (DData.GetInt(decal.name) == 1)
					{
						DecalCatagoryButton.purcasedCount ++;
						DecalCatagoryButton.totalCount += 1;
					}
					else
					{
						DecalCatagoryButton.totalCount += 1;
					}
					
					

					DecalCatagoryButton.progresslable.text = DecalCatagoryButton.purcasedCount.ToString() + "/" + DecalCatagoryButton.totalCount.ToString();
					
					DecalCatagoryButton.catagory = decal.catagory;
					DecalCatagoryButton.lable.text = decal.catagory.ToString();
					count++;
				}
			}
		}
		Catagorys2Hook.GetComponent<UITable>().repositionNow = true;
	}

	//=========================================
	//Decal Locations
	public void RemoveLocations()
	{
		for (var i = 0; i < LocationsHook.transform.childCount; i++)
		{ Destroy(LocationsHook.transform.GetChild(i).gameObject); }
	}
	public void AddDecalLocations(int carNumber)
	{
		print("AddDecalLocations");
		
		// Removes the old location buttons; the coroutine waits for their destruction before
		// matching new ones by name.
		if (LocationsHook.transform.childCount > 0) {
			for (var i = 0; i < LocationsHook.transform.childCount; i++)
			{ Destroy(LocationsHook.transform.GetChild(i).gameObject); }
		}
		
		StartCoroutine(addDecalLocationsNext(carNumber));
	}
	
	IEnumerator addDecalLocationsNext(int carNumber)
	{

		yield return new WaitForEndOfFrame();

		int count = 0;

		PaintCarSet carPaint = Cars[carNumber].GetComponent<PaintCarSet>();
		// Makes one button per distinct location among the car's decal PaintSet children, named
		// after the location enum so later children with the same location are skipped.
		foreach (Transform child in carPaint.Decals)
		{
			PaintSet child_PaintSet = child.GetComponent<PaintSet>();
			child_PaintSet.LOAD();
			
			bool found = false;
			foreach (Transform location in LocationsHook)
			{
				if (location.name == child_PaintSet.location.ToString())
				{
					found = true;
				}
			}
			if (!found)
			{
				GameObject go = (GameObject)Instantiate(LocationsPrefab);
				go.transform.parent = LocationsHook.transform;
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one;
				go.name = child_PaintSet.location.ToString();
				
				DecalLocationButton DecalLocationButton = go.GetComponent<DecalLocationButton>();
				DecalLocationButton.menuButton._MenuButtonMessage.target = TournamentGarageMgr.instanceGameObject;
				
				// Rear has no case here, so a Rear button keeps the prefab's sprite and label.
				switch(child_PaintSet.location)
				{
				case PaintSet.Location.Bonet:
					DecalLocationButton.logoSprite.spriteName = "Paint_Bonet";
					DecalLocationButton.lable.text = "Hood";
					break;
				case PaintSet.Location.Roof:
					DecalLocationButton.logoSprite.spriteName = "Paint_Roof";
					DecalLocationButton.lable.text = "Roof";
					break;
				case PaintSet.Location.Side:
					DecalLocationButton.logoSprite.spriteName = "Paint_Side";
					DecalLocationButton.lable.text = "Side";
					break;
				case PaintSet.Location.FullBody:
					DecalLocationButton.logoSprite.spriteName = "Paint_FullBody";
					DecalLocationButton.lable.text = "Full Body";
					break;
				}
				DecalLocationButton.logoSprite.MakePixelPerfect();
				count++;
			}
		}
		LocationsHook.GetComponent<UITable>().repositionNow = true;
	}
	
	//=========================================
	public void AddDecalsForCatagory(int carNumber, PaintSet.Catagorys catagory)
	{
		// Resets the list panel position and the x of its clip range so the new decal list starts
		// scrolled to its beginning.
		decalListPanelTrans.localPosition = new Vector3(0, 9, 0);
		UIPanel panel = decalListPanelTrans.GetComponent<UIPanel>();
		Vector4 clip = panel.clipRange;
		clip.x = 0;
		panel.clipRange = clip;

		PaintCarSet carPaint = Cars[carNumber].GetComponent<PaintCarSet>();
	
		for (var i = 0; i < DecalMenuHook.transform.childCount; i++)
		{ Destroy(DecalMenuHook.transform.GetChild(i).gameObject); }
		
		int count = 0;
		// A decal is listed only if this car is not in its ExcludedCars, its category matches and
		// its location equals locationTemp.
		foreach (PaintDecal decal in PaintDecals)
		{
			bool Excluded = false;
			for (int i = 0; i < decal.ExcludedCars.Length; i++)
			{
				if (decal.ExcludedCars[i] == carNumber) {
					Excluded = true;
					break;
				}
			}
			
			if (Excluded)
			{
				continue;
			}
			
			if (decal.catagory == catagory)
			{
				if (locationTemp == decal.location.ToString())
				{
					
					print ("FOund");
					
					GameObject go = (GameObject)Instantiate(DecalButtonPrefab);
					go.transform.parent = DecalMenuHook.transform;
					go.transform.localPosition = Vector3.zero;
					go.transform.localScale = Vector3.one;
					
					go.name = decal.name;
					
					DecalButton DecalButton = go.GetComponent<DecalButton>();
					// The button keeps the PaintDecal itself so its handler knows which decal was
					// picked.
					DecalButton.decal = decal;
					DecalButton.menuButton._MenuButtonMessage.target = TournamentGarageMgr.instanceGameObject;
					DecalButton.Logo.spriteName = decal.DisplayName;
					DecalButton.Logo.MakePixelPerfect();

					if (decal.ColorLocked)
					{
						DecalButton.ColorWheel.enabled = false;
					}
					else
					{
						DecalButton.ColorWheel.enabled = true;
					}
					
					// The tick marks decals already owned per DData.
					if (DData.GetInt(decal.name) == 1)
					{
						DecalButton.tickSprite.enabled = true;
					}
					else
					{
						DecalButton.tickSprite.enabled = false;
					}
					
					count++;	
				}
			}
		}
		DecalMenuHook.GetComponent<UITable>().repositionNow = true;
		
	}

	//=========================================
	//Paint Colors
	public void AddColorMenu(int carNumber)
	{
		print("AddColorMenu" + carNumber);
		
		PaintCarSet carPaint = Cars[carNumber].GetComponent<PaintCarSet>();
		
		// Color, decal color, special and flag menus all share ColorMenuHook, so each one replaces
		// whichever was shown.
		for (var i = 0; i < ColorMenuHook.transform.childCount; i++)
		{ Destroy(ColorMenuHook.transform.GetChild(i).gameObject); }
		
		
		foreach (Color32 col in PaintColors)
		{
			Color c = (Color)col;
			HSBColor hsb = HSBColor.FromColor(c);
			
			GameObject go = (GameObject)Instantiate(ColorButton);
			go.transform.parent = ColorMenuHook.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			
			// Colors with saturation above 0.01 get a leading underscore, so grays and saturated
			// colors form separate name groups. Saturation and brightness are joined without a
			// separator: h 0, s 1, b 1 gives "_0_11".
			if (hsb.s > 0.01f)
			{
				go.name = "_" + hsb.h.ToString() + "_" + hsb.s.ToString() + hsb.b.ToString();
			}
			else
			{
				go.name = hsb.h.ToString() + "_" + hsb.s.ToString() + hsb.b.ToString();
			}

			PaintColorButton PaintColorButton = go.GetComponent<PaintColorButton>();
			PaintColorButton.menuButton._MenuButtonMessage.target = TournamentGarageMgr.instanceGameObject;
			PaintColorButton.sprite.color = c;
			PaintColorButton.color = c;
		}		
		UITable table = ColorMenuHook.GetComponent<UITable>();
		table.padding = new Vector2(0, 0);
		table.repositionNow = true;
		
		StartCoroutine(sortPaintLayers());
	}
	IEnumerator sortPaintLayers()
	{
		yield return new WaitForSeconds(0.1f);
	}
	
	//=========================================
	public void AddDecalColorMenu(int carNumber)
	{
		PaintCarSet carPaint = Cars[carNumber].GetComponent<PaintCarSet>();
		
		for (var i = 0; i < ColorMenuHook.transform.childCount; i++)
		{ Destroy(ColorMenuHook.transform.GetChild(i).gameObject); }
		
		foreach (Color32 col in PaintColors)
		{
			Color c = (Color)col;
			HSBColor hsb = HSBColor.FromColor(c);
			
			GameObject go = (GameObject)Instantiate(ColorButton);
			go.transform.parent = ColorMenuHook.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			
			if (hsb.s > 0.01f)
			{
				go.name = "_" + hsb.h.ToString() + "_" + hsb.s.ToString() + hsb.b.ToString();
			}
			else
			{
				go.name = hsb.h.ToString() + "_" + hsb.s.ToString() + hsb.b.ToString();
			}

			PaintColorButton PaintColorButton = go.GetComponent<PaintColorButton>();
			PaintColorButton.menuButton._MenuButtonMessage.Function = "DecalColor";
			PaintColorButton.menuButton._MenuButtonMessage.target = TournamentGarageMgr.instanceGameObject;
			PaintColorButton.color = c;
			PaintColorButton.sprite.color = c;
		}		
		UITable table = ColorMenuHook.GetComponent<UITable>();
		table.padding = new Vector2(0, 0);
		table.repositionNow = true;
	}
	
	
	//=========================================
	//SpecialButton
	public void AddSpecialMenu(int carNumber)
	{
		PaintCarSet carPaint = Cars[carNumber].GetComponent<PaintCarSet>();
		
		for (var i = 0; i < ColorMenuHook.transform.childCount; i++)
		{ Destroy(ColorMenuHook.transform.GetChild(i).gameObject); }
		
		// One button per child of the car's Specials; skinName is the child's object name, and the
		// label switches from that name to DisplayName when one is set.
		foreach (Transform child in carPaint.Specials)
		{
			PaintSet child_PaintSet = child.GetComponent<PaintSet>();
			child_PaintSet.LOAD();
			
			GameObject go = (GameObject)Instantiate(SpecialButton);
			go.transform.parent = ColorMenuHook.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;

			PaintColorButton PaintColorButton = go.GetComponent<PaintColorButton>();
			PaintColorButton.menuButton._MenuButtonMessage.target = TournamentGarageMgr.instanceGameObject;
			PaintColorButton.label.text = child.name;
			print("paintset.graphicName" + child_PaintSet.graphicName);
			PaintColorButton.skinName = child.name;
			// Without a graphicName, sprite2 keeps the prefab's sprite and color.
			if (!string.IsNullOrEmpty(child_PaintSet.graphicName))
			{
				PaintColorButton.sprite2.spriteName = child_PaintSet.graphicName;
				PaintColorButton.sprite2.color = Color.white;
			}
			if (!string.IsNullOrEmpty(child_PaintSet.DisplayName))
			{
				PaintColorButton.label.text = child_PaintSet.DisplayName;
			}
		}
		UITable table = ColorMenuHook.GetComponent<UITable>();
		table.padding = new Vector2(0, 0);
		table.repositionNow = true;
	}
	
	
	//=========================================
	//FlagButton
	public void AddInterMenu(int carNumber)
	{
		PaintCarSet carPaint = Cars[carNumber].GetComponent<PaintCarSet>();
		
		for (var i = 0; i < ColorMenuHook.transform.childCount; i++)
		{ Destroy(ColorMenuHook.transform.GetChild(i).gameObject); }
		
		// One flag button per team under interTeams, named and skinned after the team's name_long.
		foreach (Transform child in interTeams)
		{
			TournamentTeams child_teams = child.GetComponent<TournamentTeams>();
				

			GameObject go = (GameObject)Instantiate(FlagButton);
			go.transform.parent = ColorMenuHook.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			go.name = child_teams.name_long;
			
			PaintColorButton PaintColorButton = go.GetComponent<PaintColorButton>();
			PaintColorButton.menuButton._MenuButtonMessage.target = TournamentGarageMgr.instanceGameObject;
			PaintColorButton.label.text = string.Empty;
			PaintColorButton.label.enabled = false;
			PaintColorButton.skinName = child_teams.name_long;
			
			// While choosing the second car's paint in head-to-head, the team already taken by
			// player 1 is disabled, and the next block does the same for player 2's team while
			// choosing the first car's.
			if (TournamentGarageMgr.instance._MenuState == TournamentGarageMgr.MenuState.H2HSelectPaint2Car)
			{
				string theName =  child_teams.name_long;
				string p1_name =  DData.GetString("H2H_p1_Team");
				Debug.Log ("CHeck 1 " + theName + " = " + p1_name);
				if (theName == p1_name)
				{
					MenuButton menuButton = go.GetComponent<MenuButton>();
					Debug.LogError ("CHeck FOUND " + theName);
					menuButton.Disable();
				}
			}
			if (TournamentGarageMgr.instance._MenuState == TournamentGarageMgr.MenuState.H2HSelectPaint1Car)
			{
				string theName =  child_teams.name_long;
				string p2_name =  DData.GetString("H2H_p2_Team");
				Debug.Log ("CHeck 1 " + theName + " = " + p2_name);
				if (theName == p2_name)
				{
					MenuButton menuButton = go.GetComponent<MenuButton>();
					Debug.LogError ("CHeck FOUND " + theName);
					menuButton.Disable();
				}
			}
			
			
			if (!string.IsNullOrEmpty(child_teams.name_long))
			{
				PaintColorButton.sprite2.spriteName = child_teams.name_long;
				PaintColorButton.sprite2.color = Color.white;
			}
			if (!string.IsNullOrEmpty(child_teams.name_long))
			{
				PaintColorButton.label.text = child_teams.name_long;
			}
		}
		UITable table = ColorMenuHook.GetComponent<UITable>();
		// Flag buttons use their own table padding, unlike the other menus on this hook, which use
		// zero padding.
		table.padding = new Vector2(-4, 3);
		table.repositionNow = true;
	}
	
	public void FindUnpurchasedDecal()
	{
		// Checks first that at least one decal is unowned; without this the random loop below
		// would never end once all are owned.
		bool anyLeft = false;
		for (int i = 0; i < PaintDecals.Count; i++)
		{
			if (DData.GetInt(PaintDecals[i].name) == 0) { anyLeft = true; break; }
		}
		if (!anyLeft) { return; }
		
		bool done = false;
		// Picks random indices until one is unowned, then marks it owned and records its sprite
		// and description. The pick ignores ExcludedCars and location. Example: with one unowned
		// decal among 40, about 40 draws are expected.
		while (!done)
		{
			int rnd = UnityEngine.Random.Range(0, PaintDecals.Count);
			if (DData.GetInt(PaintDecals[rnd].name) == 0)
			{
				done = true;
				
				FindUnpurchasedDecalSprite = PaintDecals[rnd].DisplayName;
				FindUnpurchasedDecalName = PaintDecals[rnd].location.ToString() + " - " + PaintDecals[rnd].catagory.ToString() + " - " + PaintDecals[rnd].DisplayName;
				DData.SetInt(PaintDecals[rnd].name, 1);
			}
		}
	}
}
