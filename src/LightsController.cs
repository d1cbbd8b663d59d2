/*
 * Drives two brake-light objects from the parent's CarInput. Both are shown while CarBreaking is
 * above 0.1 and hidden otherwise. If either object is unassigned, Start disables the component.
 */
using UnityEngine;

public class LightsController : MonoBehaviour {
	public GameObject BreaksGo1,BreaksGo2;
	public CarInput _input;
	public Drivetrain _Drivetrain;	
	bool nightTime;
	Color braking = new Color(0.95f,0.05f,0.05f,1);
	Color reverse = new Color(0.95f,0.55f,0.55f,1);
	
	void Start () {
		_input = transform.parent.GetComponent<CarInput>();
		_Drivetrain = transform.parent.GetComponent<Drivetrain>();
		
		GameObject sceneSettings = GameObject.FindGameObjectWithTag("SceneSettings");
		if(sceneSettings != null){
			nightTime = sceneSettings.GetComponent<SceneSettings>().nightTime;
		}
		if(BreaksGo1){
			BreaksGo1.SetActive(false);
		}else{
			enabled = false;
			return;
		}
		if(BreaksGo2){
			BreaksGo2.SetActive(false);
		}else{
			enabled = false;
			return;
		}
		nightTime = false;
	}
	
	void Update () {
		// For example, 0.05 keeps the lights off and 0.2 turns them on.
		if(_input.CarBreaking > 0.1){
			BreaksGo1.SetActive(true);
			BreaksGo2.SetActive(true);
		}else{
			BreaksGo1.SetActive(false);
			BreaksGo2.SetActive(false);
		}
	}
}
