using UnityEngine;

/// <summary>
/// Holds hover and pressed flags; pressed follows NGUI's OnPress on this button.
/// </summary>
public class UIButtonState : MonoBehaviour {
	
	public bool Hover;
	public bool pressed;	
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	
	}

	void OnPress (bool isPressed) {
		pressed = isPressed;
	}
}
