/*
 * At Awake, this redirects font to newFont by setting its replacement.
 */
using UnityEngine;

public class FontSwapper : MonoBehaviour {

	public UIFont font;
	public UIFont newFont;
	
	void Awake () {
		font.replacement = newFont;
	}

}
