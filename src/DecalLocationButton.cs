/*
 * Data holder tying a decal location button to its paint set and sprites.
 */
using UnityEngine;

public class DecalLocationButton : MonoBehaviour {
	
	public int layer;
	public UILabel lable;
	public UISprite tickSprite;
	public UISprite logoSprite;
	public PaintSet paintSet;
	public MenuButton menuButton;
}
