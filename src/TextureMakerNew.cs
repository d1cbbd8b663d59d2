/*
 * Renders car paint textures offscreen. RenderCar spawns the extras, base paint and decal prefabs
 * for one car under fixed parent transforms. LateUpdate then runs a four-frame pass: it points a
 * normally disabled camera at a per-team RenderTexture, enables the camera for one frame, disables
 * it and destroys the spawned objects. Per-car layer settings live in the car1/car2 arrays and are
 * copied into the shared carLayers slots before each render; ResetCarDetails can back them up so
 * RenderCar modes 3 and 4 redraw the saved setup. The busy and shouldRenderCar flags coordinate
 * these steps, and on resume from pause both cars are redrawn from their backups.
 */
using UnityEngine;
using System.Collections;

public class TextureMakerNew : MonoBehaviour {

	/// <summary>
	/// Set in Awake and cleared in OnDestroy; since the object survives scene loads, this points at
	/// the one live instance until it is destroyed.
	/// </summary>
	public static TextureMakerNew instance;

	public int TextureRes = 512;
	/// <summary>
	/// Set at the end of RenderCar once objects are spawned, and cleared only in frame step 3 of a
	/// LateUpdate pass; RenderCar returns early while it is true.
	/// </summary>
	public bool busy=false;

	/// <summary>
	/// Kept disabled except for the one LateUpdate frame in which it should draw into its target
	/// texture.
	/// </summary>
	public Camera _camera;
	public RenderTexture target_Team1_1X;
	public RenderTexture target_Team2_1X;

	public int team1CarType;
	public int team2CarType;
	public string car1SkinName;
	public string car2SkinName;

	public GameObject ExtrasParent;
	public GameObject SkinParent;

	private int count = 0;

	public int car1Type;
	public int car2Type;

	/// <summary>
	/// These flags pick which LateUpdate branch runs; when both are set, car 1 is drawn first.
	/// </summary>
	public bool shouldRenderCar1 = false;
	public bool shouldRenderCar2 = false;

	public Material[] targetMaterial_car1;
	public Material[] targetMaterial_car2;

	public Transform layer_0;
	public Transform layer_1;
	public Transform layer_2;
	public Transform layer_3;
	public Transform layer_4;
	public Transform layer_5;

	public int car1_Number = 0;
	/// <summary>
	/// Backup numbers read by RenderCar modes 3 and 4 instead of the live car numbers.
	/// </summary>
	public int car1_NumberBK = 0;
	public int car2_NumberBK = 0;

	/// <summary>
	/// Shared working slots: RenderCar copies one car's settings into these and reads each slot's
	/// layerTranform as the decal parent. The per-car and backup arrays are indexed by position in
	/// this array, so they must be at least as long.
	/// </summary>
	public TextureLayer[] carLayers;
	public TextureLayer[] car1Layers;
	public TextureLayer[] car2Layers;

	public TextureLayer[] car1LayersBK;
	public TextureLayer[] car2LayersBK;

	/// <summary>
	/// The base prefab name and colour of the car currently being drawn, copied from car1_ or car2_
	/// fields by RenderCar.
	/// </summary>
	public string car_Base="";
	public Color car_Base_Color;

	public string car1_Base="";
	public Color car1_Base_Color;

	public string car2_Base="";
	public Color car2_Base_Color;
	
	public Transform baseTransform;

	public string car1_TeamNumber;
	public string car1_TeamName;
	public string car1_Name;
	public string car1_layer1_TournamentDecals; 
	public string car1_layer2_Decals;
	public Color car1_layer2_Color;
	public string car1_layer3_Decals;
	public Color car1_layer3_Color;
	public string car1_layer4_Decals;
	public Color car1_layer4_Color;
	public string car1_layer5_Base;
	public Color car1_layer5_Color;
	
	public int car2_Number;
	public string car2_TeamNumber;
	public string car2_TeamName;
	public string car2_Name;
	public string car2_layer1_TournamentDecals; 
	public string car2_layer2_Decals;
	public Color car2_layer2_Color;
	public string car2_layer3_Decals;
	public Color car2_layer3_Color;
	public string car2_layer4_Decals;
	public Color car2_layer4_Color;
	public string car2_layer5_Base;
	public Color car2_layer5_Color;
	
	GameObject Extras;
	GameObject Skins;

	int _Car2Number;
	string _skin2Name;

	int frameCount;

