/*
 * Takes screenshots for sharing and posts them to Facebook. Each public capture call starts a
 * coroutine when no capture is running. That coroutine turns off anti-aliasing, optionally shows a
 * logo and hides the GUI camera, then waits for end of frame and raises a flag. OnPostRender,
 * which Unity calls on a script attached to a camera, reads the screen into `image` when it sees a
 * flag and then clears the flag. After a second end-of-frame wait the coroutine restores the saved
 * anti-aliasing level and the logo state, then releases `busy`.
 */
using UnityEngine;
using System.Collections;

public class CaptureScreen : MonoBehaviour {

	public GameObject logo;

	/// <summary>
	/// Pending-capture flags: set by the coroutines and consumed and cleared in OnPostRender.
	/// </summary>
	bool _captureTwitter;
	bool _captureFB;
	bool _captureWebo;

	public GameObject facebookButton;
	public GameObject twitterButton;
	public GameObject weboButton;

	public Camera guiCamera;

	/// <summary>
	/// Anti-aliasing level read in Start and written back after every capture.
	/// </summary>
	public int AA_Level;

	void Start () {

		AA_Level = QualitySettings.antiAliasing;

		if(logo){
			logo.SetActive(false);
		}

		// The Facebook plugin's post result events are routed to the two alert handlers below.
		Singletone<SPFacebook>.instance.addEventListener("post_failed", new EventHandlerFunction(OnPostFailed));
		Singletone<SPFacebook>.instance.addEventListener("post_succeeded", new EventHandlerFunction(OnPost));

		// Initial caption; OnPostRender rewrites `message` on every render.
		if (DData.GetInt("H2HMode") == 0){
			message = "Playing #SoccerRally2 it's FREE!";
		}else{
			message = "Playing multiplayer in #SoccerRally2 it's FREE!";
		}

	}

	void OnPost () {

		// No alert is shown when there is no garage manager instance.
		if(TournamentGarageMgr.instance == null) return;

		Alert.PopAlertBox("FaceBook","Post Complete.");

	}

	void OnPostFailed () {

		if(TournamentGarageMgr.instance == null) return;

		Alert.PopAlertBox("FaceBook","Post failed.");

	}

	//Capture pic and share via sheets

	public void CaptureShareNow(){

		Debug.Log("CaptureShareNow " + busy);

		// A request made while another capture runs is dropped, not queued.
		if (busy == false){ 
			busy = true;
			StartCoroutine(doCaptureShare());
		}

	}

	IEnumerator doCaptureShare () {
		
		QualitySettings.antiAliasing = 0;
		
		//Make sure whole screen is read 
		yield return new WaitForEndOfFrame();

		// Asks the next OnPostRender for a plain screen grab without the logo step.
		shareWin = true;

		string winLoose = string.Empty;

		// Result is taken from team 1's side, e.g. 2:1 gives "Win" and a message of the long
		// team-1 name, "Win 2:1", then the hashtags.
		if (MatchMgr.instance.matchScoreTeam1 == MatchMgr.instance.matchScoreTeam2) {
			winLoose = "Draw";
			Debug.Log("Win Lose - " + winLoose);
		} else if (MatchMgr.instance.matchScoreTeam1 > MatchMgr.instance.matchScoreTeam2) {
			winLoose = "Win";
			Debug.Log("Win Lose - " + winLoose);
		} else if (MatchMgr.instance.matchScoreTeam1 < MatchMgr.instance.matchScoreTeam2) {
			winLoose = "Lose";
			Debug.Log("Win Lose - " + winLoose);
		}

		//Set message
		message = MatchSettings.team1NameLong + " " + winLoose + " " + MatchMgr.instance.matchScoreTeam1 + ":" + MatchMgr.instance.matchScoreTeam2 + " #SoccerRally2 #FREE";

		//Make sure whole screen is read 
		yield return new WaitForEndOfFrame();

		//Reset the antialiasing
		QualitySettings.antiAliasing = AA_Level;

		busy = false;
	}
	
	public void ShareImageNow(){
	}

	public void captureTwitter () {

		Debug.Log("captureTwitter " + busy);

		if (busy == false){ 
			busy = true;
			StartCoroutine(doCaptureTwitter());
		}

	}

	IEnumerator doCaptureTwitter () {

		// With a logo assigned, the grab shows the logo and leaves out the GUI camera's layer;
		// without one, nothing is toggled.
		if(logo){
			logo.SetActive(true);
			guiCamera.enabled = false;
		}

		QualitySettings.antiAliasing = 0;

		//Make sure whole screen is read
		yield return new WaitForEndOfFrame();
		// Raised only after the frame is fully drawn, so OnPostRender reads a complete image.
		_captureTwitter = true;

		//Stop showing the next screen too early
		yield return new WaitForEndOfFrame();

		QualitySettings.antiAliasing = AA_Level;

		if(logo){
			logo.SetActive(false);
			guiCamera.enabled = true;
		}

		// Released last, after anti-aliasing and the logo are restored.
		busy = false;

	}

