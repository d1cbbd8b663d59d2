using UnityEngine;

/// <summary>
/// The game's calls to Chartboost: interstitials by location, and the more-apps wall.
/// </summary>
public static class ChartboostMgr {
	
	public static bool HasInterstitial(string location){
		return Chartboost.hasInterstitial(location);
	}
	
	public static void ShowInterstitial(string location){
		Chartboost.showInterstitial(location);
	}
	
	public static void ShowInterstitial(){
		ShowInterstitial("Default");
	}
	
	public static bool WallReady(){
		return Chartboost.hasMoreApps();
	}
	
	public static void ShowWall(){
		Chartboost.showMoreApps();
	}
}
