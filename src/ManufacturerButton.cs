/*
 * Holds a texture, a manufacturer number and a MenuButton reference; it has no behaviour of its
 * own.
 */
using UnityEngine;

public class ManufacturerButton : MonoBehaviour {

	
	public UITexture texture;
	
	public int manufacturerNumber;
	
	
	
	public MenuButton menuButton;
}
