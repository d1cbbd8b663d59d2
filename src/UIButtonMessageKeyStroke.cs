using UnityEngine;

/// <summary>
/// Lets a keyboard key press the UIButtonMessage on the same GameObject. It fires on key release,
/// not on press.
/// </summary>
public class UIButtonMessageKeyStroke : MonoBehaviour
{
	private UIButtonMessage _UIButtonMessage;
	public KeyCode code;
	
	// Use this for initialization
	void Start () {
	
		_UIButtonMessage =  gameObject.GetComponent<UIButtonMessage>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyUp(code))
		{
			_UIButtonMessage.Send();
		}
	}
}
