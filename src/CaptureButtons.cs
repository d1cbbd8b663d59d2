/*
 * Shows and hides a screenshot-sharing button panel in the garage menus by moving transforms on
 * and off screen rather than disabling them. Start parks the trigger button off screen in
 * head-to-head mode or when the ball display setting is off, and always parks the sub-panel.
 * CaptureButton toggles the sub-panel open and closed. The share handlers pass to a CaptureScreen
 * only while the garage menu is in its Main state. Update would re-place both transforms from the
 * menu state and the store's open flag, but it returns at once whenever disable is set.
 */
using UnityEngine;

public class CaptureButtons : MonoBehaviour {

	private Transform thisTrans;
	public Transform buttonsTrans;
	public CaptureScreen _CaptureScreen;

	public bool notOnH2H;
	public bool MinCareer;

	public bool left;

	/// <summary>
	/// Once true, Update returns immediately; Start sets it to true at its end on every path.
	/// </summary>
	bool disable;

	void Start () {
		thisTrans = transform;

		if(notOnH2H && DData.GetInt("H2HMode")==1){
				
			Debug.Log("Disable");
		
			// Moving 200 units left puts the trigger outside the visible area instead of
			// deactivating it.
			thisTrans.localPosition = Vector3.left*200f;
				
			disable = true;
		}

		if(MinCareer){
			if(DData.GetInt("showBalls")==0){
				Debug.Log("Disable");
			
				thisTrans.localPosition = Vector3.left*200f;
							
				disable = true;
			}
		}
			


		// Parks the sub-panel off screen on its own side: 100 units right for a right-hand panel,
		// 200 units left for a left-hand one.
		if(!left){
			buttonsTrans.localPosition = Vector3.right*100f;
		}else{
			buttonsTrans.localPosition = Vector3.left*200f;
		}

		disable = true;
	}

	/// <summary>
	/// Tracks whether the sub-panel is open; CaptureButton flips it, and Update clears it whenever
	/// it parks the panels.
	/// </summary>
	bool showButtons;

	void CaptureButton(){
		// Opening centres the sub-panel and hides the main bar extra; closing parks it on its side
		// and shows the bar again, both over 0.5.
		if(showButtons==false){
			showButtons = true;
			buttonsTrans.localPosition = Vector3.zero;
			TournamentGarageMgr.instance.HideMainBarExtra(0f, 0.5f);
		}else{
			showButtons = false;
			buttonsTrans.localPosition = left ? Vector3.left*200f : Vector3.right*100f;
			TournamentGarageMgr.instance.ShowMainBarExtra(0f, 0.5f);
		}
	}

	void TapJoy(){
		Debug.Log("TapJoy");
		Store.instance.TapJoy();
	}

	void CaptureTwitter(){
		Debug.Log("CaptureTwitter");
		// Only the Main menu state triggers a capture; H2HMain and every other state ignore the
		// tap.
		if(TournamentGarageMgr.instance._MenuState == TournamentGarageMgr.MenuState.Main){
			_CaptureScreen.captureTwitter();
		}
	}

	void CaptureFB(){
		Debug.Log("CaptureFB");
		if(TournamentGarageMgr.instance._MenuState == TournamentGarageMgr.MenuState.Main){
			_CaptureScreen.captureFB();
		}
	}

	void CaptureWeBo(){
		Debug.Log("CaptureWeBo");
		if(TournamentGarageMgr.instance._MenuState == TournamentGarageMgr.MenuState.Main){
			_CaptureScreen.captureWeBo();
		}
	}

	void CaptureShareSheet(){
		Debug.Log("CaptureShareSheet");
		if(TournamentGarageMgr.instance._MenuState == TournamentGarageMgr.MenuState.Main){
			_CaptureScreen.captureShareSheet();
		}
	}

	void Update () {

		if(disable)return;

		bool storeOn = false;

		// With no Store instance the store counts as closed.
		if(Store.instance){
			storeOn = Store.instance.StoreOpen;
		}

		// The trigger is centred only in Main or H2HMain with the store closed; otherwise both
		// transforms are parked and the sub-panel is marked closed.
		if(TournamentGarageMgr.instance._MenuState == TournamentGarageMgr.MenuState.Main || TournamentGarageMgr.instance._MenuState == TournamentGarageMgr.MenuState.H2HMain){
			if(!storeOn){
				thisTrans.localPosition = Vector3.zero;
			}else{
				if(!left){
					thisTrans.localPosition = Vector3.right*100f;
					buttonsTrans.localPosition = Vector3.right*100f;
				}else{
					thisTrans.localPosition = Vector3.left*200f;
					buttonsTrans.localPosition = Vector3.left*200f;
				}
				showButtons = false;
			}
		}else{
			if(!left){
				thisTrans.localPosition = Vector3.right*100f;
				buttonsTrans.localPosition = Vector3.right*100f;
			}else{
				thisTrans.localPosition = Vector3.left*200f;
				buttonsTrans.localPosition = Vector3.left*200f;
			}
			showButtons = false;
		}

	}

}
