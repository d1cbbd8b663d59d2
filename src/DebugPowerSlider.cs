/*
 * Persists the power debug slider in PlayerPrefs and publishes each change to
 * DebugOptions.ExtraPower after updating its label.
 */
using UnityEngine;

public class DebugPowerSlider : MonoBehaviour {

	private UISlider slider;

	public UILabel _value;
	
	// Use this for initialization
	void Awake () {

		slider = gameObject.GetComponent<UISlider>();
		
		// Because a missing key reads as 0, the NaN branch catches only a stored NaN.
		if (float.IsNaN(PlayerPrefs.GetFloat("DebugPowerSlider")))
		{
			PlayerPrefs.SetFloat("DebugPowerSlider", 0);
			slider.sliderValue = 0;
		}
		else
            slider.sliderValue = PlayerPrefs.GetFloat("DebugPowerSlider");
	}
	
	void OnSliderChange()
	{
		print("OnSliderChange debug");
		_value.text = slider.sliderValue.ToString();
        PlayerPrefs.SetFloat("DebugPowerSlider", slider.sliderValue);
		
		DebugOptions.ExtraPower = slider.sliderValue;
	}
}
