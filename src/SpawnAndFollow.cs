/*
 * Spawns a prefab for the car's steering wheel. Its root becomes the wheel spinner, and it follows
 * this car through FollowInZone. Its first child becomes the wheel target, and that child's own
 * first child is a guide object. Update then shows or hides the guide each frame based on the
 * touch input mode. The prefab must have that two-level child structure and a FollowInZone
 * component.
 */
using UnityEngine;

public class SpawnAndFollow : MonoBehaviour    
{
	public GameObject prefab;
	
	public CarInput _CarInput;
	
	public Transform thisTrans;
	
	public Transform target;
	
	public GameObject Guide;
	
	private GameObject go;
	
	public InputTouchSinglePlayer _InputTouchSinglePlayer;
	
	public InputTouchMultiplayer  _InputTouchMultiplayer;
	

    void Start()  
    {  
		go = Instantiate(prefab) as GameObject;
		
		target = go.transform.GetChild(0);
		
		thisTrans = transform;
		  
		if(_CarInput == null){
			_CarInput = gameObject.GetComponent<CarInput>();
		}
		
		_CarInput.wheelSpinner = go.transform;
		
		go.GetComponent<FollowInZone>().targetTransform = thisTrans; 
		   
		_CarInput.wheelTarget = target;
		
		Guide = target.transform.GetChild(0).gameObject;
		
		if(InputMgr.instance){
			_InputTouchSinglePlayer = InputMgr.instance._InputTouchSinglePlayer;
		}
		
		if(InputMgr.instance){
			_InputTouchMultiplayer = InputMgr.instance._InputTouchMultiplayer;
		}
		
		// With neither touch input found, the guide is hidden and this component is disabled, so
		// Update no longer runs.
		if(!_InputTouchSinglePlayer && !_InputTouchMultiplayer){
			Guide.SetActive(false);
			this.enabled = false;
		}
		
    }  
	
	void Update(){
		
		// The guide is always hidden in the tournament garage scene.
		if(Application.loadedLevel == TournamentGarageMgr.SceneNumber){
			Guide.SetActive(false);
			return;
		}
		 
		if(_CarInput.Disabled || _CarInput.AI){
			Guide.SetActive(false);
		}else{
			
			if(_InputTouchSinglePlayer){
				if(_InputTouchSinglePlayer.WheelSteering && !_InputTouchSinglePlayer.GuideOff){
					Guide.SetActive(true);
				}else{
					Guide.SetActive(false);
				}
			}else if(_InputTouchMultiplayer){
				// The second car follows the player-two wheel mode, and the first car follows the
				// player-one mode.
				if(!_CarInput.SecondCar){
					if(_InputTouchMultiplayer.WheelMode_P1){
						Guide.SetActive(true);
					}else{
						Guide.SetActive(false);
					}	 
				}else{
					if(_InputTouchMultiplayer.WheelMode_P2){
						Guide.SetActive(true);
					}else{
						Guide.SetActive(false);
					}	 
				}
			}
			
		}
	}
	
	/// <summary>
	/// The spawned object is created without a parent, so it is destroyed here along with the car.
	/// </summary>
	void OnDestroy(){
		Destroy(go);
	}
	
}  
