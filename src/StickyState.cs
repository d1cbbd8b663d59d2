using UnityEngine;

public class StickyState : MonoBehaviour {

	public UIButtonState state;
	public UICamera uicamera;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (state.pressed){
		}
	}
}
