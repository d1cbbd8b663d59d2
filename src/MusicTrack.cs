using UnityEngine;
//Holds all data for storing/saving track specific info
//Includes start function to Load() saved data if it exists in PlayerPrefs
[ExecuteInEditMode] public class MusicTrack : MonoBehaviour {
	public int ID;
	public string trackName;
	public string artistName;
	public string TrackLocation;
	public string website;
	public bool notInPlaylist = false;
	public string artName;
	public bool RenameNow;
	void Awake(){
		LOAD();
	}
	void Update () {
		if(RenameNow){
			RenameNow = false;
			gameObject.name = ""+ID+ "_"+artistName +"_"+name;
		}
	}
	public void SAVE(){
		// The key is built from the object name, so renaming the object orphans its saved setting.
		PlayerPrefs.SetInt(name+"Track", bool2int(notInPlaylist));
	}
	public void LOAD(){
		// A missing key reads as 0, so an unsaved track starts in the playlist.
		notInPlaylist = int2bool(PlayerPrefs.GetInt(name+"Track"));
	}
	private int bool2int(bool _bool){
		int output = 0;
		if(_bool)output = 1;
		return output;
	}
	private bool int2bool(int _int){
		bool output = false;
		// Only exactly 1 counts as true.
		if(_int == 1)output = true;
		return output;
	}
}
