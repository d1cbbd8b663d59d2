using UnityEngine;

/// <summary>
/// Configures AdColony with the app and its two video zones, set in the inspector, and keeps them for the
/// store and the rematch box across scenes. A video that the store started and that was shown pays the
/// reward its flag marks: the coins or golden balls that the store's free row shows, or one boost charge.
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
		OnLevelWasLoaded();
	}
	
	// A scene's own dialog (the rematch box) may take the callback over; each new scene hands it back here.
	void OnLevelWasLoaded(){
		AdColony.OnVideoFinished = new AdColony.VideoFinishedDelegate(OnVideoFinished);
	}
	
	void OnVideoFinished(bool ad_was_shown){
		videoComplete = ad_was_shown;
		MusicMgr.instance.adVolumeTarget = 1f;
		if(!ad_was_shown){
			return;
		}
		if(Store.adColonyForCash){
			CashMgr.addCash(Reward("adColony"), false);
		}
		if(Store.adColonyForBalls){
			CashMgr.addBall(Reward("adColonyBalls"), false);
		}
		if(Store.adColonyForBoost && MenuBoostGauge.instance){
			MenuBoostGauge.instance.FillOneFREE();
		}
		Store.adColonyForCash = Store.adColonyForBalls = Store.adColonyForBoost = false;
		if(CashButton.instance){
			CashButton.instance.ChangeTotalCash(true, true, true, true, 0f);
		}
	}
	
	// The amount on the store's free row whose button starts this video ("x" + stringValue).
	static int Reward(string function){
		int amount = 0;
		foreach(SR2StoreItem item in Store.instance.FreeItems){
			if(item.specialFunction == function){
				int.TryParse(item.stringValue, out amount);
				break;
			}
		}
		return amount;
	}
}
