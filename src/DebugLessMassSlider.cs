/*
 * Same save-and-publish slider pattern for the mass debug value, with the shown and published
 * figure scaled by 100.
 */
using UnityEngine;

public class DebugLessMassSlider : MonoBehaviour {

	private UISlider slider;

	public UILabel _value;
	
	// Use this for initialization
	void Awake () {

		slider = gameObject.GetComponent<UISlider>();
		if (float.IsNaN(PlayerPrefs.GetFloat("DebugLessMassSlider")))
		{
			PlayerPrefs.SetFloat("DebugLessMassSlider", 0);
			slider.sliderValue = 0;
		}
		else
		    slider.sliderValue = PlayerPrefs.GetFloat("DebugLessMassSlider");
	}
	
	void OnSliderChange()
	{
		print("DebugLessMassSlider");
		// The raw slider value is stored, but the label and DebugOptions get it times 100, so 0.25
		// shows as 25.
		_value.text = (slider.sliderValue*100).ToString();
        PlayerPrefs.SetFloat("DebugLessMassSlider", slider.sliderValue);
		
		DebugOptions.ExtraLessMass = slider.sliderValue*100;
	}
}
