/*
 * Slides a ball indicator into view and back with one reusable HOTween sequence, and lights a
 * warning glow once the ring sprite's fill drops below a quarter. Show resets the visuals and
 * plays the sequence forward from Closed; from Open it hides first, and a coroutine waits for the
 * rewind callback to set Closed before showing again. Sequence callbacks and Show drive _state,
 * and Update polls the fill every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class BallTimer : MonoBehaviour
{
    /// <summary>
    /// Closed is set only when the sequence rewinds to its start, Open only when it completes
    /// forward, and Moving by Show in between.
    /// </summary>
    public enum state
    {
        Closed,
        Moving,
        Open,
    }
    
    public static BallTimer instance;
	public UISprite RingSprite;
	public UISprite ballSprite;
	public UISprite glowSprite;
	public Light _light;
    
	public float tempEnd;
	public state _state;
    private Transform thisTransform;
    private Holoville.HOTween.Sequence sequence;
    
    void Awake()
    {
        thisTransform = transform;
        instance = this;
        _light.enabled = false;
        RingSprite.fillAmount = 1;
    }
    
    void OnDestroy()
    {
        instance = null;
    }
    
	private bool warningShown = false;
    
    void Update()
    {
        // Below a quarter fill the warning fires once per Show; at a quarter or more the light is
        // switched off every frame.
        if (RingSprite.fillAmount < 0.25f)
        {
            if (!warningShown)
            {
                ShowWarning();
            }
        }
        else
        {
            _light.enabled = false;
        }
    }
    
	// Use this for initialization
	void Start()
	{
        sequence = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms().AutoKill(false));
        _light.intensity = 0;
		thisTransform.localPosition = Vector3.up * 180;
        glowSprite.color = Color.clear;
		// These short tempEnd tweens mark the ends of the timeline: rewinding past the first fires
		// setClosed, finishing the last fires setOpen.
		sequence.Insert(0.0f, Holoville.HOTween.HOTween.To(this,0.01f,
		                                       new Holoville.HOTween.TweenParms().Prop("tempEnd", 1).Ease(Holoville.HOTween.EaseType.EaseInOutExpo)
                                               .OnStart(new Holoville.HOTween.Core.TweenDelegate.TweenCallback(updateInfo))
                                               .OnRewinded(new Holoville.HOTween.Core.TweenDelegate.TweenCallback(setClosed))));
		sequence.Insert(0.0f, Holoville.HOTween.HOTween.To(thisTransform,0.85f,
		                                       new Holoville.HOTween.TweenParms().Prop("localPosition", Vector3.zero)
                                               .Ease(Holoville.HOTween.EaseType.EaseInOutExpo)));
		
		// Inserted at the current duration, 0.85, so a full forward run lasts about 0.95 seconds
		// before Open is set.
		sequence.Insert(sequence.duration, Holoville.HOTween.HOTween.To(this,0.10f,
		                                       new Holoville.HOTween.TweenParms().Prop("tempEnd", 1).Ease(Holoville.HOTween.EaseType.EaseInOutExpo)
                                               .OnComplete(new Holoville.HOTween.Core.TweenDelegate.TweenCallback(setOpen))));		
	}

    
    private void setOpen()
    {
        _state = state.Open;
    }
    
    private void setClosed()
    {
        _state = state.Closed;
    }
    
    private void ShowWarning()
    {
        DDebugger.LogError("ShowWarning");
        // Set first so Update does not restart the fades on later frames while the fill stays low.
        warningShown = true;
        _light.intensity = 0;
        Holoville.HOTween.HOTween.To(glowSprite, 0.2f, new Holoville.HOTween.TweenParms().Prop("color", Color.white).Ease(Holoville.HOTween.EaseType.EaseInOutExpo));
        Holoville.HOTween.HOTween.To(_light, 0.2f, new Holoville.HOTween.TweenParms().Prop("intensity", 6).Ease(Holoville.HOTween.EaseType.EaseInOutExpo));
        _light.enabled = true;
    }    
    
    
    public void Show(bool goldenBall)
    {
        _light.intensity = 0;        
        RingSprite.fillAmount = 1;
        warningShown = false;
        if (goldenBall)
        {
            ballSprite.spriteName = "goldenBall";
        }
        else
        {
            ballSprite.spriteName = "2xBall";
        }
        glowSprite.color = Color.clear;
        
    	// The Closed branch sets Moving, so the Open check below cannot also run; a call while
    	// already Moving only resets the visuals.
    	if (_state == state.Closed)
		{
			_state = state.Moving;
			sequence.PlayForward();
    	}
    	
    	if (_state == state.Open)
		{
            _state = state.Moving;
			Hide();
			StartCoroutine(ReShow(goldenBall));
		}        
    }
    
    public void Hide()
    {
        sequence.PlayBackwards();
        Holoville.HOTween.HOTween.To(_light, 0.5f, new Holoville.HOTween.TweenParms().Prop("intensity", 0).Ease(Holoville.HOTween.EaseType.EaseInOutExpo).Delay(0.2f));
    }
    
	IEnumerator ReShow(bool goldenBall) 
	{
		while(_state != state.Closed)
		{
			yield return null;
		}
		Show(goldenBall);
	}
    
    public void updateInfo()
    {
    }
}
