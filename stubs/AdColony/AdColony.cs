// Stand-in for the AdColony video-ads plugin: no video or V4VC reward is ever available unless a test makes one
// available; showing an available video raises OnVideoStarted, and a test ends it with TestFinishVideo.
using System.Collections.Generic;
using UnityEngine;

public static class AdColony {
	public delegate void VideoStartedDelegate();
	public delegate void VideoFinishedDelegate(bool ad_was_shown);

	public static VideoStartedDelegate OnVideoStarted;
	public static VideoFinishedDelegate OnVideoFinished;

	// The zones the game configured, and what a test has made available; a new data folder (Engine.Reset) starts afresh.
	static string session;
	static List<string> zones;
	static HashSet<string> available;
	static bool v4vcAvailable;

	static void Fresh() {
		if (session == Application.persistentDataPath) {
			return;
		}
		session = Application.persistentDataPath;
		zones = new List<string>();
		available = new HashSet<string>();
		v4vcAvailable = false;
	}

	public static void Configure(string app, params string[] zoneIds) {
		Fresh();
		zones = new List<string>(zoneIds);
	}

	public static bool IsVideoAvailable(string zoneId) {
		Fresh();
		return zoneId != null && available.Contains(zoneId);
	}

	public static bool IsV4VCAvailable() {
		Fresh();
		return v4vcAvailable;
	}

	public static bool ShowVideoAd(string zoneId) {
		if (!IsVideoAvailable(zoneId)) {
			return false;
		}
		available.Remove(zoneId);
		if (OnVideoStarted != null) {
			OnVideoStarted();
		}
		return true;
	}

	public static bool ShowV4VC(bool popupResult) {
		if (!IsV4VCAvailable()) {
			return false;
		}
		v4vcAvailable = false;
		if (OnVideoStarted != null) {
			OnVideoStarted();
		}
		return true;
	}

	// Test hook: a video is ready in the zone (only in a zone the game configured).
	public static void TestMakeVideoAvailable(string zoneId) {
		Fresh();
		if (zones.Contains(zoneId)) {
			available.Add(zoneId);
		}
	}

	// Test hook: a rewarded (V4VC) video is ready.
	public static void TestMakeV4VCAvailable() {
		Fresh();
		v4vcAvailable = true;
	}

	// Test hook: the video that is playing ends.
	public static void TestFinishVideo(bool shown) {
		Fresh();
		if (OnVideoFinished != null) {
			OnVideoFinished(shown);
		}
	}
}
