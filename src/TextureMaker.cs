/*
 * Captures a chosen car skin through an off-screen camera into a render texture, then copies the
 * pixels onto a material, one car at a time. Awake sizes both render targets and both readback
 * textures to TextureRes, and disables the camera so it renders only on request. RenderCar1 picks
 * the skin parent by car number, calls OnOff with true for the skin whose name matches, and raises
 * shouldRenderCar1; renderCar1, renderCar2 and renderBothCars set the flags directly. LateUpdate
 * then spreads each flagged capture over four frames, and updateCar1Texture or updateCar2Texture
 * reads the pixels and assigns them.
 */
using UnityEngine;
using System.Collections;


public class TextureMaker : MonoBehaviour
{

	
	public Camera _camera;
	public RenderTexture target_Team1_1X;
	public RenderTexture target_Team2_1X;
	
	public int team1CarType;
	public int team2CarType;
	
	public string car1SkinName;
	public string car2SkinName;
	
	public GameObject RallyCarSkinParent;
	public GameObject LimpCarSkinParent;
	public GameObject BuggyCarSkinParent;
	public GameObject MuscleCarSkinParent;
	public GameObject HotRodCarSkinParent;
	public GameObject MonsterCarSkinParent;
	
	public GameObject[] RallyCarSkinExtra;
	public GameObject[] LimpCarSkinExtra;
	public GameObject[] BuggyCarSkinExtra;
	public GameObject[] MuscleCarSkinExtra;
	public GameObject[] HotRodCarSkinExtra;
	public GameObject[] MonsterCarSkinExtra;
	
	public UIPanel[] RallyCarSkins;
	public UIPanel[] LimpCarSkins;
	public UIPanel[] BuggyCarSkins;
	public UIPanel[] MuscleCarSkins;
	public UIPanel[] HotRodCarSkins;
	public UIPanel[] MonsterCarSkins;
	
	public int car1Type;
	public int car2Type;
	


	public bool shouldRenderCar1 = false;
	public bool shouldRenderCar2 = false;
	
	public Texture2D textureTeam1;
	public Texture2D textureTeam2;
	
	public int TextureRes = 512;
	
	
	
	void Awake()
	{
		// Kept off so that it renders only in the frames LateUpdate enables it.
		_camera.enabled = false;
		
		// Render targets and readback textures share TextureRes (512 by 512 by default), so the
		// ReadPixels rectangle covers the whole Texture2D.
		target_Team1_1X.width = TextureRes;
		target_Team1_1X.height = TextureRes;
		
		
		target_Team2_1X.width = TextureRes;
		target_Team2_1X.height = TextureRes;
		
		
		
		textureTeam1 = new Texture2D(TextureRes,TextureRes);
		textureTeam2 = new Texture2D(TextureRes,TextureRes);
		
		
		
		// Each array is sized to its parent's child count; the loops below do not fill it.
		RallyCarSkins = new UIPanel[RallyCarSkinParent.transform.childCount];
		LimpCarSkins = new UIPanel[LimpCarSkinParent.transform.childCount];
		BuggyCarSkins = new UIPanel[BuggyCarSkinParent.transform.childCount];
		MuscleCarSkins = new UIPanel[MuscleCarSkinParent.transform.childCount];
		HotRodCarSkins = new UIPanel[HotRodCarSkinParent.transform.childCount];
		MonsterCarSkins = new UIPanel[MonsterCarSkinParent.transform.childCount];
		
		
		foreach(Transform skin in RallyCarSkinParent.transform)
		{
			OnOff(skin.gameObject,false);
		}
		
		foreach(Transform skin in LimpCarSkinParent.transform)
		{
			OnOff(skin.gameObject,false);
		}
		
		foreach(Transform skin in BuggyCarSkinParent.transform)
		{
			OnOff(skin.gameObject,false);
		}
		
		foreach(Transform skin in MuscleCarSkinParent.transform)
		{
			OnOff(skin.gameObject,false);
		}
		
		foreach(Transform skin in HotRodCarSkinParent.transform)
		{
			OnOff(skin.gameObject,false);
		}
		
		foreach(Transform skin in MonsterCarSkinParent.transform)
		{
			OnOff(skin.gameObject,false);
		}
		
		
		
		
		DisableExtras();
		
	}
	
	
	public void SetCar1Type (int carType)
	{
		// Keeps car1Type and team1CarType equal.
		car1Type = carType;
		team1CarType = car1Type;
	}
	
	
	public void SetCar2Type (int carType)
	{
		car2Type = carType;
		team2CarType = car2Type;
	}
	
