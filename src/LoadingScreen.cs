/*
 * Shows a full-screen cover, a ring graphic and localized tip text while switching scenes, then
 * fades them away. LoadNewLevel fills the labels and tweens the public alpha fields, and Update
 * copies those fields each frame into the two materials. When the cover tween completes, a
 * coroutine chain kills all tweens, loads the "Empty" scene, unloads unused assets and collects
 * garbage, waits one second, then loads the requested scene and fades out. disableCameras ends the
 * cycle by clearing isLoading, advancing the saved tip index and possibly showing an interstitial.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class LoadingScreen : MonoBehaviour {
	/// <summary>
	/// Setup builds 42 entries; entry i uses the keys MESSAGE_i_1 and MESSAGE_i_2 from the
	/// LOADING_SCREEN sheet, and entry 0 keeps its defaults.
	/// </summary>
	public LoadingScreenInfo[] LoadingScreenInfos;
	/// <summary>
	/// Index of the next tip to show, read from DData in Awake and written back in disableCameras.
	/// </summary>
	public int loadingInfoCount;
	public AudioListener listener;
	
	public static LoadingScreen  instance ;
	
	private Material coverMat;
	public Renderer coverRender;
	/// <summary>
	/// Tweened by name through HOTween, so the strings "coverMatAlpha" and "ringMatAlpha" must
	/// match these fields, and Update pushes them into the materials.
	/// </summary>
	public float coverMatAlpha ;
	public UILabel firstLine;
	public UILabel secondLine;
	public UILabel loadingText;
	public UITable table;
	
	private Material ringMat;
	public Renderer ringRender;
	public float ringMatAlpha ;
	/// <summary>
	/// Seconds counted by Update since Awake; it is reset to 0 only when disableCameras shows an
	/// interstitial.
	/// </summary>
	public float timer;
	
	public Transform ringTransform;
	public UIPanel panel;
	public Camera _camera;
	
	private string _levelName ;
	private bool isLoading;
	
	private Sequence spinSequence;

	/// <summary>
	/// Makes ReLoadScene ignore repeat calls until OnLevelWasLoaded clears it.
	/// </summary>
	private bool QuickReloading=false;
	
	public void Setup(){
		LoadingScreenInfos=new LoadingScreenInfo[42];
		LoadingScreenInfos[0]=new LoadingScreenInfo();
		for(int i=1;i<LoadingScreenInfos.Length;i++){
			LoadingScreenInfos[i]=new LoadingScreenInfo();
			LoadingScreenInfos[i].FirstLine="MESSAGE_"+i.ToString()+"_1";
			LoadingScreenInfos[i].secondLine="MESSAGE_"+i.ToString()+"_2";
			// A second line whose lookup result starts with "Miss" is blanked, so LoadNewLevel
			// hides that label.
			if(Language.Get(LoadingScreenInfos[i].secondLine,"LOADING_SCREEN").StartsWith("Miss")){
				LoadingScreenInfos[i].secondLine=""	;
			}
			LoadingScreenInfos[i].loadingText="LOADING";
		}	
	}
	// Update is called once per frame
	void Update () {
		// Update is the only place the tweened alpha values reach the shaders; coverMat and
		// ringMat are set in Start, which runs before the first Update.
		coverMat.SetVector("_echoRGBA",new Vector4(0,0,0,coverMatAlpha));
		ringMat.SetVector("_echoRGBA",new Vector4(1,1,1,ringMatAlpha));
		
		timer=timer+Time.deltaTime;
	}
	
	void OnDestroy(){
		instance=null;
	}
	void Awake(){
		loadingInfoCount=DData.GetInt("loadingInfoCount");
		instance=this;
		listener.enabled=false;
		// Kept across scene loads so the coroutines and tween callbacks keep running after the
		// Empty and target scenes replace the current one.
		DontDestroyOnLoad(gameObject);
		panel.alpha=0;
		timer = 0;
	}


	void OnLevelWasLoaded(){
		QuickReloading=false;
	}
	
	void Start () {
		// Reading renderer.material gives each renderer its own material instance; both start
		// opaque, while the camera and panel stay disabled until LoadNewLevel.
		coverRender.renderer.material.SetVector("_echoRGBA",new Vector4(0,0,0,1));
		coverMat=coverRender.renderer.material;
		
		ringRender.renderer.material.SetVector("_echoRGBA",new Vector4(1,1,1,1));
		ringMat=ringRender.renderer.material;
		_camera.enabled=false;
		panel.enabled=false;
		
	}
	
	public void LoadNewLevel(string LevelName){
		if(!isLoading){
			isLoading=true;
			_levelName=LevelName;
			
			
			_camera.enabled=true;
			panel.enabled=true;
			
			
			// Wraps to 2, not 0: with 42 entries a saved count of 42 shows entry 2, so entries 0
			// and 1 appear only while the saved count is still below 2.
			if(loadingInfoCount>=LoadingScreenInfos.Length){
				loadingInfoCount=2;
			}
			
			if(LoadingScreenInfos[loadingInfoCount]!=null){
				
				// An empty key hides the label and clears its text; repositionNow then lays the
				// table out again around the labels still active.
				if(LoadingScreenInfos[loadingInfoCount].FirstLine==""){
					firstLine.gameObject.SetActive(false);
					firstLine.text ="";
				}else{
					firstLine.gameObject.SetActive(true);
					firstLine.text =Language.Get(LoadingScreenInfos[loadingInfoCount].FirstLine,"LOADING_SCREEN");
				}
				
				
				if(LoadingScreenInfos[loadingInfoCount].secondLine==""){
					secondLine.gameObject.SetActive(false);
					secondLine.text="";
				}else{
					secondLine.gameObject.SetActive(true);
					secondLine.text =Language.Get(LoadingScreenInfos[loadingInfoCount].secondLine,"LOADING_SCREEN");
				}
				
				loadingText.text=Language.Get(LoadingScreenInfos[loadingInfoCount].loadingText,"LOADING_SCREEN");
				
				table.repositionNow=true;
			}
			
			
			// The cover tween drives the sequence: linear to 2 over 1.5s (from 0 it passes 1 at
			// 0.75s), and its completion calls LoadLevelStep0.
			HOTween.To(this,	1.5f,	new TweenParms().Prop("coverMatAlpha", 2).Ease(EaseType.Linear).OnComplete(LoadLevelStep0)	);
			HOTween.To(this,	0.3f,	new TweenParms().Prop("ringMatAlpha", 2).Ease(EaseType.Linear).Delay(0.2f)	);
			
			HOTween.To(panel,	0.6f,	new TweenParms().Prop("alpha", 1).Ease(EaseType.Linear).Delay(1)	);
		}else{
			DDebugger.LogError("LOADING TWICE");
		}
	}
	
	
	
	
	void LoadLevelStep0(){
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.InversedSmall);
		Handheld.StartActivityIndicator();
		
		StartCoroutine(LoadLevelStep1());
	}
	
	IEnumerator LoadLevelStep1 () {
		
		yield return new WaitForEndOfFrame();
		
		// All tweens are killed and the HOTween object is destroyed before the scene change, which
		// also stops any fade still running from LoadNewLevel.
		HOTween hotween = FindObjectOfType(typeof(HOTween)) as HOTween;
		if (hotween) {
			HOTween.Kill();	//	Kills all Tweens managed by HOTween
			Destroy(hotween.gameObject);
		}
		
		yield return new WaitForEndOfFrame();
		
		LoadLevelNow();
	}
	
	void LoadLevelNow(){
		// Stops every coroutine on this component, including the LoadLevelStep1 that called it,
		// before starting LoadEmpty.
		StopAllCoroutines();
		print("LoadLevelNow");
		
		StartCoroutine(LoadEmpty());
		
		print("LoadLeveling");
	}
	
	
	IEnumerator LoadEmpty() {
		yield return new WaitForEndOfFrame();
		print("wait0");
		
		// The non-additive load of Empty replaces the current scene before the target loads, and
		// the listener is enabled while Empty is active.
		Application.LoadLevel("Empty");
		
		listener.enabled=true;
		DDebugger.Log("Loading complete Empty");
		yield return new WaitForEndOfFrame();
		
		StartCoroutine(WaitAndLoadLevel());
	}
	
	IEnumerator WaitAndLoadLevel () {
		yield return new WaitForEndOfFrame();
		print("WAIT4");
		// Unloads unused assets and runs garbage collection in separate frames, then waits one
		// second before the blocking load.
		Resources.UnloadUnusedAssets();
		yield return new WaitForEndOfFrame();
		print("WAIT5");
		System.GC.Collect(3);
		yield return new WaitForEndOfFrame();
		print("WAIT6");
		yield return new WaitForEndOfFrame();
		print("WAIT7");
		Resources.UnloadUnusedAssets();
		yield return new WaitForEndOfFrame();
		print("WAIT8");
		System.GC.Collect();
		
		yield return new WaitForSeconds(1f);
		
		StartCoroutine(BlockLoad());
	}
	
	IEnumerator asyncLoadAdd() {
		print("Loading Start Additive");
		AsyncOperation async = Application.LoadLevelAdditiveAsync(_levelName);
		yield return async;
		print("Loading complete Additive");
		HOTween.To(	this,	1.5f,	new TweenParms().Prop("coverMatAlpha", 0).Ease(EaseType.EaseInOutQuad).Delay(0.5f).OnComplete(disableCameras)	);
		HOTween.To(	this,	0.2f,	new TweenParms().Prop("ringMatAlpha", 0).Ease(EaseType.EaseInOutQuad)	);
		HOTween.To(	panel,	0.2f,	new TweenParms().Prop("alpha", 0).Ease(EaseType.EaseInOutQuad)	);
	}
	
	/// <summary>
	/// Loads _levelName asynchronously, stops the activity indicator and fades out like BlockLoad;
	/// asyncLoadAdd instead loads additively, with different fade timings.
	/// </summary>
	IEnumerator asyncLoad() {
		print("Loading Start");
		AsyncOperation async = Application.LoadLevelAsync(_levelName);
		yield return async;
		print("Loading Done");
		
		listener.enabled=false;
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		Handheld.StopActivityIndicator();
		// Level loaded and initialized
		
		print("Loading Start Clear Cover");
		
		HOTween.To(	this,	0.5f,	new TweenParms().Prop("coverMatAlpha", 0).Ease(EaseType.EaseInOutQuad).Delay(0.5f).OnComplete(disableCameras)	);
		HOTween.To(	this,	0.5f,	new TweenParms().Prop("ringMatAlpha", 0).Ease(EaseType.EaseInOutQuad)	);
		HOTween.To(	panel,	0.5f,	new TweenParms().Prop("alpha", 0).Ease(EaseType.EaseInOutQuad)	);
	}
	
	IEnumerator BlockLoad () {
		print("BlockLoad Start");
		yield return new WaitForEndOfFrame();
		// Application.LoadLevel takes effect on the next frame, so the end-of-frame waits come
		// before the 0.5s fade-out, whose completion calls disableCameras.
		Application.LoadLevel(_levelName);
		
		listener.enabled=false;
		print("BlockLoad complete");
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		print("Loading Start Clear Cover");
		
		HOTween.To(	this,	0.5f,	new TweenParms().Prop("coverMatAlpha", 0).Ease(EaseType.EaseInOutQuad).Delay(0.5f).OnComplete(disableCameras)	);
		HOTween.To(	this,	0.5f,	new TweenParms().Prop("ringMatAlpha", 0).Ease(EaseType.EaseInOutQuad)	);
		HOTween.To(panel,	0.5f,	new TweenParms().Prop("alpha", 0).Ease(EaseType.EaseInOutQuad)	);
	}
	
	
	
	void disableCameras(){
		
		DDebugger.LogError("Load disableCameras");
		
		_camera.enabled=false;
		
		print("Load disableCameras Done");
		isLoading=false;
		
		// The saved index moves on so the next loading screen shows the following entry;
		// LoadNewLevel wraps it past the end.
		loadingInfoCount++;
		DData.SetInt("loadingInfoCount",loadingInfoCount);
		
		
		// An interstitial needs IAPDONE 0, the loaded scene equal to
		// TournamentGarageMgr.SceneNumber, careerStage above 6 or H2HMode 1, and timer above
		// RemoteSettings.CBRefreshTime.
		if(DData.GetInt("IAPDONE") == 0){
			if(Application.loadedLevel==TournamentGarageMgr.SceneNumber){
				Debug.LogError("timer "+timer);
				int careerStage=DData.GetInt("careerStage");
				if(careerStage>6 || DData.GetInt("H2HMode")==1)
				{
					if(timer > RemoteSettings.CBRefreshTime){
						ChartboostMgr.ShowInterstitial();
						timer=0;
					}
				}
			}
		}
		
		
		Handheld.StopActivityIndicator();
		panel.enabled=false;
	}
	
	/// <summary>
	/// Reloads the current scene at once, without the cover.
	/// </summary>
	public void ReLoadScene(){
		if(QuickReloading){
			return;
		}
		
		QuickReloading=true;
		Application.LoadLevel(Application.loadedLevelName);
	}
}
