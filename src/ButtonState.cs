using UnityEngine;

/// <summary>
/// Holds hover and pressed flags that other components set and read.
/// </summary>
public class ButtonState : MonoBehaviour {
	
	public bool Hover;
	public bool Pressed;	
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	
	}
}