	void DisableExtras()
	{
	}
	
	
	public void RenderCar1 (int CarNumber, string skinName)
	{
		
		print("CarNumber= " + CarNumber);
		
		DisableExtras();
		
		 
		// Numbers 0 to 5 select Rally, Limp, Buggy, Muscle, HotRod and Monster; any other number
		// leaves car as the previous call set it, which is null on the first call.
		switch (CarNumber)
		{
			case 0: car = RallyCarSkinParent; break;
			case 1: car = LimpCarSkinParent; break;
			case 2: car = BuggyCarSkinParent; break;
			case 3: car = MuscleCarSkinParent; break;
			case 4: car = HotRodCarSkinParent; break;
			case 5: car = MonsterCarSkinParent; break;
		}
		
		switch(CarNumber)
		{
			case 0: ActivateExtras(RallyCarSkinExtra); break;
			case 1: ActivateExtras(LimpCarSkinExtra); break;
			case 2: ActivateExtras(BuggyCarSkinExtra); break;
			case 3: ActivateExtras(MuscleCarSkinExtra); break;
			case 4: ActivateExtras(HotRodCarSkinExtra); break;
			case 5: ActivateExtras(MonsterCarSkinExtra); break;
		}
		
		// The match is by exact GameObject name and stops at the first hit; with no match, OnOff
		// is not called.
		foreach (Transform skin in car.transform)
		{
			if(skin.name == skinName)
			{
				OnOff(skin.gameObject,true);
				break;
			}
		}
		
		// Only the car 1 flag is raised, so the capture goes to target_Team1_1X and textureTeam1.
		shouldRenderCar1 = true;
	}
	
	void ActivateExtras(GameObject[] extras)
	{
	}
	
	
	int frameCount = 0;
	
	/// <summary>
	/// A four-frame state machine. Frame 0 points the camera at the target and enables it, frame 1
	/// lets it render, frame 2 disables it and reads the pixels, and frame 3 hides the car again.
	/// With both cars flagged, car 1 is captured first, then car 2.
	/// </summary>
	void LateUpdate()
	{
		if(shouldRenderCar1 || shouldRenderCar2)
		{
			switch(frameCount)
			{
			case 0:
					// Car 1 has priority when both flags are set.
					_camera.targetTexture = shouldRenderCar1 ? target_Team1_1X : target_Team2_1X;
					_camera.enabled = true;
					frameCount++;
				break;
			case 1:
					frameCount++;
				break;
			case 2:
					_camera.enabled = false;
					if(shouldRenderCar1) updateCar1Texture(); else updateCar2Texture();
					frameCount++;
				break;
			case 3:
				OnOff(car,false);
				DisableExtras();
				frameCount = 0;
				// Clears only the flag just served, so with both set the next pass restarts at
				// frame 0 for car 2; a double capture takes eight LateUpdate calls.
				if(shouldRenderCar1) shouldRenderCar1 = false; else shouldRenderCar2 = false;
				break;
			}
		}
	}
	
	void LateUpdate2()
	{
	}
	
	
	
	/// <summary>
	/// renderCar1 and renderCar2 also clear the other car's pending capture.
	/// </summary>
	public void renderCar1()
	{
		shouldRenderCar1 = true;
		shouldRenderCar2 = false;
	}
	
	public void renderCar2()
	{
		shouldRenderCar1 = false;
		shouldRenderCar2 = true;
	}
	
	public void renderBothCars()
	{
		shouldRenderCar1 = true;
		shouldRenderCar2 = true;
	}
	
	public void updateCar1Texture()
	{
		// ReadPixels copies from the active render texture, so it must be set first; Apply(false)
		// uploads the pixels without rebuilding mipmaps, and the material then shows the
		// textureTeam1 object.
		RenderTexture.active = target_Team1_1X;
		textureTeam1.ReadPixels(new Rect(0,0,target_Team1_1X.width,target_Team1_1X.height),0,0);
		textureTeam1.Apply(false);
		targetMaterial_car1.mainTexture = textureTeam1;
	}
	
	
	public void updateCar2Texture()
	{
		RenderTexture.active = target_Team2_1X;
		textureTeam2.ReadPixels(new Rect(0,0,target_Team2_1X.width,target_Team2_1X.height),0,0);
		textureTeam2.Apply(false);
		targetMaterial_car2.mainTexture = textureTeam2;
	}

	

	
	public Material targetMaterial_car1;
	public Material targetMaterial_car2;
	
	/// <summary>
	/// The parent chosen by the last RenderCar1 call; frame 3 of LateUpdate passes it to OnOff with
	/// false.
	/// </summary>
	GameObject car;
	
	/// <summary>
	/// Disables each panel in the six skin arrays, indexing every slot from 0 to Length - 1.
	/// </summary>
	void HideSkins()
	{
		for(int ix=0; ix < RallyCarSkins.Length; ix++)
		{
			RallyCarSkins[ix].enabled = false;
		}
		
		for(int ix=0; ix < LimpCarSkins.Length; ix++)
		{
			LimpCarSkins[ix].enabled = false;
		}
		
		for(int ix=0; ix < BuggyCarSkins.Length; ix++)
		{
			BuggyCarSkins[ix].enabled = false;
		}
		
		for(int ix=0; ix < MuscleCarSkins.Length; ix++)
		{
			MuscleCarSkins[ix].enabled = false;
		}
		
		for(int ix=0; ix < HotRodCarSkins.Length; ix++)
		{
			HotRodCarSkins[ix].enabled = false;
		}
		
		for(int ix=0; ix < MonsterCarSkins.Length; ix++)
		{
			MonsterCarSkins[ix].enabled = false;
		}
	}
	
	

	
	
	IEnumerator RenderCar1 (bool delayed)
	{
		yield return new WaitForEndOfFrame();
	}
	
	
	void OnOff(GameObject obj, bool active)
	{
	}
}

/// <summary>
/// Marked Serializable so that Unity shows and stores its fields on the components that hold it.
/// </summary>
[System.Serializable]
public class TextureLayer
{
	public bool active;
	public string layerName;
	public string layerLocation;
	public Color layerColor;
	public Transform layerTranform;
}
