/*
 * Restores the forward-grip debug slider from PlayerPrefs and, on change, labels, saves and
 * publishes the value to DebugOptions.ExtraFWDGrip.
 */
using UnityEngine;

public class DebugFWDGripSlider : MonoBehaviour {

	private UISlider slider;

	public UILabel _value;
	
	// Use this for initialization
	void Awake () {

		slider = gameObject.GetComponent<UISlider>();
		
		// PlayerPrefs yields 0 for a missing key, so this branch runs only if NaN was stored;
		// otherwise the saved value or 0 is used.
		if (float.IsNaN(PlayerPrefs.GetFloat("DebugFWDGripSlider")))
		{
			PlayerPrefs.SetFloat("DebugFWDGripSlider", 0f);
			slider.sliderValue = 0f;
		}
		else
            slider.sliderValue = PlayerPrefs.GetFloat("DebugFWDGripSlider");
	}
	
	void OnSliderChange()
	{
		print("DebugFWDGripSlider");
		_value.text = slider.sliderValue.ToString();
        PlayerPrefs.SetFloat("DebugFWDGripSlider", slider.sliderValue);
		
		DebugOptions.ExtraFWDGrip = slider.sliderValue;
	}
}
