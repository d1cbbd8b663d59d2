/*
 * Sets the UILabel's text from Language.Get, with labelKey and the sheet enum's name, on Awake or
 * whenever UpdateIt is called.
 */
using UnityEngine;


[RequireComponent (typeof (UILabel))]
public class LocalizedLabel : MonoBehaviour {
	public enum sheets{MAIN_MENU,GARAGE,CAR_INFO,STATS,CAREER_TEXT};
	public sheets sheet;
	public string labelKey;
	
	// Use this for initialization
	void Awake () {
		UpdateIt();
	}
	
	public void UpdateIt(){
		UILabel Label=gameObject.GetComponent<UILabel>();
		Label.text	=Language.Get(labelKey,sheet.ToString());
		if(SetLang.NeedDynamic){
			Label.MakePixelPerfect();
		}
	}
}
