/*
 * Holds Inspector references to the labels, sprites and category of one upgrade button.
 */
using UnityEngine;

public class UpgradeButton : MonoBehaviour
{
	public UILabel lable;
	public UILabel total;
	public UISprite BG;
	public UISprite Type;
	
	public UpgradeCatagory _UpgradeCatagory;
}