	/// <summary>
	/// Destroys the render textures made in SetRes, since they are created at runtime.
	/// </summary>
	void OnDestroy(){
		instance=null;
		Destroy(target_Team1_1X);
		Destroy(target_Team2_1X);
	}

	void Awake(){

		instance=this;
		DontDestroyOnLoad(gameObject);

		// Disabled here so that the camera renders only in the frame step where LateUpdate turns
		// it on.
		_camera.enabled=false;

		SetRes();

	}

	/// <summary>
	/// Chooses a square size from shader quality, 1024 for 0 and 512 otherwise, then lets
	/// GraphicOptions.TextureRes override it: 0, 1 and 2 give 256, 512 and 1024. Any other value
	/// keeps the quality default; for example ShaderQuality 0 with TextureRes 3 gives 1024.
	/// </summary>
	public void SetRes(){

		DDebugger.Log("target_Team1_1X target_Team1_1X");
		int res=0;


		if(QualityMgr.ShaderQuality==0){
			res=1024;
		}else{
			res=512;
		}

		if(GraphicOptions.TextureRes==0){
			res=256;
		}
		if(GraphicOptions.TextureRes==1){
			res=512;
		}
		if(GraphicOptions.TextureRes==2){
			res=1024;
		}

		target_Team1_1X=null;
		target_Team2_1X=null;

		// Depth-buffer bits are 0, so these targets have no depth buffer.
		target_Team1_1X=new RenderTexture (res, res, 0);
		target_Team2_1X=new RenderTexture (res, res, 0);


		target_Team1_1X.name="TEAM1_TEXTURE";
		target_Team2_1X.name="TEAM2_TEXTURE";
	}

	/// <summary>
	/// Stores the type in both the car1Type and team1CarType fields.
	/// </summary>
	public void SetCar1Type(int carType){

		car1Type=carType;
		team1CarType=car1Type;

	}
	
	public void SetCar2Type(int carType){
		
		car2Type=carType;
		team2CarType=car2Type;
	}

	void DeleteGO(GameObject GO){
		if(GO!=null){
			Destroy(GO);
			GO=null;
		}
	}

	public void loadBaseLayer(Transform layerTrans,Color layer){

		string loadString="";

			
		Object loadedObj = Instantiate(Resources.Load(loadString));

		if(loadedObj!=null){
			Extras=loadedObj as GameObject;
			Extras.transform.parent=layerTrans.transform;
			Extras.transform.localScale=Vector3.one;
			Extras.transform.localPosition=Vector3.zero;
		}else{
			Debug.LogError("Extras Fail on "+loadString);
		}


	}


	/// <summary>
	/// Backs up one car's layers into its BK array field by field, then clears their active flags
	/// and names along with the car's name and team strings. Any other value of car is treated as
	/// car 2. The shared carLayers slots are cleared in either case.
	/// </summary>
	public void ResetCarDetails(int car){

		if(car==1){
			for(int a=0;a<car1Layers.Length;a++){
				// Field-by-field copying keeps the backup entries as their own objects, so
				// clearing car1Layers afterwards leaves the backup intact.
				car1LayersBK[a].active=car1Layers[a].active;
				car1LayersBK[a].layerName=car1Layers[a].layerName;
				car1LayersBK[a].layerLocation=car1Layers[a].layerLocation;
				car1LayersBK[a].layerColor=car1Layers[a].layerColor;
				car1LayersBK[a].layerTranform=car1Layers[a].layerTranform;
			}
			car1_NumberBK = car1_Number;
			foreach(TextureLayer myLayer in car1Layers){
				myLayer.active=false;
				myLayer.layerName=string.Empty;
			}

			car1_NumberBK = car1_Number;
			car1_Name = string.Empty;
			car1_TeamNumber = string.Empty;
			car1_TeamName = string.Empty;


		}else{
			for(int a=0;a<car2Layers.Length;a++){
				car2LayersBK[a].active=car2Layers[a].active;
				car2LayersBK[a].layerName=car2Layers[a].layerName;
				car2LayersBK[a].layerLocation=car2Layers[a].layerLocation;
				car2LayersBK[a].layerColor=car2Layers[a].layerColor;
				car2LayersBK[a].layerTranform=car2Layers[a].layerTranform;
			}

			car2_NumberBK = car2_Number;

			car2_NumberBK = car2_Number;
			foreach(TextureLayer myLayer in car2Layers){
				myLayer.active=false;
				myLayer.layerName=string.Empty;
			}
			
			car2_Name = string.Empty;
			car2_TeamNumber = string.Empty;
			car2_TeamName = string.Empty;

		}

		foreach(TextureLayer myLayer in carLayers){
			myLayer.active=false;
			myLayer.layerName=string.Empty;
		}


	}

