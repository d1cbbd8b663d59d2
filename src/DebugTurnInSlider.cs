/*
 * Keeps the turn-in debug slider in step with PlayerPrefs and pushes each changed value into
 * DebugOptions.ExtraTurnIn.
 */
using UnityEngine;

public class DebugTurnInSlider : MonoBehaviour {

	private UISlider slider;

	public UILabel _value;
	
	// Use this for initialization
	void Awake () {

		slider = gameObject.GetComponent<UISlider>();
		
		if (float.IsNaN(PlayerPrefs.GetFloat("DebugTurnInSlider")))
		{
			PlayerPrefs.SetFloat("DebugTurnInSlider", 0);
			slider.sliderValue = 0;
		}
		else
		    slider.sliderValue = PlayerPrefs.GetFloat("DebugTurnInSlider");
	}
	
	void OnSliderChange()
	{
		print("DebugTurnInSlider");
		_value.text = slider.sliderValue.ToString();
        PlayerPrefs.SetFloat("DebugTurnInSlider", slider.sliderValue);
		
		// This is the only line here that writes the static; Awake restores just the slider.
		DebugOptions.ExtraTurnIn= slider.sliderValue;
	}
}
