// Stand-in for the Android alert plugin (the Java class com.twst.popalert.PopAlert that Alert reaches through
// AndroidJavaObject): there is no screen, so the alert is written to the log.
using UnityEngine;

namespace com.twst.popalert {
	public class PopAlert {
		public PopAlert(AndroidJavaObject activity) {
		}

		public void PopAlertWindow(string title, string message) {
			Debug.Log("Alert: " + title + ": " + message);
		}
	}
}
