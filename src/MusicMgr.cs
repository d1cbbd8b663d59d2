/*
 * Keeps one music player alive across scenes. It picks the next track from the tracks array,
 * instantiates that track's prefab from Resources, plays its AudioSource and watches for the end.
 * The order is sequential, following a saved index, or random, following a saved preference, and
 * tracks flagged notInPlaylist are skipped. Each new track refreshes the MusicPlayer screen if one
 * is found, and the track is announced on the MusicBanner unless that screen is open. Volume is
 * recomputed every frame from the user volume, a fade factor and a smoothed ad factor.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class MusicMgr : MonoBehaviour 
{
	public static MusicMgr instance;
	public MusicTrack[] tracks;
	public MusicBanner banner;
	public MusicTrack currentTrack;
	public float volume = 1;
	/// <summary>
	/// A multiplier that fadeTrack tweens from 1 to 0; it is reset to 1 whenever a track starts.
	/// </summary>
	public float FadeVolume = 1;
	/// <summary>
	/// Clip length in seconds of the current track, while currentTime counts up from zero in
	/// Update.
	/// </summary>
	public float currentRunningTime = 0;
	public float currentTime = 0;
	private GameObject GO;
	/// <summary>
	/// Index of the next track to try. It is advanced past the one just played, wrapped into range
	/// before use and saved under "trackCount".
	/// </summary>
	private int trackCount = 0;
	public Transform backTrans;
	private int songCount = 0;
	public int shouldBeRandom = 0;
	private GameObject currentTrackGO;
	public AudioSource currentTrackAudio;

	/// <summary>
	/// Update eases adVolume toward this value; Start sets it to 1 after loading the volume.
	/// </summary>
	public float adVolumeTarget = 1f;
	private float adVolume = 1f;
	private bool fadeing = false;
	
	void OnDestroy()
	{
		instance = null;
	}
	
	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
		GameObject pGo = GameObject.FindGameObjectWithTag("MusicPlayer");

		
		int trackCount = 0;
		foreach(Transform child in transform)
		{
			trackCount++;
		}
		
		//Load saved preferences
		
		shouldBeRandom = DData.GetInt("shouldBeRandom");
		
		// random mirrors the saved shouldBeRandom flag, and TrackEnd re-syncs it each time a track
		// starts.
		if(shouldBeRandom == 1)
		{
			random = true;
		}
		else
		{
			random = false;
		}
	}
	

	IEnumerator Start()
	{
		yield return new WaitForEndOfFrame();
		// A zero flag means no volume was ever saved, so full volume 1 is stored and used.
		if(DData.GetInt("MusicVol_saved") == 0) //first time
		{
			DData.SetInt("MusicVol_saved", 1);
			DData.SetFloat("MusicVol",1);
			
			Options.musicVolume = DData.GetFloat("MusicVol");
			volume = Options.musicVolume;
		}
		else
		{
			Options.musicVolume = DData.GetFloat("MusicVol");
			volume = Options.musicVolume;
			print("Music volume " + volume);
		}
		setVolume();
		yield return new WaitForEndOfFrame();
		adVolumeTarget = 1;
		
		// Restores the saved index, falling back to 0 if it is out of range for the current tracks
		// array.
		trackCount = DData.GetInt("trackCount", 0);
		if(trackCount >= tracks.Length)
		{
			trackCount = 0;
		}
	}
	
	void OnLevelWasLoaded()
	{
		// Only the scene named FirstScene triggers setup: the banner and player are found again by
		// tag, and a track starts unless one is already playing.
		if(Application.loadedLevelName != "FirstScene")
			return;
		
		GameObject banner_Go = GameObject.FindGameObjectWithTag("MusicBanner");
		if(banner_Go)
		{
			banner = banner_Go.GetComponent<MusicBanner>();
		}
		GameObject pGo = GameObject.FindGameObjectWithTag("MusicPlayer");
		if(pGo!=null)
		{
			MusicPlayer.instance = pGo.GetComponent<MusicPlayer>();
		}
		else
		{
			MusicPlayer.instance = null;
		}
		if(Application.loadedLevelName != "Empty")
		{
			if(currentTrackAudio)
			{
				if(!currentTrackAudio.isPlaying)
				{
					StartCoroutine(playNextTrack() );
				}
			}
			else
			{
				StartCoroutine(playNextTrack() );
			}
		}
	}
	
	public void setVolume()
	{
	}
	
	public void ChangeVolume(float val)
	{
		volume = val;
	}
	
	
	void Update()
	{
		currentTime += Time.deltaTime;
		// Exponential smoothing: at 60 fps each frame closes about 1/6 of the gap to
		// adVolumeTarget.
		adVolume = Mathf.Lerp(adVolume,adVolumeTarget,Time.deltaTime * 10f);
		if(currentTrackAudio)
		{
			// Pitch follows Time.timeScale, so music slows and speeds with the game; a timeScale
			// of 0 gives pitch 0.
			currentTrackAudio.pitch = Time.timeScale;
			// Example: volume 1, FadeVolume 1 and adVolume 1 give 0.5; halfway through a fade the
			// result is 0.25.
			currentTrackAudio.volume = (volume * 0.5f) * FadeVolume * adVolume;
		}
	}
	
	private IEnumerator TrackEnd(float time)
	{
		if(shouldBeRandom == 1)
		{
			random = true;
		}
		else
		{
			random = false;
		}
		// Polls isPlaying every frame until the source stops.
		while(currentTrackAudio.isPlaying)
		{
			yield return null;
		}
		yield return new WaitForEndOfFrame();
		print("Music End Done");
		// In the two menu scenes the next track follows. In any other scene the same clip loops,
		// and this coroutine restarts to watch it again.
		if(Application.loadedLevelName == "Menu_TournamentView" || Application.loadedLevelName == "Menus_Main")
		{
			SkipTrack();
		}
		else
		{
			currentTrackAudio.Play();
			yield return new WaitForEndOfFrame();
			StartCoroutine(TrackEnd(currentTrackAudio.clip.length));
			print("Music Reload track end");
		}
	}
	
	public void SkipTrack()
	{
		// Stops the TrackEnd watcher and any track load under way, so two loads cannot overlap.
		StopAllCoroutines();
 		if(currentTrackGO != null)
		{
			currentTrackGO.audio.Stop();
		}
		StartCoroutine(playNextTrack() );
	}
	
	public void fadeTrack()
	{
		print("fadeTrack" + fadeing);
		// The fadeing guard keeps repeated calls from stacking tweens; stopTrack clears it when
		// the one-second linear fade ends.
		if(!fadeing)
		{
			fadeing = true;
			HOTween.To(this, 1, new TweenParms().Prop("FadeVolume", 0).Ease(EaseType.Linear)
				                         .OnComplete(stopTrack));
		}
	}
	
	bool random = false;
	public void TogglePlayMode()
	{
		// Flips between shuffle and sequential and saves the choice under "shouldBeRandom".
		if(shouldBeRandom == 1)
		{
			random = false;
			shouldBeRandom = 0;
			DData.SetInt("shouldBeRandom", 0);
		}
		else
		{
			random = true;
			shouldBeRandom = 1;
			DData.SetInt("shouldBeRandom", 1);
		}
	}
	
	public void stopTrack()
	{
		// Destroys the track instance; FadeVolume stays at 0 until the next track resets it.
		if(currentTrackAudio)
		{
			currentTrackAudio.Stop();
			Destroy(currentTrackGO);
			currentTrackGO = null;
		}
		fadeing = false;
	}
	
	/// <summary>
	/// Index played last, so random mode can avoid repeating it.
	/// </summary>
	int lastTrack = 0;
	
	private IEnumerator playNextTrack()
	{
		yield return new WaitForEndOfFrame();
		if(trackCount < 0)
		{
			trackCount = 0;
		}
		
		if(trackCount >= tracks.Length)
		{
			trackCount = 0;
		}
		
		int breakCount = 0;
		
		// Rerolls until an index other than lastTrack comes up. With a single track every draw
		// matches, so the 1000-try cap ends the loop and the same track plays again.
		if(random)
		{
			trackCount = Random.Range(0,tracks.Length);
			while(lastTrack == trackCount)
			{
				trackCount = Random.Range(0,tracks.Length);
				breakCount++;
				if(breakCount >1000)
				{
					break;
				}
			}
		}
		
		
		if(currentTrackGO)
		{
			Destroy(currentTrackGO);
			currentTrackGO = null;
		}
		yield return new WaitForEndOfFrame();
		// The old instance is destroyed and a frame passes before unloading, so its clip can be
		// released.
		Resources.UnloadUnusedAssets();
		yield return new WaitForEndOfFrame();
		// Example with four tracks: a playable trackCount of 3 plays index 3 and leaves trackCount
		// at 4, which the next call wraps to 0.
		if(tracks[trackCount].notInPlaylist == false)
		{
			currentTrack = tracks[trackCount];
			FadeVolume = 1;
			currentTrackGO = Instantiate(Resources.Load(tracks[trackCount].gameObject.name)) as GameObject;
			
			if(MusicPlayer.instance != null)
			{
				MusicPlayer.instance.texture.mainTexture = Resources.Load(tracks[trackCount].gameObject.name + "_art") as Texture2D;
			}
			
			currentTrackAudio =	currentTrackGO.audio;
			
			DontDestroyOnLoad(currentTrackGO);
			currentTrackGO.audio.Play();
			Tracker.TimedEvent("Music - " + currentTrack.artistName + " " + currentTrack.trackName);
			currentRunningTime = currentTrackGO.audio.clip.length;
			StartCoroutine(TrackEnd(currentTrackGO.audio.clip.length) );
			currentTime = 0;
			
			if(MusicPlayer.instance != null)
			{
				MusicPlayer.instance.ChangeTrack();
				if(MusicPlayer.instance._state != MusicPlayer.state.Open && banner != null)
				{
					// The first song waits 6 s before the banner appears, and later songs wait 5
					// s.
					if(songCount == 0)
					{
						banner.Show(currentTrack.trackName,currentTrack.artistName,currentTrack.artName + "_sm", 6);
					}
					else
					{
						banner.Show(currentTrack.trackName,currentTrack.artistName,currentTrack.artName + "_sm", 5);
					}
				}
			}
			else if(banner != null && banner)
			{
				if(songCount == 0)
				{
					banner.Show(currentTrack.trackName,currentTrack.artistName,currentTrack.artName + "_sm", 6);
				}
				else
				{
					banner.Show(currentTrack.trackName,currentTrack.artistName,currentTrack.artName + "_sm", 5);
				}
			}
			lastTrack = trackCount;
			trackCount++;
		}
		else
		{
			// For an excluded track, step to the next index with wrap-around and try again only if
			// the player reports at least one playable track; without a MusicPlayer nothing plays.
			trackCount++;
			if(trackCount >= tracks.Length)
			{
				trackCount = 0;
			}
			if(MusicPlayer.instance != null && MusicPlayer.instance.PlayistCount > 0)
			{
				StartCoroutine(playNextTrack() );
			}
		}
		
		// Stores the already advanced index, the next track to play on the next launch.
		DData.SetInt("trackCount",trackCount);
		// songCount also counts skipped entries, so the 6-second delay applies only to the very
		// first call.
		songCount++;
	}
	
	/// <summary>
	/// Jumps straight to a given index into tracks, cancelling the watcher and any load under way
	/// first.
	/// </summary>
	public void PlayTrack(int track)
	{
		StopAllCoroutines();
		if(currentTrackGO != null)
		{
			currentTrackGO.audio.Stop();
		}
		trackCount = track;
		StartCoroutine(playTrackNow() );
	}
	
	/// <summary>
	/// Uses the same load-and-play steps as playNextTrack, without random selection, the Tracker
	/// event or saving the index.
	/// </summary>
	private IEnumerator playTrackNow()
	{
		yield return new WaitForEndOfFrame();
		
		if(trackCount >= tracks.Length)
		{
			trackCount = 0;
		}
		
		int breakCount = 0;
		
		
		
		if(currentTrackGO)
		{
			Destroy(currentTrackGO);
			currentTrackGO = null;
		}
		yield return new WaitForEndOfFrame();
		Resources.UnloadUnusedAssets();
		yield return new WaitForEndOfFrame();
		if(tracks[trackCount].notInPlaylist == false)
		{
			currentTrack = tracks[trackCount];
			FadeVolume = 1;
			currentTrackGO = Instantiate(Resources.Load(tracks[trackCount].gameObject.name)) as GameObject;
			
			if(MusicPlayer.instance != null)
			{
				MusicPlayer.instance.texture.mainTexture = Resources.Load(tracks[trackCount].gameObject.name + "_art") as Texture2D;
			}
			
			currentTrackAudio =	currentTrackGO.audio;
			
			DontDestroyOnLoad(currentTrackGO);
			currentTrackGO.audio.Play();
			currentRunningTime = currentTrackGO.audio.clip.length;
			StartCoroutine(TrackEnd(currentTrackGO.audio.clip.length) );
			currentTime = 0;
			
			if(MusicPlayer.instance != null)
			{
				MusicPlayer.instance.ChangeTrack();
				
				if(MusicPlayer.instance._state != MusicPlayer.state.Open && banner != null)
				{
					if(songCount == 0)
					{
						banner.Show(currentTrack.trackName,currentTrack.artistName,currentTrack.artName + "_sm", 6);
					}
					else
					{
						banner.Show(currentTrack.trackName,currentTrack.artistName,currentTrack.artName + "_sm", 5);
					}
				}
			}
			else if(banner != null && banner)
			{
				if(songCount == 0)
				{
					banner.Show(currentTrack.trackName,currentTrack.artistName,currentTrack.artName + "_sm", 6);
				}
				else
				{
					banner.Show(currentTrack.trackName,currentTrack.artistName,currentTrack.artName + "_sm", 5);
				}
			}
			lastTrack = trackCount;
			trackCount++;
		}
		else
		{
			trackCount++;
			if(trackCount >= tracks.Length)
			{
				trackCount = 0;
			}
			if(MusicPlayer.instance != null && MusicPlayer.instance.PlayistCount > 0)
			{
				StartCoroutine(playNextTrack() );
			}
		}
		
		songCount++;
	}
}
