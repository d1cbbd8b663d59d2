/*
 * At Awake, and whenever UpdateIT is called again, this points targetFont's replacement at a font
 * prefab loaded from Resources. The "_Dynamic" variant is used only when shouldLoadAlt and
 * SetLang.NeedDynamic are both true. The object survives scene loads.
 */
using UnityEngine;

public class FontLoader : MonoBehaviour {

	public UIFont targetFont;
	
	public string _4XAtlas;
	public string _2XAtlas;
	public string _1XAtlas;
	
	public bool shouldLoadAlt;
	public bool shouldLoadAltFinal;
	
	void Awake () {
		UpdateIT();
		DontDestroyOnLoad(gameObject);
	}
	
	public void UpdateIT () {
		// level is fixed at 2, so only the _2XAtlas paths are ever loaded, and _4XAtlas is never
		// read.
		int level = 2;
		
		GameObject newFont = null;
		
		shouldLoadAltFinal = shouldLoadAlt;
		
		if (SetLang.NeedDynamic == false) {
			shouldLoadAltFinal = false;
		}
		
		// The replacement is cleared first, so if the load finds nothing, targetFont is left with
		// no replacement rather than the previous one.
		targetFont.replacement = null;
		
		if (shouldLoadAltFinal == false) {
			switch (level) {
				case 2:
                    newFont = Resources.Load(_2XAtlas) as GameObject;
					break;
				case 4:
                    newFont = Resources.Load(_4XAtlas) as GameObject;
					break;
			}
		}
		else {
			switch (level) {
				case 2:
					newFont = Resources.Load(_2XAtlas + "_Dynamic") as GameObject;
					break;
				case 4:
					newFont = Resources.Load(_4XAtlas + "_Dynamic") as GameObject;
					break;
			}
		}
		
		if (newFont) {
			targetFont.replacement = newFont.GetComponent<UIFont>();
		}
	}
}
