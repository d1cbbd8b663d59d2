using UnityEngine;

/// <summary>
/// One career pop-up as set up in the inspector: the manager picture, the pages MultiMessage shows
/// one by one, and the follow-up step it runs when the last page closes.
/// </summary>
public class MessageSet : MonoBehaviour {
	// Each name is a picture under Resources/GUIExtras. The code names none of them; the values
	// are stored with the scene objects.
	public enum managerType {
	}
	public managerType _managerType;
	public MessageGroup[] Messages;
	public int special;
}
