/*
 * Holds references for one car menu entry: a label, two sprites, a message sender, a MenuButton
 * and carNumber.
 */
using UnityEngine;

public class CarMenuButton : MonoBehaviour {

	
	public UILabel mainLable;
	public UISprite carSprite;
	public UISprite carSpecSprite;
	public UIButtonMessage messager;
	
	
	
	public MenuButton menuButton;
	
	public int carNumber;
}
