/*
 * Serializable holder for the loading screen's two text lines and its loading caption, which
 * defaults to "LOADING".
 */
using System;

[System.Serializable]
public class LoadingScreenInfo {

	public string FirstLine;
	public string secondLine;	
	public string loadingText = "LOADING";
	
}
