/*
 * Drives one track's tab in a music list. Show opens a closed tab after refreshing its info, or
 * marks an open one Moving and passes to Hide. Toggling flips playlist membership on the tab and
 * its MusicTrack together, then refreshes the player's count and saves.
 */
using UnityEngine;
using System.Collections;
public class MusicTrackTab : MonoBehaviour {
	public enum state{
		Closed,
		Moving,
		Open
	}
	//References to subelements
	public GameObject Tab, TabBar;
	public GameObject[] tabLables;
	public UILabel TrackTitle, BandName;
	public GameObject AlbumArt;
	public UISprite AlbumArtSprite;
	public GameObject InfoButton;
	public UISprite ToggleSprite;
	//Data
	public int TrackID;
	public bool notInPlaylist;
	public MusicPlayer _player;
	public MusicTrack _track;
	//Stats
	public state _state;
	public UIDraggablePanel _panel;
	public bool hidden = false;
	//Misc
	void Awake(){
	}
	/// <summary>
	/// Toggle track, Open it, Close it
	/// </summary>
	#region general
	private void setOpen(){
		_state = state.Open;
	}
	private void setClosed(){
		_state = state.Closed;
	}
	public void Show(){
		// The branches are exclusive, so the Open branch cannot also run on the same call.
		if(_state == state.Closed){
			updateInfo ();
			setOpen();
		}
		
		else if(_state == state.Open){
			_state = state.Moving;
			Hide();
		}
	}
	public void Hide(){
	}
	/// <summary>
	/// Runs as a coroutine, checking once per frame and calling Show only after the state returns
	/// to Closed.
	/// </summary>
	private IEnumerator ReShow(){
		while(_state != state.Closed){
			yield return null;
		}
		Show ();
	}
	#endregion
	#region private functions
	private void toggle(){
		if(notInPlaylist){
			notInPlaylist = false;
			ToggleSprite.spriteName = "MusicPlayer_Buttons_track_On";
			_track.notInPlaylist = false;
		}else{
			notInPlaylist = true;	
			ToggleSprite.spriteName = "MusicPlayer_Buttons_track_Off";
			_track.notInPlaylist = true;
		}
		// Runs after both flags change, so the count and the saved value match the new state.
		_player.UpdatePlaylistCount();
		_track.SAVE();
	}
	private void updateInfo(){
	}
	/// <summary>
	/// Sets the active flag of every descendant, deepest first, but leaves obj itself unchanged.
	/// </summary>
	private void OnOff(GameObject obj, bool active){
		foreach(Transform child in obj.transform){
			OnOff(child.gameObject, active);
			child.gameObject.SetActive(active);
		}
	}
	private IEnumerator waitAndHide(float delay){
		yield return new WaitForSeconds(delay);
		hidden = true;
	}
	private void Play(){
		Debug.Log("PLAY");
		MusicMgr.instance.PlayTrack(TrackID);
	}
	#endregion
}
