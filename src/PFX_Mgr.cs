/*
 * Attaches particle followers to every wheel of each car when a scene starts, parented under Hook.
 * The component destroys itself when GraphicOptions.skidMarks is 0. Otherwise it picks the
 * skidmark prefab from setups whose names include the loaded level. Each wheel tagged "wheel"
 * whose parent has a CarInput gets skidmark and smoke followers when ShaderQuality is 0, and a
 * boost follower in every case. Every follower receives the wheel, CarInput and BoostInput and is
 * enabled.
 */
using UnityEngine;
[System.Serializable]
public class PFXSetup
{
	public string name;
	public string[] names;
	public GameObject Skidmark_Perfab;
	public GameObject Smoke_Perfab;
}


public class PFX_Mgr : MonoBehaviour {

	public PFXSetup[] PFXSetups;

	public Transform Hook;
	public GameObject Boost_Perfab;
	public GameObject Skidmark;
	public GameObject Smoke;
	// Use this for initialization
	void Start () 
	{
		if ( GraphicOptions.skidMarks == 0 )
		{
			Destroy(gameObject);
			return;
		}
		
		// breakOut never becomes true, so the inner break exits only the names loop; every
		// matching setup overwrites Skidmark, and the last match wins.
		foreach(PFXSetup setup in PFXSetups)
		{
			bool breakOut = false;
			foreach(string name in setup.names)
			{
				if (Application.loadedLevelName == name)
				{
					print("Found = " + name);

					Skidmark = setup.Skidmark_Perfab;
					bool usingSmoke = false;
					if (usingSmoke)
					{
						Smoke = setup.Smoke_Perfab;
					}

					break;
				}
			}
			if (breakOut)
				break;
		}
		GameObject[] wheels = GameObject.FindGameObjectsWithTag("wheel");
		DDebugger.LogError("FOUND WHEELS " + wheels.Length);

		for(int i=0;i<wheels.Length;i++)
		{
			Wheel _Wheel = wheels[i].GetComponent<Wheel>();

			// The wheel's direct parent is treated as the car; wheels whose parent lacks CarInput
			// get no effects at all.
			GameObject carGO = wheels[i].transform.parent.gameObject;
			
			
			CarInput _CarInput = carGO.GetComponent<CarInput>();
			if (_CarInput == null)
			{
				continue;
			}
			BoostInput _BoostInput = carGO.GetComponent<BoostInput>();
			// Without a prefab, skidmark or smoke is skipped with a logged error and the loop
			// carries on for the remaining wheels.
			if (QualityMgr.ShaderQuality == 0)
			{
				if (Skidmark)
				{

					GameObject newSkidmark = Instantiate(Skidmark) as GameObject;
					newSkidmark.transform.parent = Hook;
					PFX_SkidmarkFollow newSkidmarkFoll = newSkidmark.GetComponent<PFX_SkidmarkFollow>();
					newSkidmarkFoll.wheel = _Wheel;
					
					newSkidmarkFoll._Enabled = true;
					newSkidmarkFoll._CarInput = _CarInput;
					newSkidmarkFoll._BoostInput = _BoostInput;


				}
				else
				{
					DDebugger.LogError("Skidmark Missing");
				}

				if (Smoke)
				{
					GameObject newSkidmark = Instantiate(Smoke) as GameObject;
					newSkidmark.transform.parent = Hook;
					PFX_SkidmarkFollow newSkidmarkFoll = newSkidmark.GetComponent<PFX_SkidmarkFollow>();
					newSkidmarkFoll.wheel = _Wheel;
					
					newSkidmarkFoll._Enabled = true;
					newSkidmarkFoll._CarInput = _CarInput;
					newSkidmarkFoll._BoostInput = _BoostInput;
				}
				else
				{
					DDebugger.LogError("Smoke Missing");
				}
			}

				// The boost follower is created for each qualifying wheel regardless of
				// ShaderQuality.
				GameObject newBoost = Instantiate(Boost_Perfab) as GameObject;
				newBoost.transform.parent = Hook;
				PFX_SkidmarkFollow newBoostFoll = newBoost.GetComponent<PFX_SkidmarkFollow>();
				newBoostFoll.wheel = _Wheel;
				newBoostFoll._Enabled = true;
				newBoostFoll._CarInput = _CarInput;
				newBoostFoll._BoostInput = _BoostInput;
			
		}
	}
}
