/*
 * Draws a centred button a quarter of the screen in size; clicking it pops an alert box with two
 * strings.
 */
using UnityEngine;
 
public class TestAlertBox : MonoBehaviour {
	private void OnGUI() {
		// On an 800-pixel-wide screen, x = 400 - 100 = 300 and the width is 200, which centres the
		// button.
		var oClick = GUI.Button	(new Rect	(Screen.width/2 - Screen.width/8,
											Screen.height/2 - Screen.height/8,
											Screen.width/4,
											Screen.height/4),
											"PopAlertWindow");
 
		if (oClick) {
			Alert.PopAlertBox("Hello","World");
		}
	}
}
