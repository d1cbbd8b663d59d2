/*
 * Manufacturer groups UpgradeCarNode entries under a name; GetCurrentList returns the Cars array
 * of the Manufacturers entry at index _CurrentList.
 */
using UnityEngine;

[System.Serializable]
public class Manufacturer{
	public string Name;
	public string TextureName;
	public bool isManufacturer;
	public UpgradeCarNode[] Cars;
}

public class ManufacturerLists : MonoBehaviour {
	public enum CurrentList{StartCars}
	
	public int _CurrentList=0;
	
	public Manufacturer[] Manufacturers;
	
	public UpgradeCarNode[] GetCurrentList(){
		UpgradeCarNode[] list=new UpgradeCarNode[0];
		list=Manufacturers[_CurrentList].Cars;
		return list;
	}
	
	void Update () {
		
	}
}