	/// <summary>
	/// Modes: 1 and 2 draw car 1 or car 2 from their live settings, while 3 and 4 draw them from
	/// the BK backups. Each mode copies the chosen layers into carLayers and spawns the extras,
	/// base and decals. It then sets busy and the matching shouldRenderCar flag so LateUpdate
	/// captures the result.
	/// </summary>
	public void RenderCar(int car){

		DDebugger.Log("RenderCar "+car);
	
		// Refused while a pass is running, because the spawned objects share parents and the
		// camera with the pass in progress.
		if(busy){
			Debug.LogError("BUSY");
			return;
		}
	
		int carNumber=0;

		// Mode 1 also refreshes car1_NumberBK, so a later mode 3 render uses this number.
		if(car==1){
			int co=0;
			car1_NumberBK = car1_Number;
			foreach(TextureLayer myLayer in carLayers){
				myLayer.active=car1Layers[co].active;
				myLayer.layerName=car1Layers[co].layerName;
				myLayer.layerColor=car1Layers[co].layerColor;
				myLayer.layerLocation=car1Layers[co].layerLocation;
				co++;
			}
			car_Base=car1_Base;
			car_Base_Color=car1_Base_Color;
			carNumber = car1_Number;
		}

		if(car==2){
			carNumber = car2_Number;
			car2_NumberBK = car2_Number;
			int co=0;
			foreach(TextureLayer myLayer in carLayers){
				myLayer.active=car2Layers[co].active;
				myLayer.layerName=car2Layers[co].layerName;
				myLayer.layerColor=car2Layers[co].layerColor;
				myLayer.layerLocation=car2Layers[co].layerLocation;
				co++;
			}
			car_Base=car2_Base;
			car_Base_Color=car2_Base_Color;
		}
	
		if(car==3){
			carNumber = car1_NumberBK;
			int co=0;
			foreach(TextureLayer myLayer in carLayers){
				myLayer.active=car1LayersBK[co].active;
				myLayer.layerName=car1LayersBK[co].layerName;
				myLayer.layerColor=car1LayersBK[co].layerColor;
				myLayer.layerLocation=car1LayersBK[co].layerLocation;
				co++;
			}
			car_Base=car1_Base;
			car_Base_Color=car1_Base_Color;
		}
		
		if(car==4){
			carNumber = car2_NumberBK;
			int co=0;
			foreach(TextureLayer myLayer in carLayers){
				myLayer.active=car2LayersBK[co].active;
				myLayer.layerName=car2LayersBK[co].layerName;
				myLayer.layerColor=car2LayersBK[co].layerColor;
				myLayer.layerLocation=car2LayersBK[co].layerLocation;
				co++;
			}
			car_Base=car2_Base;
			car_Base_Color=car2_Base_Color;
		}
	


	
		string CarName = string.Empty;
		// Maps the number to the prefab folder name, with 10 to 13 reusing earlier folders; for
		// example 11 gives "Van", the same as 7. Numbers outside 0 to 13 leave CarName empty.
		switch(carNumber){
			case 0:
				CarName = "Rally";
			break;
			case 1:
				CarName = "Limp";
			break;
			case 2:
				CarName = "Buggy";
			break;
			case 3:
				CarName = "Muscle";
			break;
			case 4:
				CarName = "HotRod";
			break;
			case 5:
				CarName = "Monster";
			break;
			case 6:
				CarName = "Bug";
			break;
			case 7:
				CarName = "Van";
			break;
			case 8:
				CarName = "Truck";
			break;
			case 9:
				CarName = "Coupe";
			break;

			case 10:
				CarName = "Rally";
			break;
			case 11:
				CarName = "Van";
			break;
			case 12:
				CarName = "Muscle";
			break;
			case 13:
				CarName = "Coupe";
			break;
		}
	
		string loadString="PaintDesignes/_Extras/" + CarName + "_Extras";

		DDebugger.Log(loadString);
			
		Object loadedObj2 = Resources.Load(loadString);

		if(loadedObj2!=null){
			Extras=Instantiate(loadedObj2) as GameObject;
			// Only the root object gets layer 31; children keep the layer stored in the prefab.
			Extras.layer = 31;
			Transform GOtrans=Extras.transform;
			GOtrans.parent = layer_0.transform;
			
			GOtrans.localScale = Vector3.one;
			GOtrans.localPosition = Vector3.zero;
		}else{
			Debug.LogError("Extras Fail on "+loadString);
		}


		// The base prefab lives in the car's folder under the name held in car_Base.
		string loadString1="PaintDesignes/" + CarName +"/"+car_Base;

		DDebugger.Log(loadString1);
		
		Object loadedObj1 = Resources.Load(loadString1);

		if(loadedObj1!=null){
			Extras=Instantiate(loadedObj1) as GameObject;
			Extras.layer = 31;
			Transform GOtrans = Extras.transform;
			GOtrans.parent = baseTransform;
			GOtrans.localScale = Vector3.one;
			GOtrans.localPosition = Vector3.zero;

			// The colour is pushed only if the prefab has a PaintColorGroup; otherwise the base
			// keeps its prefab colours.
			PaintColorGroup c1=Extras.GetComponent<PaintColorGroup>();
			if(c1){
				c1.color=car_Base_Color;
				c1.setColorNow();
			}

		}else{
			Debug.LogWarning("Extras Fail on "+loadString1);
		}
	
		// Inactive slots spawn nothing. Each active one loads PaintDesignes/CarName/location/name,
		// tints it and parents it to that slot's transform.
		foreach(TextureLayer myLayer in carLayers){
			if(myLayer.active==false){continue;}


			// The slash is added to the working slot only. carLayers is refilled from the per-car
			// arrays at the start of each call, so it is not repeated on the next render.
			if(string.IsNullOrEmpty(myLayer.layerLocation)==false){
				myLayer.layerLocation=myLayer.layerLocation+"/";
			}
			string decalPath="PaintDesignes/"+CarName+"/"+myLayer.layerLocation+myLayer.layerName;
			DDebugger.Log("decalPath = "+decalPath);
			
			Object loadedObj = Resources.Load(decalPath);
			if(loadedObj!=null){
				GameObject GO0=Instantiate(loadedObj) as GameObject;
				GO0.layer = 31;

				// Activates the decal and every descendant, so a prefab saved with inactive parts
				// still shows in the capture.
				OnOff(GO0,true);
				
				PaintColorGroup c0=GO0.GetComponent<PaintColorGroup>();
				
				if(c0){
					c0.color=myLayer.layerColor;
					c0.setColorNow();
				}
				
				Transform GOtrans=GO0.transform;
				GOtrans.parent = myLayer.layerTranform;
				GOtrans.localScale = Vector3.one;
				GOtrans.localPosition = Vector3.zero;

			}else{
				Debug.LogWarning("Decal failed at "+decalPath);
			}

		}
		// Set only after all objects are spawned; a missing prefab is logged but does not stop the
		// render.
		busy=true;

		if(car==1 || car==3){
			shouldRenderCar1=true;
		}
		if(car==2 || car==4){
			shouldRenderCar2=true;
		}
	}
	
