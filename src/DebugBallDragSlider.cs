/*
 * Binds a slider to the saved ball-drag debug value, restoring it in Awake and, on change,
 * labelling, saving and copying it to DebugOptions.ExtraBallDrag.
 */
using UnityEngine;

public class DebugBallDragSlider : MonoBehaviour {

	private UISlider slider;

	public UILabel _value;
	
	// Use this for initialization
	void Awake () {

		slider = gameObject.GetComponent<UISlider>();
		
		// A stored 0 counts as unset, so it is replaced by 0.4.
		if (DData.GetFloat("DebugBallDragSlider") == 0)
		{
			DData.SetFloat("DebugBallDragSlider", 0.4f);
			slider.sliderValue = 0.4f;
		}
		else
			slider.sliderValue = DData.GetFloat("DebugBallDragSlider");
	}
	
	void OnSliderChange()
	{
		print("DebugBallDragSlider");
		_value.text = slider.sliderValue.ToString();

		DData.SetFloat("DebugBallDragSlider", slider.sliderValue);
		
		DebugOptions.ExtraBallDrag= slider.sliderValue;
	}
}
