/*
 * Holds a paint button's two sprites, label, skin name, color and menu button.
 */
using UnityEngine;

public class PaintColorButton : MonoBehaviour {
	public UISprite sprite;
	public UISprite sprite2;
	public UILabel label;
	public string skinName;
	public Color color;
	public MenuButton menuButton;
}
