/*
 * Editor helper that walks all descendants of this GameObject, logs each UISprite that uses
 * atlasCurrent and, when shouldSet is on, moves those sprites to atlas. Ticking CheckNow runs one
 * pass, and ExecuteInEditMode lets this work outside play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIAtlasChecker : MonoBehaviour
{
	public bool CheckNow = false;
	public bool shouldSet = false;
	public UIAtlas atlasCurrent;
	public UIAtlas atlas;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	

	void CheckName(GameObject obj, bool active)
	{
		foreach( Transform child in obj.transform) 
		{
			UISprite _UISprite = child.GetComponent<UISprite>();
			if(_UISprite != null)
			{
				if(_UISprite.atlas == atlasCurrent){
					DDebugger.Log(_UISprite + _UISprite.atlas.name, _UISprite);
				}
				
				if(shouldSet)
				if(_UISprite.atlas == atlasCurrent){
					_UISprite.atlas = atlas;
				}
			}
			
			UISlicedSprite _UISlicedSprite = child.GetComponent<UISlicedSprite>();
			if(_UISlicedSprite != null)
			{
				if(_UISprite.atlas == atlasCurrent)
					DDebugger.Log(_UISlicedSprite.name + _UISlicedSprite.atlas.name, _UISlicedSprite);
				
				if(shouldSet)
				if(_UISprite.atlas == atlasCurrent)
					_UISprite.atlas = atlas;
			}
			
			UITiledSprite _UITiledSprite = child.GetComponent<UITiledSprite>();
			if(_UITiledSprite != null)
			{
				if(_UISprite.atlas == atlasCurrent)
					DDebugger.Log(_UITiledSprite.name + _UITiledSprite.atlas.name, _UITiledSprite);
				
				if(shouldSet)
				if(_UISprite.atlas == atlasCurrent)
					_UISprite.atlas = atlas;
			}
			
			
			// Depth-first recursion: the starting object's own components are never checked, only
			// its children at every depth.
			CheckName(child.gameObject, active);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(CheckNow)
		{
			CheckNow = false;
			CheckName(gameObject, false);
		}
	}
}