	/// <summary>
	/// Flags that LateUpdate consumes: it clears each one and starts the matching RenderCar.
	/// </summary>
	public bool RenderCar1Now=false;
	public bool RenderCar2Now=false;
	
	public bool SaveTextures = false;
	
	public void RenderBothCars(int Car1Number, string skin1Name, int Car2Number, string skin2Name){

	}

	/// <summary>
	/// This draws car 1 and flags car 2. When the car 1 pass ends, car 2 is placed and
	/// shouldRenderCar2 is still set, so LateUpdate moves straight into the car 2 branch.
	/// </summary>
	public void RenderBothCars(){
		RenderCar(1);
		shouldRenderCar2=true;
	}

	void ActivateExtras(GameObject[] extras){
		
	}



	/// <summary>
	/// Each pass takes four LateUpdate calls, counted by frameCount: step 0 sets the target, step 1
	/// enables the camera, step 2 disables it and calls the update hook, and step 3 destroys the
	/// spawned objects and clears busy.
	/// </summary>
	void LateUpdate(){

		if(RenderCar1Now){
				RenderCar1Now=false; RenderCar(1);
		}

		if(RenderCar2Now){
				RenderCar2Now=false; RenderCar(2);		}

		// This joint branch writes into target_Team1_1X and then places car 2 in the same step, so
		// that the car 2 branch follows without letting a new RenderCar call in between.
		if(shouldRenderCar1 && shouldRenderCar2){

			switch(frameCount){
			case 0:
				
				_camera.targetTexture=target_Team1_1X;

				frameCount++;
				break;

			// The camera is enabled after the target is set in the previous step, so its one
			// active frame draws into the intended texture.
			case 1:
				frameCount++;
				_camera.enabled=true;
				break;
			case 2:

				_camera.enabled=false;
				updateCar1Texture();
				frameCount++;
				break;

			// busy is cleared before RenderCar(2), since RenderCar would otherwise refuse to
			// start. The new car 2 objects are created after DestroyChildren has already run, so
			// they are not removed.
			case 3:

				DestroyChildren(baseTransform.gameObject);
				DestroyChildren(layer_0.gameObject);

				foreach(TextureLayer myData in carLayers){
					DestroyChildren(myData.layerTranform.gameObject);
				}

				frameCount=0;
				shouldRenderCar1=false;
				busy=false;
				RenderCar(2);

				break;

			}//switch
		}else if(shouldRenderCar1){

			switch(frameCount){
			case 0:
				
				_camera.targetTexture=target_Team1_1X;
				
				frameCount++;
				break;
				
			case 1:
				
				_camera.enabled=true;
				frameCount++;
				break;

			case 2:
				
				_camera.enabled=false;
				updateCar1Texture();
				frameCount++;
				break;
				
			case 3:
				DestroyChildren(baseTransform.gameObject);
				DestroyChildren(layer_0.gameObject);

				foreach(TextureLayer myData_t in carLayers){
					DestroyChildren(myData_t.layerTranform.gameObject);
				}
				
				frameCount=0;
				shouldRenderCar1=false;

				busy=false;
							
				break;
				
			}//switch

		}else if(shouldRenderCar2){
			switch(frameCount){
			case 0:
				
				_camera.targetTexture=target_Team2_1X;
				
				frameCount++;
				break;
				
			case 1:
				
				_camera.enabled=true;
				frameCount++;
				break;
				
			case 2:

				_camera.enabled=false;
				updateCar2Texture();
				frameCount++;
				break;
				
			case 3:
				DestroyChildren(baseTransform.gameObject);
				DestroyChildren(layer_0.gameObject);
				
				foreach(TextureLayer myData_t in carLayers){
					DestroyChildren(myData_t.layerTranform.gameObject);
				}
				frameCount=0;
				// Clearing both flags ends every pending pass, leaving the component idle until
				// the next RenderCar.
				shouldRenderCar1=false;
				shouldRenderCar2=false;
				busy=false;
				
				break;
			
			}//switch

		}
	}


