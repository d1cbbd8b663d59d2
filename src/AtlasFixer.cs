/*
 * In edit mode, ticking fixNow makes Update run Fix once, which copies each source sprite's border
 * widths, doubled, onto the same-named target sprite's inner rect.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AtlasFixer : MonoBehaviour {
public	UIAtlas source;
public	UIAtlas target;
	public bool fixNow;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void Fix() 
	{
		foreach(UIAtlas.Sprite sprite in source.spriteList) 
		{
			foreach(UIAtlas.Sprite ts in target.spriteList) 
			{
				if (sprite.name == ts.name)
				{
					Rect inner = ts.inner;
					Rect outer = ts.outer;
					// Left, bottom, right, top borders: an outer xMin of 10 and inner xMin of 13
					// give b.x 3, so the target's inner xMin becomes its outer xMin plus 6.
					Vector4 b = new Vector4(sprite.inner.xMin-sprite.outer.xMin,sprite.inner.yMin-sprite.outer.yMin,sprite.outer.xMax-sprite.inner.xMax,sprite.outer.yMax-sprite.inner.yMax);
					print("Found "+sprite.name +" "+b);
					inner.xMin = ts.outer.xMin+b.x*2;
					inner.yMin = ts.outer.yMin+b.y*2;
					inner.xMax = ts.outer.xMax-b.z*2;
					inner.yMax = ts.outer.yMax-b.w*2;
					ts.inner = inner;
					ts.outer = outer;
					break;
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (fixNow)
		{
			// Cleared first so each tick runs Fix once.
			fixNow = false;
			Fix();
		}
	}
}
