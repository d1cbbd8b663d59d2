/*
 * At start, turns off vertical sync and sets the application's target frame rate to 60.
 */
using UnityEngine;

public class TargetFPS_Script : MonoBehaviour
{
	public int TargetFPS = 30;
	
	void Start ()																				
	{
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;
	}
}
