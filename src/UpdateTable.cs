/*
 * Asks the sibling UITable to reposition its children after every frame's updates.
 */
using UnityEngine;

public class UpdateTable : MonoBehaviour {

	UITable table;
	// Use this for initialization
	void Awake () 
	{
		table = GetComponent<UITable>();
	}
	
	void LateUpdate()
	{
		table.repositionNow = true;
	}
}
