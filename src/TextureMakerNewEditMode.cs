/*
 * Stages car paint prefabs (extras, base paint, decal layers) under fixed transforms so a normally
 * disabled camera can render them into a RenderTexture, then pushes the result onto car materials.
 * RenderCar copies car 1 or car 2 layer settings into the shared carLayers, instantiates the
 * prefabs, and sets busy plus a render flag. LateUpdate then steps through frameCount: enable the
 * camera, wait a frame, read back the texture, then destroy the staged objects and clear busy. The
 * team and decal coroutines fill car1Layers for each preview renderer, call RenderCar(1), and wait
 * for busy to clear before moving to the next renderer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TextureMakerNewEditMode : MonoBehaviour
{
	/// <summary>
	/// Set by RenderCar once staging ends and cleared at LateUpdate step 3. While it is true,
	/// RenderCar rejects calls and the coroutines keep waiting.
	/// </summary>
	public bool busy = false;

	public Camera _camera;

	public int TextureRes = 512;

	/// <summary>
	/// 1024-square target for car 1. The readback methods copy a 1024 by 1024 rect, so this size
	/// must match.
	/// </summary>
	private RenderTexture target_Team1_1X;

	/// <summary>
	/// Assigned directly as a material texture by updateCar2Texture; it is never read back.
	/// </summary>
	private RenderTexture target_Team2_1X;

	public int team1CarType = 0;

	public int team2CarType = 0;

	public string car1SkinName;

	public string car2SkinName;

	public GameObject ExtrasParent;

	public GameObject SkinParent;

	private int count = 0;

	public int car1Type = 0;

	public int car2Type = 0;

	public bool shouldRenderCar1 = false;

	public bool shouldRenderCar2 = false;

	public Material[] targetMaterial_car1;

	public Material[] targetMaterial_car2;

	public Transform layer_0;

	public Transform layer_1;

	public Transform layer_2;

	public Transform layer_3;

	public Transform layer_4;

	public Transform layer_5;

	/// <summary>
	/// Picks the car type folder through RenderCar's switch. Only 0 to 9 match a case; other values
	/// leave the type name empty.
	/// </summary>
	public int car1_Number = 0;

	/// <summary>
	/// Working layer set that RenderCar instantiates from. car1Layers and car2Layers are copied
	/// into it by matching index, so each must be at least as long as this array.
	/// </summary>
	public TextureLayer[] carLayers;

	public TextureLayer[] car1Layers;

	public TextureLayer[] car2Layers;

	public string car_Base;

	public Color car_Base_Color;

	public string car1_Base;

	public Color car1_Base_Color;

	public string car2_Base;

	public Color car2_Base_Color;

	public Transform baseTransform;

	public string car1_TeamNumber;

	public string car1_TeamName;

	public string car1_Name;

	public string car1_layer1_TournamentDecals;

	public string car1_layer2_Decals;

	public Color car1_layer2_Color;

	public string car1_layer3_Decals;

	public Color car1_layer3_Color;

	public string car1_layer4_Decals;

	public Color car1_layer4_Color;

	public string car1_layer5_Base;

	public Color car1_layer5_Color;

	public int car2_Number = 0;

	public string car2_TeamNumber;

	public string car2_TeamName;

	public string car2_Name;

	public string car2_layer1_TournamentDecals;

	public string car2_layer2_Decals;

	public Color car2_layer2_Color;

	public string car2_layer3_Decals;

	public Color car2_layer3_Color;

	public string car2_layer4_Decals;

	public Color car2_layer4_Color;

	public string car2_layer5_Base;

	public Color car2_layer5_Color;

	private GameObject Extras;

	private GameObject Skins;

	private int _Car2Number;

	private string _skin2Name;

	/// <summary>
	/// Step index 0 to 3 for the LateUpdate sequence, reset to 0 at step 3.
	/// </summary>
	private int frameCount = 0;

	/// <summary>
	/// PNG file name used when SaveTextures is on. It is set for each renderer in
	/// renderCarsTeamNow.
	/// </summary>
	private string saveName = string.Empty;

	public bool SaveTextures;

	public Material targetMat;

	private void Awake()
	{
		// The camera stays off so it renders only when LateUpdate or carRender switches it on.
		_camera.enabled = false;
		MonoBehaviour.print("target_Team1_1X target_Team1_1X");
		int size = 1024;
		target_Team1_1X = new RenderTexture(size, size, 0);
		target_Team2_1X = new RenderTexture(size, size, 0);
	}

	public void SetCar1Type(int carType)
	{
		car1Type = carType;
		team1CarType = car1Type;
	}

	public void SetCar2Type(int carType)
	{
		car2Type = carType;
		team2CarType = car2Type;
	}

	private void DeleteGO(GameObject GO)
	{
		if (GO != null)
		{
			Destroy(GO);
			GO = null;
		}
	}

	public void loadBaseLayer(Transform layerTrans, Color layer)
	{
		string layerPath = string.Empty;
		UnityEngine.Object Obj = Instantiate(Resources.Load(layerPath));
		if (Obj != null)
		{
			Extras = Obj as GameObject;
			Extras.transform.parent = layerTrans.transform;
			Extras.transform.localScale = Vector3.one;
			Extras.transform.localPosition = new Vector3(0f, 0f, 0f);
		}
		else
		{
			Debug.LogError("Extras Fail on " + layerPath);
		}
	}

	/// <summary>
	/// Clears active, name and location in all three layer arrays, along with numbers and names.
	/// Colours and base settings are kept. The coroutines call this between renderers so one car's
	/// layers do not carry into the next.
	/// </summary>
	public void ResetCarDetails()
	{
		foreach (TextureLayer tl in carLayers)
		{
			tl.active = false;
			tl.layerName = string.Empty;
			tl.layerLocation = string.Empty;
		}
		foreach (TextureLayer tl1 in car1Layers)
		{
			tl1.active = false;
			tl1.layerName = string.Empty;
			tl1.layerLocation = string.Empty;
		}
		foreach (TextureLayer tl2 in car2Layers)
		{
			tl2.active = false;
			tl2.layerName = string.Empty;
			tl2.layerLocation = string.Empty;
		}
		car1_Number = 0;
		car1_Name = string.Empty;
		car2_Number = 0;
		car2_Name = string.Empty;
		car1_TeamNumber = string.Empty;
		car1_TeamName = string.Empty;
		car2_TeamNumber = string.Empty;
		car2_TeamName = string.Empty;
	}

	public void RenderCar(int car)
	{
		MonoBehaviour.print("RenderCar " + car.ToString());
		// A render is still in progress. Staging now would mix prefabs into the objects LateUpdate
		// is about to capture.
		if (busy)
		{
			Debug.LogError("BUSY");
			return;
		}
		int carNumber;
		if (car == 1)
		{
			int iter = 0;
			// Overwrites every carLayers entry, including layerLocation, so any slash appended
			// below does not build up across calls.
			foreach (TextureLayer tl in carLayers)
			{
				tl.active = car1Layers[iter].active;
				tl.layerName = car1Layers[iter].layerName;
				tl.layerColor = car1Layers[iter].layerColor;
				tl.layerLocation = car1Layers[iter].layerLocation;
				iter++;
			}
			car_Base = car1_Base;
			car_Base_Color = car1_Base_Color;
			carNumber = car1_Number;
		}
		else
		{
			carNumber = car2_Number;
			int iter = 0;
			foreach (TextureLayer tl1 in carLayers)
			{
				tl1.active = car2Layers[iter].active;
				tl1.layerName = car2Layers[iter].layerName;
				tl1.layerColor = car2Layers[iter].layerColor;
				tl1.layerLocation = car2Layers[iter].layerLocation;
				iter++;
			}
			car_Base = car2_Base;
			car_Base_Color = car2_Base_Color;
		}
		string carType = string.Empty;
		// Example: carNumber 3 selects "Muscle", giving the extras path
		// "PaintDesignes/_Extras/Muscle_Extras".
		switch (carNumber)
		{
			case 0: { carType = "Rally"; break; }
			case 1: { carType = "Limp"; break; }
			case 2: { carType = "Buggy"; break; }
			case 3: { carType = "Muscle"; break; }
			case 4: { carType = "HotRod"; break; }
			case 5: { carType = "Monster"; break; }
			case 6: { carType = "Bug"; break; }
			case 7: { carType = "Van"; break; }
			case 8: { carType = "Truck"; break; }
			case 9: { carType = "Coupe"; break; }
		}
		string carPath = "PaintDesignes/_Extras/" + carType + "_Extras";
		MonoBehaviour.print(carPath);
		UnityEngine.Object loadObjectExtras = Resources.Load(carPath);
		if (loadObjectExtras != null)
		{
			Extras = Instantiate(loadObjectExtras) as GameObject;
			// Extras go under layer_0, which LateUpdate step 3 empties after capture.
			Extras.transform.parent = layer_0.transform;
			Extras.transform.localScale = Vector3.one;
			Extras.transform.localPosition = new Vector3(0f, 0f, 0f);
		}
		else
		{
			Debug.LogError("Extras Fail on " + carPath);
		}
		string basePath = "PaintDesignes/" + carType + "/" + car_Base;
		MonoBehaviour.print(basePath);
		UnityEngine.Object Obj = Resources.Load(basePath);
		if (Obj != null)
		{
			Extras = Instantiate(Obj) as GameObject;
			Extras.transform.parent = baseTransform;
			Extras.transform.localScale = Vector3.one;
			Extras.transform.localPosition = new Vector3(0f, 0f, 0f);
			// The base prefab is tinted through its PaintColorGroup when it has one; without one
			// it keeps its authored colours.
			PaintColorGroup pc = Extras.GetComponent<PaintColorGroup>();
			if (pc)
			{
				pc.color = car_Base_Color;
				pc.setColorNow();
			}
		}
		else
		{
			Debug.LogError("Extras Fail on " + basePath);
		}
		foreach (TextureLayer tl2 in carLayers)
		{
			if (!tl2.active)
			{
				continue;
			}
			// Joins folder and name. Location "Stripes" and name "Wide" on type "Rally" give
			// "PaintDesignes/Rally/Stripes/Wide". An empty location loads straight from the type
			// folder.
			if (!string.IsNullOrEmpty(tl2.layerLocation))
			{
				tl2.layerLocation += "/";
			}
			string decalPath = "PaintDesignes/" + carType + "/" + tl2.layerLocation + tl2.layerName;
			MonoBehaviour.print("decalPath = " + decalPath);
			UnityEngine.Object LoadObject = Resources.Load(decalPath);
			if (LoadObject != null)
			{
				GameObject go = Instantiate(LoadObject) as GameObject;
				// Turns on the instance and all its descendants before tinting and parenting.
				OnOff(go, true);
				PaintColorGroup pcDecal = go.GetComponent<PaintColorGroup>();
				if (pcDecal)
				{
					pcDecal.color = tl2.layerColor;
					pcDecal.setColorNow();
				}
				// Each layer has its own transform; step 3 destroys the children of every one of
				// them.
				go.transform.parent = tl2.layerTranform;
				go.transform.localScale = Vector3.one;
				go.transform.localPosition = new Vector3(0f, 0f, 0f);
			}
			else
			{
				Debug.LogError("Decal failed at " + decalPath);
			}
		}
		// Only car values 1 and 2 raise a render flag. LateUpdate reads these flags on its next
		// run.
		busy = true;
		if (car == 1)
		{
			shouldRenderCar1 = true;
		}
		if (car == 2)
		{
			shouldRenderCar2 = true;
		}
	}

	/// <summary>
	/// Coroutine form of the car 1 sequence, one step per end of frame. It allocates a fresh target
	/// texture and, after cleanup, also applies the result to targetMat.
	/// </summary>
	private System.Collections.IEnumerator carRender()
	{
		yield return new WaitForEndOfFrame();
		MonoBehaviour.print("PASS1");
		target_Team1_1X = new RenderTexture(1024, 1024, 0);
		_camera.targetTexture = target_Team1_1X;
		_camera.enabled = true;
		frameCount++;
		yield return new WaitForEndOfFrame();
		MonoBehaviour.print("PASS2");
		updateCar1Texture();
		yield return new WaitForEndOfFrame();
		MonoBehaviour.print("PASS3");
		DestroyChildren(baseTransform.gameObject);
		DestroyChildren(layer_0.gameObject);
		foreach (TextureLayer tl in carLayers)
		{
			DestroyChildren(tl.layerTranform.gameObject);
		}
		frameCount = 0;
		shouldRenderCar1 = false;
		busy = false;
		yield return new WaitForEndOfFrame();
		MonoBehaviour.print("PASS4");
		ApplyCar1Texture();
	}

	public void RenderBothCars(int Car1Number, string skin1Name, int Car2Number, string skin2Name)
	{
	}

	/// <summary>
	/// With both flags raised, LateUpdate's combined branch captures car 1 and then calls
	/// RenderCar(2), which continues through the car 2 branch.
	/// </summary>
	public void RenderBothCars()
	{
		RenderCar(1);
		shouldRenderCar2 = true;
	}

	private void ActivateExtras(GameObject[] extras)
	{
	}

	public void renderCarsTeam(TournamentTeams team, TeamPreview teamPreview)
	{
		StartCoroutine(renderCarsTeamNow(team, teamPreview));
	}

	/// <summary>
	/// Renders each renderer of the preview in turn with the team's colours and layers, saving each
	/// under "team_renderer".
	/// </summary>
	private System.Collections.IEnumerator renderCarsTeamNow(TournamentTeams team, TeamPreview _TeamPreview)
	{
		int carNumber = 0;
		foreach (Renderer render in _TeamPreview.meshRender)
		{
			// A null slot still advances carNumber, so indexes stay aligned. With meshRender [r0,
			// null, r2], r2 renders as car number 2 and reads carsSet[2].
			if (render == null)
			{
				carNumber++;
				continue;
			}
			saveName = team.gameObject.name + "_" + render.gameObject.name;
			car1_Base = "_Empty";
			car1_Base_Color = team.baseColor;
			car1_Number = carNumber;
			targetMaterial_car1 = render.materials;
			int count = 0;
			// count advances for every team layer, so car1Layers needs at least as many entries as
			// team.layers. Layers not set for this car keep their current values, which are
			// inactive after ResetCarDetails.
			foreach (PaintLayer layer in team.layers)
			{
				if (layer.carsSet[carNumber])
				{
					car1Layers[count].active = layer.layerSet;
					car1Layers[count].layerName = layer.name;
					car1Layers[count].layerColor = layer._Color;
					car1Layers[count].layerLocation = layer.Location;
				}
				count++;
			}
			RenderCar(1);
			// Waits one frame at a time until LateUpdate step 3 clears busy.
			while (busy)
			{
				yield return null;
			}
			carNumber++;
			yield return new WaitForEndOfFrame();
			ResetCarDetails();
		}
	}

	public void renderCarsDecals(GameObject[] objs, TeamPreview teamPreview)
	{
		StartCoroutine(renderCarsDecalsNow(objs, teamPreview));
	}

	private System.Collections.IEnumerator renderCarsDecalsNow(GameObject[] objs, TeamPreview _TeamPreview)
	{
		int carNumber = 0;
		// Renders every preview renderer with the given decal objects on a red base.
		foreach (Renderer render in _TeamPreview.meshRender)
		{
			if (render == null)
			{
				carNumber++;
				continue;
			}
			car1_Base = "_Empty";
			car1_Base_Color = Color.red;
			car1_Number = carNumber;
			targetMaterial_car1 = render.materials;
			int count = 0;
			foreach (GameObject obj in objs)
			{
				// Each object that has a PaintSet becomes an active white layer, loaded from a
				// folder named after its parent. Objects without one still advance count, which
				// keeps indexes aligned with objs.
				PaintSet _PaintSet = obj.GetComponent<PaintSet>();
				if (_PaintSet)
				{
					car1Layers[count].active = true;
					car1Layers[count].layerName = obj.name;
					car1Layers[count].layerColor = Color.white;
					car1Layers[count].layerLocation = obj.transform.parent.name;
				}
				count++;
			}
			RenderCar(1);
			while (busy)
			{
				yield return null;
			}
			carNumber++;
			yield return new WaitForEndOfFrame();
			ResetCarDetails();
		}
	}

	/// <summary>
	/// Steps a render one stage per frame. Step 0 points the camera at its target and enables it.
	/// Step 1 waits so the camera has rendered at least once. Step 2 disables it and copies the
	/// result. Step 3 destroys the staged objects and clears busy.
	/// </summary>
	private void LateUpdate()
	{
		if (shouldRenderCar1 && shouldRenderCar2)
		{
			switch (frameCount)
			{
				case 0:
				{
					_camera.targetTexture = target_Team1_1X;
					_camera.enabled = true;
					frameCount++;
					break;
				}
				case 1:
				{
					frameCount++;
					break;
				}
				case 2:
				{
					_camera.enabled = false;
					updateCar1Texture();
					frameCount++;
					break;
				}
				case 3:
				{
					DestroyChildren(baseTransform.gameObject);
					DestroyChildren(layer_0.gameObject);
					foreach (TextureLayer tl in carLayers)
					{
						DestroyChildren(tl.layerTranform.gameObject);
					}
					// busy is cleared only so car 2 can be staged; RenderCar sets it again, and
					// the car 2 branch clears busy on its later frame 3.
					frameCount = 0;
					shouldRenderCar1 = false;
					busy = false;
					RenderCar(2);
					break;
				}
			}
		}
		else
		{
			// Car 1 alone; the same steps without moving on to car 2.
			if (shouldRenderCar1)
			{
				switch (frameCount)
				{
					case 0:
					{
						_camera.targetTexture = target_Team1_1X;
						_camera.enabled = true;
						frameCount++;
						break;
					}
					case 1:
					{
						frameCount++;
						break;
					}
					case 2:
					{
						_camera.enabled = false;
						updateCar1Texture();
						frameCount++;
						break;
					}
					case 3:
					{
						DestroyChildren(baseTransform.gameObject);
						DestroyChildren(layer_0.gameObject);
						foreach (TextureLayer tl1 in carLayers)
						{
							DestroyChildren(tl1.layerTranform.gameObject);
						}
						frameCount = 0;
						shouldRenderCar1 = false;
						busy = false;
						break;
					}
				}
			}
			else
			{
				// Car 2 follows the same steps but targets target_Team2_1X. Its step 3 clears
				// every flag, which ends a two-car run.
				if (shouldRenderCar2)
				{
					switch (frameCount)
					{
						case 0:
						{
							_camera.targetTexture = target_Team2_1X;
							_camera.enabled = true;
							frameCount++;
							break;
						}
						case 1:
						{
							frameCount++;
							break;
						}
						case 2:
						{
							_camera.enabled = false;
							updateCar2Texture();
							frameCount++;
							break;
						}
						case 3:
						{
							DestroyChildren(baseTransform.gameObject);
							DestroyChildren(layer_0.gameObject);
							foreach (TextureLayer tl2 in carLayers)
							{
								DestroyChildren(tl2.layerTranform.gameObject);
							}
							frameCount = 0;
							shouldRenderCar1 = false;
							shouldRenderCar2 = false;
							busy = false;
							break;
						}
					}
				}
			}
		}
	}

	public void updateCar1Texture()
	{
		MonoBehaviour.print("updateCar1Texture");
		// ReadPixels copies from the active RenderTexture, so target_Team1_1X is made active
		// first.
		RenderTexture.active = target_Team1_1X;
		Texture2D newTexture = new Texture2D(1024, 1024, TextureFormat.RGB24, false);
		newTexture.ReadPixels(new Rect(0f, 0f, 1024f, 1024f), 0, 0);
		newTexture.Apply(false);
		// TextureStorage.SkinName is static, so it is set immediately before each save.
		if (SaveTextures)
		{
			TextureStorage.SkinName = saveName;
			TextureStorage.saveTexture(newTexture);
		}
		foreach (Material m in targetMaterial_car1)
		{
			m.mainTexture = newTexture;
		}
	}

	public void ApplyCar1Texture()
	{
		RenderTexture.active = target_Team1_1X;
		// ARGB32 keeps alpha, unlike the RGB24 copy in updateCar1Texture.
		Texture2D newTexture = new Texture2D(1024, 1024, TextureFormat.ARGB32, false);
		newTexture.ReadPixels(new Rect(0f, 0f, 1024f, 1024f), 0, 0);
		newTexture.Apply(false);
		targetMat.mainTexture = newTexture;
	}

	public void ApplyCar2Texture()
	{
	}

	public void updateCar2Texture()
	{
		// The materials share the live RenderTexture rather than a copy, so any later render into
		// it changes what they show.
		foreach (Material m in targetMaterial_car2)
		{
			m.mainTexture = target_Team2_1X;
		}
	}

	private void HideSkins()
	{
	}

	private System.Collections.IEnumerator RenderCar1(bool delayed)
	{
		yield return new WaitForEndOfFrame();
	}

	private void OnOff(GameObject obj, bool active)
	{
		// Recursive, so every descendant at any depth is switched. Each child is set twice, once
		// inside the recursion and once after it.
		obj.SetActive(active);
		foreach (Transform child in obj.transform)
		{
			OnOff(child.gameObject, active);
			child.gameObject.SetActive(active);
		}
	}

	private void DestroyChildren(GameObject obj)
	{
		// Runs from the last index down because DestroyImmediate removes a child at once and
		// shifts later indexes. Descendants are destroyed before their parent.
		for (int i = obj.transform.childCount - 1; i >= 0; i--)
		{
			Transform child = obj.transform.GetChild(i);
			DestroyChildren(child.gameObject);
			DestroyImmediate(child.gameObject);
		}
	}
}
