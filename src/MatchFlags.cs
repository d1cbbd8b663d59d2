/*
 * Sets flag textures on four materials from Resources under "Flags/" and shows or hides the
 * objects that display them. Start loads both teams' flags from MatchSettings, or in garage mode
 * shows H2H by the H2HMode setting and hides SP1. The UpdateFlags overloads and UpdateFlagsInit
 * read the per-player names saved in DData or take a name directly.
 */
using UnityEngine;

public class MatchFlags : MonoBehaviour {
	
	public bool garageMode;
	
	public Material flag1;
	public Material flag2;
	public Material flagBig1;
	public Material flagBig2;
	
	public GameObject H2H;
	public GameObject P1;
	public GameObject P2;	
	
	public GameObject SP1;
	
	// Use this for initialization
	void Start () {
		if(garageMode){
			if(DData.GetInt("H2HMode")==0){
				H2H.SetActive(false);
			}else{
				H2H.SetActive(true);
			}
			SP1.SetActive(false);
		}else{
			string assetName;
			assetName="Flags/"+MatchSettings.team1NameLongFlag;
			flag1.mainTexture=Resources.Load(assetName) as Texture2D;
			// The same texture goes on both the small and the big material of each team.
			flagBig1.mainTexture=Resources.Load(assetName) as Texture2D;
			
			assetName="Flags/"+MatchSettings.team2NameLongFlag;
			flag2.mainTexture=Resources.Load(assetName) as Texture2D;
			flagBig2.mainTexture=Resources.Load(assetName) as Texture2D;
		}
	}
	
	public void UpdateFlagsInit(){
		Debug.LogError("UpdateFlagsInit");
		
		// Each player's object shows only when its SetInter value is 1 and the named texture
		// loads; otherwise it is hidden and the material keeps its old texture.
		if(DData.GetInt("H2H_p1_SetInter")== 1){
			string assetName="Flags/"+DData.GetString("H2H_p1_SpName");
			Texture2D assetTexture = Resources.Load(assetName) as Texture2D;
			Debug.Log("UPDATE FLAGS 1 "+assetName);
			if(assetTexture == null){
				P1.SetActive(false);
			}else{
				P1.SetActive(true);
				flagBig1.mainTexture=assetTexture;
			}
		}else{
			P1.SetActive(false);
		}
		
		if(DData.GetInt("H2H_p2_SetInter")== 1){
			string assetName="Flags/"+DData.GetString("H2H_p2_SpName");
			Texture2D assetTexture = Resources.Load(assetName) as Texture2D;
			Debug.Log("UPDATE FLAGS 2 "+assetName);
			if(assetTexture == null){
				P2.SetActive(false);
			}else{
				P2.SetActive(true);
				flagBig2.mainTexture=assetTexture;
			}
		}else{
			P2.SetActive(false);
		}
		
	}
	
	/// <summary>
	/// flag 1 updates player 1; any other value updates player 2.
	/// </summary>
	public void UpdateFlags(int flag){
		if(flag == 1){
			if(DData.GetInt("H2H_p1_SetInter")== 1){
				string assetName="Flags/"+DData.GetString("H2H_p1_SpName");
				Texture2D assetTexture = Resources.Load(assetName) as Texture2D;
				Debug.Log("UPDATE FLAGS 1 "+assetName);
				if(assetTexture == null){
					P1.SetActive(false);
				}else{
					P1.SetActive(true);
					flagBig1.mainTexture=assetTexture;
				}
			}else{
				P1.SetActive(false);
			}
		}else{
			if(DData.GetInt("H2H_p2_SetInter")== 1){
				string assetName="Flags/"+DData.GetString("H2H_p2_SpName");
				Texture2D assetTexture = Resources.Load(assetName) as Texture2D;
				Debug.Log("UPDATE FLAGS 2 "+assetName);
				if(assetTexture == null){
					P2.SetActive(false);
				}else{
					P2.SetActive(true);
					flagBig2.mainTexture=assetTexture;
				}
			}else{
				P2.SetActive(false);
			}
		}
	}
	
	
	public void UpdateFlags(){
	}
	
	/// <summary>
	/// 0 hides SP1, 1 hides P1, 2 hides P2; other values change nothing.
	/// </summary>
	public void HideFlag(int flag){
		if(flag == 0){
			SP1.SetActive(false);
		}
		
		if(flag == 1){
			P1.SetActive(false);
		}
		
		if(flag == 2){
			P2.SetActive(false);
		}
	}
	
	/// <summary>
	/// In H2H mode this sets a player's big flag, otherwise the single SP1 small flag; the texture
	/// is assigned even when Resources.Load finds nothing.
	/// </summary>
	public void UpdateFlags(int flag,string name){
		if(DData.GetInt("H2HMode")==1){
			if(flag==1){
				P1.SetActive(true);
				
				string assetName="Flags/"+name;
				flagBig1.mainTexture=Resources.Load(assetName) as Texture2D;
			}else{
				P2.SetActive(true);
				string assetName="Flags/"+name;
				flagBig2.mainTexture=Resources.Load(assetName) as Texture2D;
			}
		}else{
			SP1.SetActive(true);
			string assetName="Flags/"+name;
			flag1.mainTexture=Resources.Load(assetName) as Texture2D;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