	public void captureFB () {

		Debug.Log("captureFB " + busy );

		if (busy == false) {
			// An unauthenticated tap only requests login with these permissions; no capture runs,
			// so the user must tap again.
			if(!FacebookUseExample.IsAuntifivated) {
				Singletone<SPFacebook>.instance.Login("email,publish_actions");
			} else {
				busy = true;
				StartCoroutine(doCaptureFB());
			}
		}

	}

	IEnumerator doCaptureFB () {

		if(logo){
			logo.SetActive(true);
			guiCamera.enabled = false;
		}
		
		//Disable AA to avoid Invalid Surface!
		QualitySettings.antiAliasing = 0;

		//Make sure whole screen is read 
		yield return new WaitForEndOfFrame();
		_captureFB = true;

		//Stop showing the next screen too early
		yield return new WaitForEndOfFrame();

		if(logo){
			guiCamera.enabled = true;
			logo.SetActive(false);
		}
		
		//Set Antialisas back
		QualitySettings.antiAliasing = AA_Level;

		busy = false;

	}

	public void captureWeBo () {
		Debug.Log("Aperture");

		if (busy == false) {
			busy = true;
			StartCoroutine(doCaptureWeBo());
		}

	}

	IEnumerator doCaptureWeBo () {

		if(logo){
			logo.SetActive(true);
			guiCamera.enabled = false;
		}

		QualitySettings.antiAliasing = 0;

		//Make sure whole screen is read
		yield return new WaitForEndOfFrame();
		_captureWebo = true;

		//Stop showing the next screen too early
		yield return new WaitForEndOfFrame();

		QualitySettings.antiAliasing = AA_Level;

		if(logo){
			logo.SetActive(false);
			guiCamera.enabled = true;
		}

		busy = false;
	}

	public void captureShareSheet () {
		Debug.Log("captureShareSheet");
		
		if (busy == false) {
			busy = true;
			StartCoroutine(doCaptureShareSheet());
		}
		
	}
	
	IEnumerator doCaptureShareSheet () {
		
		if(logo){
			logo.SetActive(true);
			guiCamera.enabled = false;
		}
		
		QualitySettings.antiAliasing = 0;
		
		//Make sure whole screen is read
		yield return new WaitForEndOfFrame();
		// Raises the same flag as the WeBo path, so OnPostRender handles this grab in that branch.
		_captureWebo = true;
		
		//Stop showing the next screen too early
		yield return new WaitForEndOfFrame();
		
		QualitySettings.antiAliasing = AA_Level;
		
		if(logo){
			logo.SetActive(false);
			guiCamera.enabled = true;
		}
		
		busy = false;
	}

	/// <summary>
	/// True from the start of any capture coroutine until its end.
	/// </summary>
	bool busy;

	public Texture2D image;
	string message;

	/// <summary>
	/// After a shareWin grab, shareWinDontRender stays true, since nothing in this class resets it,
	/// and the flag branches then reuse that image instead of reading new pixels.
	/// </summary>
	public bool shareWin;
	public bool shareWinDontRender;

	/// <summary>
	/// Runs after this camera renders, so ReadPixels copies the finished frame from the active
	/// render target.
	/// </summary>
	void OnPostRender(){

		if (DData.GetInt("H2HMode") == 0) {
			message = "Playing #SoccerRally2 it's FREE! \n iOS : https://store.example/ios/soccerrally2 \n GooglePlay : https://store.example/android/soccerrally2";
		} else {
			message = "Playing multiplayer in #SoccerRally2 it's FREE! \n iOS : https://store.example/ios/soccerrally2 \n GooglePlay : https://store.example/android/soccerrally2";
		}

		if(shareWin == true){
			// Full-screen RGB24 texture without mipmaps; Apply uploads the read pixels.
			image = new Texture2D(Screen.width,Screen.height,TextureFormat.RGB24, false);
			image.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
			image.Apply();

			shareWinDontRender = true;
			shareWin = false;
		}

		if(_captureTwitter == true){
			if(shareWinDontRender == false){
				if(logo) logo.SetActive(true);
				image = new Texture2D(Screen.width,Screen.height,TextureFormat.RGB24, false);
				image.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
				image.Apply();
			}

			_captureTwitter = false;
		}

		if(_captureFB == true){
			if(shareWinDontRender == false){
				if(logo) logo.SetActive(true);
				image = new Texture2D(Screen.width,Screen.height,TextureFormat.RGB24, false);
				image.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
				image.Apply();
			}

			//Share over Facebook
			Singletone<SPFacebook>.instance.PostImage(message, image);
			
			//Reset
			_captureFB = false;
		}

		if(_captureWebo == true){

			if(shareWinDontRender == false){
				if(logo) logo.SetActive(true);
				image = new Texture2D(Screen.width,Screen.height,TextureFormat.RGB24, false);
				image.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
				image.Apply();
			}

			// Cleared even when the read was skipped.
			_captureWebo = false;
		}

	}
}
