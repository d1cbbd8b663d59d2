/*
 * Data holder for a decal layer entry's label, sprites and button.
 */
using UnityEngine;

public class DecalLayer : MonoBehaviour {
	
	public int layer;
	public UILabel lable;
	public UISprite mainSprite;
	public UISprite tickSprite;
	public UISprite icon;
	public MenuButton menuButton;
}
