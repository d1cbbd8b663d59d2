/*
 * Loads levelName from Awake when NOW is set, and does nothing otherwise.
 */
using UnityEngine;

public class LoadScene : MonoBehaviour {
	public bool NOW;
	public string levelName;
	// Use this for initialization
	void Awake () {
		if(NOW){
			loadLevel();
		}
	}
	
	void loadLevel(){
		Application.LoadLevel(levelName);
	}
}
