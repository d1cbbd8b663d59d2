/*
 * Holds one car's tuning ranges and three upgrade slots, each an array of upgradeNode with a
 * current index and a cached value. Awake calls LOAD, which reads each saved index from DData
 * under a key made from CarNameCode and the field name. It then clamps the index to the last node
 * and caches that node's UpgradePoint. SAVE writes the three indices back. NextUpgrade, NextCost
 * and isMaxed look some steps ahead of a slot's current index. Slot numbers other than 1, 2 and 3
 * fall through to each method's default.
 */
using UnityEngine;

public class CarInfo : MonoBehaviour
{
    public string CarName = "NAMEME";
	public string CarNameCode = "NAMEME";
	
	
	public string _____________;
	//Forward Grip/Drift
	public float Forward_Grip_Min;
	public float Forward_Grip_Max;
	
	public float Forward_Drift_Min;
	public float Forward_Drift_Max;
	
	//Side Grip/Drift
	public float Side_Grip_Min;
	public float Side_Grip_Max;
	
	public float Side_Drift_Min;
	public float Side_Drift_Max;
	
	//Motor
	public float motorPerformancePeak_Min;
	public float motorPerformancePeak_Max;
	
	public float motorForceFactor;
	
	//Brake
	public float brakeForceFactor_Min;
	public float brakeForceFactor_Max;
	
	
	public upgradeNode[] UpgradeSlot1;
	public int upgradeSlot1Current = 0;
	public float upgradeSlot1Value;
	
	public upgradeNode[] UpgradeSlot2;
	public int upgradeSlot2Current = 0;
	public float upgradeSlot2Value;
	
	public upgradeNode[] UpgradeSlot3;
	public int upgradeSlot3Current = 0;
	public float upgradeSlot3Value;
	
	
	
	/// <summary>
	/// Loading here means every UpgradeSlot array must hold at least one node before the object
	/// wakes; an empty array clamps the index to -1.
	/// </summary>
	void Awake()
	{
		LOAD();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	/// <summary>
	/// Persists only the three indices; cached values and tuning fields are not written, and LOAD
	/// rebuilds the values from the indices.
	/// </summary>
	public void SAVE()
	{
		DData.SetInt(CarNameCode + "upgradeSlot1Current" , upgradeSlot1Current);
		
		DData.SetInt(CarNameCode + "upgradeSlot2Current" , upgradeSlot2Current);
		
		DData.SetInt(CarNameCode + "upgradeSlot3Current" , upgradeSlot3Current);
		
	}
	
	
	public void LOAD()
	{
		// The key prefix CarNameCode keeps each car's saved index separate from other cars using
		// the same field names.
		upgradeSlot1Current = DData.GetInt(CarNameCode + "upgradeSlot1Current");
		// A saved index at or past the end is pulled to the last node: with 4 nodes, a saved 6
		// becomes 3.
		if(upgradeSlot1Current >= UpgradeSlot1.Length)
		{
			upgradeSlot1Current = UpgradeSlot1.Length - 1;
			print("upgradeSlot1Current >= UpgradeSlot1.Length");
		}
		// Within this class only LOAD sets these Value fields, so they follow the index only after
		// LOAD runs again.
		upgradeSlot1Value = UpgradeSlot1[upgradeSlot1Current].UpgradePoint;
		
		upgradeSlot2Current = DData.GetInt(CarNameCode + "upgradeSlot2Current");
		if(upgradeSlot2Current >= UpgradeSlot2.Length)
		{
			upgradeSlot2Current = UpgradeSlot2.Length - 1;
			print("upgradeSlot2Current >= UpgradeSlot2.Length");
		}
		upgradeSlot2Value = UpgradeSlot2[upgradeSlot2Current].UpgradePoint;
		
		upgradeSlot3Current = DData.GetInt(CarNameCode + "upgradeSlot3Current");
		if(upgradeSlot3Current >= UpgradeSlot3.Length)
		{
			upgradeSlot3Current = UpgradeSlot3.Length - 1;
			print("upgradeSlot3Current >= UpgradeSlot3.Length");
		}
		upgradeSlot3Value = UpgradeSlot3[upgradeSlot3Current].UpgradePoint;
		
	}
	
	
	
	/// <summary>
	/// Returns the current index plus next, capped at the last index: current 2, next 3 and length
	/// 4 give 3.
	/// </summary>
	public int NextUpgrade (int slot, int next)
	{
		int returnValue = 0;
		
		if(slot == 1) { returnValue = upgradeSlot1Current + next; if(returnValue >= (UpgradeSlot1.Length)) { returnValue = (UpgradeSlot1.Length - 1); } }
		if(slot == 2) { returnValue = upgradeSlot2Current + next; if(returnValue >= (UpgradeSlot2.Length)) { returnValue = (UpgradeSlot2.Length - 1); } }
		if(slot == 3) { returnValue = upgradeSlot3Current + next; if(returnValue >= (UpgradeSlot3.Length)) { returnValue = (UpgradeSlot3.Length - 1); } }
		
		return returnValue;
	}
	
	/// <summary>
	/// Gives "MAX" once the looked-ahead index reaches the last node, otherwise "$" plus that
	/// node's UpgradeCost; with length 4 and current 1, next 1 shows node 2's cost and next 2 gives
	/// MAX.
	/// </summary>
	public string NextCost (int slot, int next)
	{
		string returnValue = "$";
		
		int temp = 0;
		
		if(slot == 1) { temp = upgradeSlot1Current + next; if(temp >= (UpgradeSlot1.Length - 1)) { returnValue = "MAX";} else { returnValue = "$" + UpgradeSlot1[temp].UpgradeCost; } }
		if(slot == 2) { temp = upgradeSlot2Current + next; if(temp >= (UpgradeSlot2.Length - 1)) { returnValue = "MAX";} else { returnValue = "$" + UpgradeSlot2[temp].UpgradeCost; } }
		if(slot == 3) { temp = upgradeSlot3Current + next; if(temp >= (UpgradeSlot3.Length - 1)) { returnValue = "MAX";} else { returnValue = "$" + UpgradeSlot3[temp].UpgradeCost; } }
		
		return returnValue;
		
	}
	
	
	/// <summary>
	/// Uses the same last-index threshold as NextCost, so the two agree on when a slot shows MAX.
	/// </summary>
	public bool isMaxed (int slot, int plus)
	{
		bool returnvalue = false;
		
		if(slot == 1) { if ((upgradeSlot1Current + plus) >= (UpgradeSlot1.Length - 1)) { returnvalue = true; } }
		if(slot == 2) { if ((upgradeSlot2Current + plus) >= (UpgradeSlot2.Length - 1)) { returnvalue = true; } }
		if(slot == 3) { if ((upgradeSlot3Current + plus) >= (UpgradeSlot3.Length - 1)) { returnvalue = true; } }
		
		return returnvalue;
	}
	
	
	int bool2int( bool _bool ){
      int i = 0;
      if( _bool ) i = 1;
      return i;
    }
   
    /// <summary>
    /// Only exactly 1 maps to true; 2 or -1 give false.
    /// </summary>
    bool int2bool( int _int ){
      bool b = false;
      if( _int == 1 ) b = true;
      return b;
    }
}
