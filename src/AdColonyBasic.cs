using UnityEngine;

/// <summary>
/// Configures AdColony with the app and its two video zones, set in the inspector, and keeps them for the
/// store and the rematch box across scenes.
/// </summary>
public class AdColonyBasic : MonoBehaviour {
	
	public static AdColonyBasic instance;
	
	public string appId;
	public string zoneId1;
	public string zoneId2;
	
	public bool videoComplete;
	
	void OnDestroy(){
		instance = null;
	}
	
	void Awake(){
		instance = this;
		DontDestroyOnLoad(gameObject);
		AdColony.Configure(appId, zoneId1, zoneId2);
	}
}
