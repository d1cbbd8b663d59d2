/*
 * Runs in edit mode as well. Ticking ResetNow in the inspector calls Reset, which Unity also calls
 * when the component is reset in the editor. Reset replaces every lightmap entry from index 1 up
 * with a new entry whose far lightmap is the texture at the same index, then assigns the probes.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LightmapResetter : MonoBehaviour {
	public LightProbes probes;
	public Texture2D[] textures;
	public bool ResetNow;
	void Reset () {
		LightmapData[] datas = LightmapSettings.lightmaps;
		
		// Starting at 1 keeps entry 0 unchanged. textures needs at least as many entries as there
		// are lightmaps.
		for(int i = 1; i < datas.Length; i++){
			LightmapData _LightmapData = new LightmapData();
			_LightmapData.lightmapFar = textures[i];
			datas[i] = _LightmapData;
		}
		LightmapSettings.lightProbes = probes;
		LightmapSettings.lightmaps = datas;
	}
	
	// Update is called once per frame
	void Update () {
		if(ResetNow){
			ResetNow = false;
			Reset();
		}
	}
}
