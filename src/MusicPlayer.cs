/*
 * Drives the music player screen: it shows the current track's title, artist, progress and elapsed
 * time, and builds one playlist row per track in MusicMgr. It reads playback state from
 * MusicMgr.instance each frame and forwards skip and play-mode requests to it. The number of
 * tracks not flagged notInPlaylist decides between the normal display and a "No tracks in
 * playlist." state, and when that number rises from zero with nothing playing, playback starts.
 * Show and Hide play one reusable sequence forward or backward, tracked with Closed, Moving and
 * Open states.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class MusicPlayer : MonoBehaviour 
{
	public static MusicPlayer instance;
	
	public GameObject TrackTitle;
	public GameObject BandTitle;
	public UISprite artSprite;
	public UILabel TimerLable;
	public GameObject ProgressBar;
	private UISlider slider;
	
	public GameObject PlaylistHandle;
	public GameObject MusicTabTrack;
	
	public UIPanel panel;
	
	private Sequence sequence;
	public enum state {Closed,Moving,Open};
	public state _state;
	/// <summary>
	/// Number of tracks not flagged notInPlaylist, recomputed by UpdatePlaylistCount.
	/// </summary>
	public int PlayistCount = 0;
	public UILabel PlayListLable;
	
	public UpdateTable _UpdateTable;
	public bool hidden = false;
	
	/// <summary>
	/// Set when the playlist is empty; Update then pins the slider at 0.1 and leaves the timer text
	/// alone. SkipTrack clears it once tracks exist.
	/// </summary>
	private bool dontUpdate = false;
	
	public UILabel TrackTitleLabel;
	public UILabel BandTitleLabel;
	public UITable bandInfoTable;
	public UITexture texture;
	public UISprite playModeSprite;
	
	
	void OnDestroy()
	{
		instance = null;
	}
	
	void Awake()
	{
		instance = this;
		slider = ProgressBar.GetComponent<UISlider>();
		
		sequence = new Sequence(new SequenceParms().AutoKill(false));
		_state = state.Closed;
	}
	
	private void setOpen()
	{
		OnOff( gameObject, true);
		_state = state.Open;
	}
	
	private void setClosed()
	{
		OnOff( gameObject, false);
		_state = state.Closed;
		panel.enabled = false;
		if(_UpdateTable)
		{
			_UpdateTable.enabled = true;
		}
	}
	
	public void Show()
	{
		panel.enabled = true;
		if(_UpdateTable)
		{
			_UpdateTable.enabled = true;
		}
		StopAllCoroutines();
		if(_state == state.Closed)
		{
			
			
			updateInfo();
			OnOff( gameObject, true);
			_state = state.Moving;
			sequence.PlayForward();
		}
		
		// Reached only if the screen was already Open; it is hidden and ReShow waits for Closed
		// before showing it again.
		if(_state == state.Open)
		{
			_state = state.Moving;
			Hide();
			StartCoroutine(ReShow() );
		}
	}
	
	public void Hide()
	{
		sequence.PlayBackwards();
	}
	 
	IEnumerator ReShow()
	{
		while(_state != state.Closed)
		{
			yield return null;
		}
		
		Show();
	}
	
	IEnumerator CloseAfter(float time)
	{
		yield return new WaitForSeconds(time);
		Hide();
	}
	
	void updateInfo()
	{
		
	}
	
	/// <summary>
	/// Recursively activates or deactivates every descendant of obj, deepest first, but never obj
	/// itself.
	/// </summary>
	private void OnOff(GameObject obj,bool active)
	{
		foreach(Transform child in obj.transform)
		{
			OnOff(child.gameObject, active);
			child.gameObject.SetActive(active);
		}
	}
	
	IEnumerator waitAndHide(float delay)
	{
		yield return new WaitForSeconds(delay);
		hidden = true;
	}
	
	void Start()
	{
		
		
		UpdatePlaylistCount();
		
		if(MusicMgr.instance)
		{
			if(MusicMgr.instance.shouldBeRandom == 1)
			{
				playModeSprite.spriteName = "MusicPlayer_Buttons_shuffle";
			}
			else
			{
				playModeSprite.spriteName = "MusicPlayer_Buttons_loop";
			}
		}
		
		// Chooses between the current track's details and the empty-playlist message.
		if(PlayistCount > 0)
		{
			ChangeTrack();
		}
		else
		{
			ChangeTrackNoTrack();
		}
		int index = 0;
		if(MusicMgr.instance)
		{
			// Adds one row per entry in MusicMgr.tracks, in array order; TrackID is the row's
			// index into that array.
			foreach(MusicTrack trackStuff in MusicMgr.instance.tracks)
			{
				GameObject GO = null;
				GO = Instantiate(MusicTabTrack) as GameObject;
				GO.transform.parent = PlaylistHandle.transform;
				GO.transform.localPosition = Vector3.zero;
				GO.transform.localScale = Vector3.one;
					
				MusicTrackTab trackTab = GO.GetComponent<MusicTrackTab>();
				trackTab.BandName.text = trackStuff.artistName;
				trackTab.TrackTitle.text = trackStuff.trackName;
				trackTab.TrackID = index;
				trackTab._track = trackStuff;
				trackTab._player = this;
				if(trackStuff.notInPlaylist)
				{
					if(trackTab.ToggleSprite)
					{
						trackTab.ToggleSprite.spriteName = "MusicPlayer_Buttons_track_Off";
					}
					trackTab.notInPlaylist = true;
				}
				index++;
			}
		}
		
		// Asks the table to lay out the newly added rows.
		PlaylistHandle.GetComponent<UITable>().repositionNow = true;
	}
	
	void Update()
	{
		if(MusicMgr.instance != null)
		{
			if(dontUpdate == false)
			{
				if(MusicMgr.instance.currentTrackAudio)
				{
					// Example: 30 s into a 120 s clip gives 0.25, while at 5 s the ratio of about
					// 0.04 is raised to the 0.1 floor.
					slider.sliderValue = Mathf.Max(0.1f, MusicMgr.instance.currentTrackAudio.time / MusicMgr.instance.currentRunningTime);
				}
				// Example: 30 s into a 120 s track reads "0:30/2:00".
				TimerLable.text = timeToString(MusicMgr.instance.currentTime) + "/" + timeToString(MusicMgr.instance.currentRunningTime);
			}
			else
			{
				slider.sliderValue = 0.1f;
			}
		}
	}
	
	public void ChangeTrack()
	{
		if(TrackTitleLabel && MusicMgr.instance.currentTrack)
		{
			TrackTitleLabel.text = MusicMgr.instance.currentTrack.trackName;
		}
		if(BandTitleLabel && MusicMgr.instance.currentTrack)
		{
			BandTitleLabel.text = MusicMgr.instance.currentTrack.artistName;
		}
		if(bandInfoTable)
		{
			bandInfoTable.repositionNow = true;
		}
	}
	
	public void ChangeTrackNoTrack()
	{
		Debug.LogError("ChangeTrackNoTrack");
		TrackTitle.GetComponent<UILabel>().text = "No tracks in playlist.";
		BandTitle.GetComponent<UILabel>().text = " ";
		TimerLable.text = "0:00/0:00";
		dontUpdate = true;
	}
	
	void SkipTrack()
	{
		// The manager is asked first; with an empty playlist the current track is then cleared and
		// the empty message shown.
		MusicMgr.instance.SkipTrack();
		if(PlayistCount > 0)
		{
			dontUpdate = false;
		}
		else
		{
			MusicMgr.instance.currentTrack = null;
			ChangeTrackNoTrack();
		}
	}
	
	public void UpdatePlaylistCount()
	{
		// Records whether the count was zero before recounting.
		bool noTracks = false;
		if(PlayistCount == 0)
		{
			noTracks = true;
		}
		PlayistCount = 0;
		if(MusicMgr.instance)
		{
			foreach(MusicTrack track in MusicMgr.instance.tracks)
			{
				if(track.notInPlaylist)
				{
					continue;
				}
				
				PlayistCount++;
				
			}
			
			// Playback starts only when the playlist goes from empty to non-empty and no track is
			// current.
			if(PlayistCount > 0 && noTracks && MusicMgr.instance.currentTrack == null)
			{
				SkipTrack();
			}
			// Example: three of five tracks selected gives "Playlist - 3/5 Tracks Selected".
			PlayListLable.text = "Playlist - " + PlayistCount + "/" + MusicMgr.instance.tracks.Length + " Tracks Selected";
		}
	}
	
	void TogglePlayMode()
	{
		MusicMgr.instance.TogglePlayMode();
		if(MusicMgr.instance.shouldBeRandom == 1)
		{
			playModeSprite.spriteName = "MusicPlayer_Buttons_shuffle";
		}
		else
		{
			playModeSprite.spriteName = "MusicPlayer_Buttons_loop";
		}
	}
	
	void OpenWebsite()
	{
		if(MusicMgr.instance.currentTrack)
		{
			string url = MusicMgr.instance.currentTrack.website;
			Application.OpenURL(url);
		}
	}
	
	string timeToString(float time)
	{
		string s = " ";
		 
		int minutes = 0;
		float seconds = 0;

        // Whole minutes are taken off one at a time. Example: 125 s loops twice and leaves 5, so
        // the result is "2:05"; 45 s skips the loop and gives "0:45".
        while(time >= 60)
        {
            minutes++;
            time -= 60;
			seconds = time;
        }
		
		if(minutes == 0)
		{
			seconds = time;
		}
		
		// Seconds are truncated, so 9.9 becomes 9 and prints as ":09".
		if((int)seconds == 0)
		{
			s = minutes + ":00";
		}
		else
		if((int)seconds < 10)
		{
			s = minutes + ":0" + (int)seconds;
		}
		else
		{
			s = minutes + ":" + (int)seconds;
		}
		
		return s;
	}
}
