/*
 * Data holder for a decal category button, including its purchased and total counts.
 */
using UnityEngine;

public class DecalCatagoryButton : MonoBehaviour 
{
	public int layer;
	public UILabel lable;
	public UILabel progresslable;
	public UISprite catagorySprite;
	public MenuButton menuButton;
	public int purcasedCount;
	public int totalCount;
	public PaintSet.Catagorys catagory;
}
