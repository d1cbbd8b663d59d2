/*
 * Start forces the UIRoot on this GameObject to a manual height of 600, overwriting any size set
 * in the Inspector; a UIRoot component is required on the same object.
 */
using UnityEngine;

public class UIScaler : MonoBehaviour 
{
	public static bool scaledDown = false;
	
	public int iPhone_ 			= 600;
	public int iPhone3G_		= 600;
	public int iPhone3GS_	 	= 600;
	public int iPhone4_ 		= 600;
	public int iPhone4S_		= 600;
	public int iPhone5_			= 600;
	public int iPodTouch1Gen_	= 600;
	public int iPodTouch2Gen_	= 600;
	public int iPodTouch3Gen_	= 600;
	public int iPodTouch4Gen_	= 600;
	public int iPad1Gen_		= 768;
	public int iPad2Gen_		= 768;
	public int iPad3Gen_		= 768;
	public int Unknown_			= 768;
	
	public int size = 768;

	void Awake (){
		
	}

	// Use this for initialization
	void Start () 
	{
		size = 600;
		gameObject.GetComponent<UIRoot>().manualHeight = size;
	}
}
