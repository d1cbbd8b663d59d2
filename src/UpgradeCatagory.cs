using UnityEngine;

/// <summary>
/// A group of a car's upgrades; its children carry the UpgradeNodes. The object is named after
/// _Catagory, since UpgradeMgr matches category buttons to it by that name.
/// </summary>
public class UpgradeCatagory : MonoBehaviour {

	public enum Catagorys
	{
		Engine,
		Gearbox,
		Brakes,
		Suspension,
		Tires,
		Weight
	}

	public Catagorys _Catagory;

	public string getCatagory ()
	{
		return _Catagory.ToString ();
	}
}
