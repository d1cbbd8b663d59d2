/*
 * Shows the assigned texture on a UITexture, adding one if missing, in edit mode too; ticking
 * setNow reapplies it once, and OnDestroy detaches and unloads it.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class DecalLoader : MonoBehaviour 
{
	private UITexture textureDisplayer;
	public Texture2D texture;
	public bool setNow;

	// Use this for initialization
	void Awake () 
	{
		textureDisplayer = gameObject.GetComponent<UITexture>();
		
		if( textureDisplayer == null){
			textureDisplayer = gameObject.AddComponent<UITexture>();
		}
		
		textureDisplayer.mainTexture = texture;
	}
	
	void Update () 
	{
		if (setNow)
		{
			setNow = false;
			textureDisplayer.mainTexture = texture;
		}
	}
	
	void OnDestroy()
	{
		Texture t = texture;
		textureDisplayer.mainTexture = (Texture)null;
		// The UITexture is cleared first, so it no longer points at the unloaded asset.
		Resources.UnloadAsset(t);
		t = null;
	}
}
