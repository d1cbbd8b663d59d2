/*
 * Sets Unity's anti-aliasing sample count from the stored "GO_AA" setting when the object wakes
 * and again after each level load, and keeps the object alive across scenes.
 */
using UnityEngine;


public class AA_Picker : MonoBehaviour {

	

	public  int iPhone_          = 0;
	public  int iPhone3G_        = 0;
	public  int iPhone3GS_       = 0;
	public  int iPhone4_         = 0;
	public  int iPhone4S_        = 2;
	public  int iPhone5_         = 4;
	public  int iPodTouch1Gen_   = 0;
	public  int iPodTouch2Gen_   = 0;
	public  int iPodTouch3Gen_   = 0;
	public  int iPodTouch4Gen_   = 0;
	public  int iPodTouch5Gen_   = 2;
	
	
	public  int iPad1Gen_        = 0;
	public  int iPad2Gen_        = 4;
	public  int iPad3Gen_        = 2;
	public  int iPad4Gen_        = 2;

	public  int Unknown_         = 0;
	
	public  int AALevel = 0;
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		SetAA();
	}
	
	public void SetAA()
	{
		int iPl = 2;
	
	
		// Only a stored value of exactly 1 turns on 2x sampling; any other value, including 0,
		// turns anti-aliasing off.
		if (DData.GetInt("GO_AA") == 1)
		   iPl = 2;
		else
			iPl = 0;
      
		
		
		QualitySettings.antiAliasing = iPl;
	}
	
	void OnLevelWasLoaded()
	{
		SetAA();
	}

	
}
