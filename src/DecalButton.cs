/*
 * Holds the label, sprites, menu button and decal for a decal entry.
 */
using UnityEngine;

public class DecalButton : MonoBehaviour {
	
	public int layer;
	public UILabel lable;
	public UISprite tickSprite;
	public UISprite Logo;
	public UISprite ColorWheel;
	public MenuButton menuButton;
	public PaintDecal decal;
}
