/*
 * Adds a hover flag and selection references to WMG_Node; it holds state only, with no behaviour.
 */
using UnityEngine;

public class WMG_Node_World_Map : WMG_Node
{
	public bool hoverState = false;

	public GameObject SelectionObject;

	public GameObject SelTopLeft;

	public GameObject SelTopRight;

	public GameObject SelBotLeft;

	public GameObject SelBotRight;
}
