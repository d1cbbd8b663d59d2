using UnityEngine;

/// <summary>
/// Holds inspector references only and has no behaviour of its own.
/// </summary>
public class UpgradeBar : MonoBehaviour {

	public UILabel lable;
	public UISlider currentSlider;
	public UISlider nextSlider;
	public SliderDivider _SliderDivider;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {}
}
