/*
 * Slides a now-playing banner (track title, artist and art sprite) into view, holds it open, then
 * slides it back out, all driven by one reusable HOTween sequence. Show stores the new text, waits
 * its delay and plays the sequence forward. The tween callbacks make the camera and panel visible
 * on start, mark the banner open on completion and start a three-second timer that plays it
 * backwards. Rewinding to the start hides the camera and panel and marks the banner closed. A show
 * that arrives while the banner is open first hides it, then replays it once the rewind has
 * finished.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class MusicBanner : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake to the latest instance so other code can reach the banner without holding a
	/// reference.
	/// </summary>
	public static MusicBanner instance;
	/// <summary>
	/// Closed is set by the resets and by rewinding to the start, Open only when the forward play
	/// completes, and Moving by Show while a tween is under way.
	/// </summary>
	public enum state {Closed,Moving,Open};
	public Transform BannerTransform;
	public Transform TopTransform;
	public Transform BottomTransform;
	public Transform LeftTransform;
	public Transform LeftTransformHook;
	
	private Sequence sequence;
	public GameObject AlbumArt;
	public UILabel Title_Lable;
	public UILabel Band_Lable;
	public UISprite artSprite;
	public string Title;
	public string Band;
	public state _state;
	public Camera cam;
	public UIPanel panel;
	private string artSpriteName = "";
	public bool hidden = false;

	// Use this for initialization
	void Awake () 
	{
		instance = this;	
		cam.enabled = false;
		panel.enabled = false;
		// The object survives scene loads, which is why OnLevelWasLoaded rebuilds the sequence and
		// puts the edge pieces back at their closed positions.
		DontDestroyOnLoad(gameObject);
		
		// AutoKill(false) keeps the sequence alive after it finishes, so it can be played forward
		// and backward again and again.
		sequence = new Sequence(new SequenceParms().AutoKill(false));
		_state = state.Closed;
		
		TopTransform.localPosition = (Vector3.up * 45);
		BottomTransform.localPosition = (Vector3.down * 45);
		LeftTransform.localPosition = new Vector3(-240,180,0);
		
		// The top piece moves from y=45 to y=-45 over 0.75 s. Its OnStart refreshes the labels,
		// and its OnRewinded calls setClosed once a backward play reaches the start.
		sequence.Insert(0.0f, HOTween.To(TopTransform.transform, 0.75f, new TweenParms().Prop("localPosition", new Vector3(0,-45,0)).Ease(EaseType.EaseInOutExpo).OnStart( updateInfo ).OnRewinded(setClosed)));
		sequence.Insert(0.0f, HOTween.To(BottomTransform.transform, 0.75f, new TweenParms().Prop("localPosition", new Vector3(0,45,0)).Ease(EaseType.EaseInOutExpo)));
		sequence.Insert(0.0f, HOTween.To(LeftTransform.transform, 0.75f, new TweenParms().Prop("localPosition", new Vector3(240,180,0)).Ease(EaseType.EaseInOutExpo)));
		sequence.Insert(0.0f, HOTween.To(transform, 0.75f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInOutExpo).OnStart(makeVis).OnRewinded(updateInfo )));
		// The labels fade to white from 0.26 s to 0.76 s, so the sequence ends at 0.76 s and the
		// Band label's OnComplete is what marks the banner open.
		sequence.Insert(0.26f, HOTween.To(Title_Lable, 0.5f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo)));
		sequence.Insert(0.26f, HOTween.To(Band_Lable, 0.5f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo).OnComplete(setOpen) ));
		OnLevelWasLoaded();
	}
	void OnLevelWasLoaded()
	{
		sequence = new Sequence(new SequenceParms().AutoKill(false));
		_state = state.Closed;
		
		TopTransform.localPosition = (Vector3.up * 45);
		BottomTransform.localPosition = (Vector3.down * 45);
		LeftTransform.localPosition = new Vector3(-240,180,0);
		
		sequence.Insert(0.0f, HOTween.To(TopTransform.transform, 0.75f, new TweenParms().Prop("localPosition", new Vector3(0,-45,0)).Ease(EaseType.EaseInOutExpo).OnStart( updateInfo ).OnRewinded(setClosed)));
		sequence.Insert(0.0f, HOTween.To(BottomTransform.transform, 0.75f, new TweenParms().Prop("localPosition", new Vector3(0,45,0)).Ease(EaseType.EaseInOutExpo)));
		sequence.Insert(0.0f, HOTween.To(LeftTransform.transform, 0.75f, new TweenParms().Prop("localPosition", new Vector3(240,180,0)).Ease(EaseType.EaseInOutExpo)));
		sequence.Insert(0.0f, HOTween.To(transform, 0.75f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInOutExpo).OnStart(makeVis).OnRewinded(updateInfo )));
		sequence.Insert(0.26f, HOTween.To(Title_Lable, 0.5f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo)));
		sequence.Insert(0.26f, HOTween.To(Band_Lable, 0.5f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo).OnComplete(setOpen) ));
	}
	
	private void makeVis()
	{
		cam.enabled = true;
		panel.enabled = true;
	}
	
	private void setOpen()
	{
		_state = state.Open;
		// Auto-close: after three seconds open, Hide plays the sequence backwards.
		StartCoroutine(CloseAfter(3f * 1));
	}
	
	private void setClosed()
	{
		cam.enabled = false;
		panel.enabled = false;
		_state = state.Closed;
	}
	
	public void Show(string title, string band, string sprite, float delay)
	{
		// While the music card is open the request is dropped entirely; not even the text is
		// stored.
		if(MusicCard.instance && MusicCard.instance.Open)
		{
			return;
		}
		print("MUSIC BANNER Show");
		StartCoroutine( showWithDelay(title, band, sprite, delay));
	}
	
	IEnumerator showWithDelay(string title, string band, string sprite, float delay)
	{
		yield return new WaitForSeconds(delay);
		print("MUSIC BANNER showWithDelay");
		makeVis();
		// Cancels a pending auto-close timer so it cannot hide a banner that has just been
		// re-shown.
		StopAllCoroutines();
		Title = title;
		Band = band;
		artSpriteName = sprite;
		
		// From Closed the text is applied at once and the slide-in starts. If the state is Moving,
		// neither branch runs: only the stored text changes, and it reaches the labels when a
		// tween start or rewind next calls updateInfo.
		if(_state == state.Closed)
		{
			updateInfo();
			_state = state.Moving;
			sequence.PlayForward();
		}
		
		// The first branch sets Moving, so this branch runs only if the banner was already Open.
		// It rewinds the banner, and ReShow replays it with the stored text.
		if(_state == state.Open)
		{
			_state = state.Moving;
			Hide();
			StartCoroutine(ReShow() );
		}
	}
	public void Show()
	{
		Debug.LogError("MUSIC BANNER Show");
		makeVis();
		StopAllCoroutines();
		if(_state == state.Closed)
		{
			updateInfo();
			_state = state.Moving;
			sequence.PlayForward();
		}
		
		if(_state == state.Open)
		{
			_state = state.Moving;
			Hide();
			StartCoroutine(ReShow() );
		}
	}
	
	public void Hide()
	{
		Debug.LogError("HIDE BANNER Hide");
		sequence.PlayBackwards();
	}
	 
	IEnumerator ReShow()
	{
		// Polls once per frame until the rewind's setClosed callback has run.
		while(_state != state.Closed)
		{
			yield return null;
		}
		
		Show();
	}
	
	IEnumerator CloseAfter(float time)
	{
		Debug.LogError("HIDE BANNER AFTER");
		yield return new WaitForSeconds(time);
		Hide();
	}
	
	void updateInfo()
	{
		Title_Lable.text = Title;
		Band_Lable.text = Band;
		artSprite.spriteName = artSpriteName;
	}
	
	IEnumerator waitAndHide(float delay)
	{
		yield return new WaitForSeconds(delay);
		hidden = true;
	}
	
	public void SetBannerBottem()
	{
		// Reparenting is refused unless the banner is closed, so it never jumps to another edge
		// mid-animation.
		if(_state ==state.Closed)
		{
			BannerTransform.parent = BottomTransform;
			BannerTransform.localPosition = Vector3.zero;
		}
	}
	
	public void SetBannerLeft()
	{
		if(_state ==state.Closed)
		{
			BannerTransform.parent = LeftTransformHook;
			BannerTransform.localPosition = Vector3.zero;
		}
	}
}
