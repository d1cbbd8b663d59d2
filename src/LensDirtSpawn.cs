/*
 * Gives this object a light for the lens-dirt effect. It finds the object tagged "LensDirt",
 * creates that object's light prefab under its lighthook and sets up a UIFollowLightTarget to
 * track this transform with the main and GUI cameras. It then copies colour, range and brightness
 * onto the light. The spawned light is destroyed with this object, and while shouldUpdate is set,
 * Update copies the settings again every frame.
 */
using System;
using UnityEngine;

public class LensDirtSpawn : MonoBehaviour {
	public bool ShouldNotDistCheck;
	public LensDirt _LensDirt;
	GameObject GO;
	public float Brightness = 1;
	public float Range = 1;
	public Color lightColor = Color.white;
	Light tempLight;
	public bool shouldUpdate;
	// Use this for initialization
	void Start () {
		GameObject LensDirt = GameObject.FindGameObjectWithTag("LensDirt");
		// With no tagged object, the component disables itself so Update never runs.
		if(!LensDirt){this.enabled = false; return;}
		_LensDirt = LensDirt.GetComponent<LensDirt>();
		if(_LensDirt == null){return;}
		
		GO = Instantiate(_LensDirt.lightPrefab) as GameObject;
		GO.transform.parent = _LensDirt.lighthook;
		GO.transform.localScale = Vector3.one;
		GO.transform.localPosition = Vector3.zero;
		UIFollowLightTarget _UIFollowLightTarget = GO.GetComponent<UIFollowLightTarget>();
		_UIFollowLightTarget.mGameCamera = GameObject.FindGameObjectWithTag("MainCamera").camera;
		_UIFollowLightTarget.mUICamera = GameObject.FindGameObjectWithTag("GUICamera").camera;
		_UIFollowLightTarget.target = this.transform;
		tempLight = _UIFollowLightTarget.thisLight;
		tempLight.color = lightColor;
		tempLight.range = Range;
		tempLight.intensity = Brightness;
		// ForceVertex makes Unity render this light per vertex rather than per pixel.
		tempLight.renderMode = LightRenderMode.ForceVertex;
		_UIFollowLightTarget.shouldNotDistCheck = ShouldNotDistCheck;
	}
	void OnDestroy(){
		if(GO){
			Destroy(GO);
		}
	}
	// Update is called once per frame
	void Update () {
		// Lets runtime changes to colour, range and brightness reach the light.
		if(shouldUpdate){
			tempLight.color = lightColor;
			tempLight.range = Range;
			tempLight.intensity = Brightness;
			
		}
	}
	void OnDrawGizmos(){
		Gizmos.color = lightColor;
		// The gizmo sphere's radius is the object's x scale.
		Gizmos.DrawSphere(transform.position, transform.localScale.x);
	}
}