	public void updateCar1Texture(){

		if(SaveTextures){
			TextureStorage.SkinName="ROBIN";
		}

	}

	public void ApplyCar1Texture(){



	}

	public void ApplyCar2Texture(){



	}

	public void updateCar2Texture(){

	}
	
	void HideSkins(){}



	IEnumerator RenderCar1(bool delayed){
		yield return new WaitForEndOfFrame();
	}



	/// <summary>
	/// Recurses depth-first through the hierarchy, so every descendant gets the same active state.
	/// </summary>
	void OnOff(GameObject obj,bool active){

		obj.SetActive(active);

		foreach(Transform t0 in obj.transform){

			OnOff(t0.gameObject,active);

			t0.gameObject.SetActive(active);
		}

	}

	/// <summary>
	/// Recurses before destroying each child, so every object below obj is passed to Destroy; obj
	/// itself is kept.
	/// </summary>
	void DestroyChildren(GameObject obj){
		
		foreach(Transform t0 in obj.transform){

			DestroyChildren(t0.gameObject);

			Destroy(t0.gameObject);
		}	
	}

	/// <summary>
	/// Runs only on resume, when pauseStatus is false.
	/// </summary>
	void OnApplicationPause(bool pauseStatus){

		if(pauseStatus==false){
			StartCoroutine(reLoadCars());
		}

	}

	IEnumerator reLoadCars(){

		RenderCar(3);
		// Waits for the car 1 pass to clear busy; without this, RenderCar(4) would hit the busy
		// check and log instead of drawing.
		while(busy){
			yield return null;
		}
		RenderCar(4);

	}


}
