/*
 * Component on each decal or special skin under a car, holding the category and location enums
 * that PaintMgr groups buttons by, plus the graphic sprite name and display name shown on buttons.
 */
using UnityEngine;

public class PaintSet : MonoBehaviour
{
	public enum Catagorys
	{
		Animals,
		Skulls,
		Warriors,
		Stripes,
		Food,
		Faces,
		Symbols,
		Damage,
		Splats,
		Shapes,
		Misc,
		Gradients,
		Panels,
	}

	//Main
	public Catagorys catagory;
	
	public enum Location
	{
		Bonet,
		Roof,
		Side,
		Rear,
		FullBody,
	}
	public Location location;
	
	public bool Purchased;
	public bool ColorSet;
	public bool LockedColor;
	
	public string graphicName;
	
	public Color color1 = Color.white;
	
	
	void Awake () {
	
	}
	
	public string DisplayName;
	
	public int cost = 250;
	
	public string saveCode;

	public void SAVE()
	{
		
	}
	//=========================================
	public void LOAD()
	{
	
	}
	
	//=========================================
	int bool2int(bool _bool)
	{
		int i = 0;
		if (_bool){i = 1;}
		return i;
	}
	/// <summary>
	/// Only exactly 1 reads as true; 2 or -1 give false.
	/// </summary>
	bool int2bool(int _int)
	{
		bool b = false;
		if (_int == 1){b = true;}
		return b;
	}
}
