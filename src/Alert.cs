/*
 * On Android only, builds the Java helper with Unity's current activity and calls its alert-window
 * method with the title and message; other platforms show nothing.
 */
using UnityEngine;

public class Alert : MonoBehaviour {

	public static void PopAlertBox(string title, string message)
	{
		// Calling Android Code
	    if(Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject popAlertClass =new AndroidJavaObject("com.twst.popalert.PopAlert",unityActivity);
			popAlertClass.Call("PopAlertWindow", title, message);
		}
	}
}
