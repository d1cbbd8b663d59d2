// Stand-in for the Chartboost interstitial and more-apps plugin: nothing is ever cached unless a test caches it;
// showing a cached ad uses it up.
using System.Collections.Generic;
using UnityEngine;

public static class Chartboost {
	// What a test has cached; a new data folder (Engine.Reset) starts afresh.
	static string session;
	static HashSet<string> interstitials;
	static bool moreApps;

	static void Fresh() {
		if (session == Application.persistentDataPath) {
			return;
		}
		session = Application.persistentDataPath;
		interstitials = new HashSet<string>();
		moreApps = false;
	}

	public static bool hasInterstitial(string location) {
		Fresh();
		return interstitials.Contains(location);
	}

	public static void showInterstitial(string location) {
		Fresh();
		interstitials.Remove(location);
	}

	public static bool hasMoreApps() {
		Fresh();
		return moreApps;
	}

	public static void showMoreApps() {
		Fresh();
		moreApps = false;
	}

	// Test hook: an interstitial is cached for the location.
	public static void TestCacheInterstitial(string location) {
		Fresh();
		interstitials.Add(location);
	}

	// Test hook: the more-apps wall is cached.
	public static void TestCacheMoreApps() {
		Fresh();
		moreApps = true;
	}
}
