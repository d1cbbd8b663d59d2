/*
 * Unless Beta is set, asks the loading screen to load "Menus_Main", or "Empty" when LoadEmpty is
 * set. In beta it instead creates betaGUI. The non-beta path needs LoadingScreen.instance to
 * exist.
 */
using UnityEngine;

public class LoadMainMenu : MonoBehaviour {
	public bool Beta;
	public bool LoadEmpty;
	public GameObject betaGUI;
	// Use this for initialization
	void Start () {
		if(!Beta){
		if (!LoadEmpty){
				LoadingScreen.instance.LoadNewLevel("Menus_Main");
			} else {
				LoadingScreen.instance.LoadNewLevel("Empty");
			}
			
		}else{
			GameObject GO = Instantiate(betaGUI) as GameObject;
			GO.transform.localScale = Vector3.one;
			GO.transform.localPosition = Vector3.zero;
		}
	}
}
