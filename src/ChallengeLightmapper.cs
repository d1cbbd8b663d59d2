/*
 * Runs in edit mode and can replace the scene's lightmaps with textures loaded from Resources
 * under a given folder path.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ChallengeLightmapper : MonoBehaviour {
	
	public bool setNow = false;
	
	public string LightmapFolderName;

	void Start () {
	
	}
	
	void Update () {
	
	}
	
	void SetLightMaps(string pathString)
	{
		print("pathString = "+pathString);
		LightmapData[] tempLightmaps = LightmapSettings.lightmaps;
		// Slot 0 is left untouched; each later slot i gets a new LightmapData holding only
		// LightmapFar-i from pathString, and the array is applied only when it has more than one
		// slot.
		for (int i = 1; i < tempLightmaps.Length; i++) 
		{
			LightmapData temp = new LightmapData();
			temp.lightmapFar = Resources.Load (pathString+"/LightmapFar-" + i.ToString ()) as Texture2D;
			tempLightmaps[i] = temp;
		}
		
		if (tempLightmaps.Length > 1 && tempLightmaps[1] != null)
		{
			LightmapSettings.lightmaps = tempLightmaps;
		}
	}
}
