/*
 * Runs the rematch dialog: a panel that drops in from above and offers yes/no, single-option,
 * watch-video, golden-ball and car choices. Awake publishes the component through the static
 * instance. Start registers the video ad callbacks and builds the slide sequence. The Show
 * variants fill the labels and store the reply targets, and each choice acts only while _state is
 * Open, then hides the panel. A rematch comes either from a finished video ad or, after a short
 * delay, from spending golden balls.
 */
using UnityEngine;
using System.Collections;

using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

public class RematchMessageBox : MonoBehaviour {

    public static RematchMessageBox instance;

    public GameObject   go;
    public enum state {Closed, Moving, Open}
    public float          tempEnd;
    public state _state;
    Sequence          sequence;

    public UILabel MessageText;
    public string Message;

    public UILabel NoButton;
    public UILabel YesButton;

    public UILabel NoButton2;
    public UILabel YesButton2;
    public UILabel YesButton2_1;
    public UILabel YesButton2_2;

    public string NoButtonText;
    public string YesButtonText;

    GameObject NoTarget;
    GameObject YesTarget;

    public string NoFunction;
    public string YesFunction;

    public UIColorAnimator Cover;

    public UIPanel[] panels;

    public GameObject CarButton1, CarButton2, CarButton3;

    public MenuButton CarMenuButton1, CarMenuButton2, CarMenuButton3;

    public UITable table;
    public UILabel MainMessageLabel;

    public GameObject bothButtons;
    public GameObject singleButton;
    public bool oneOptions;

    void OnDestroy()
    {
        instance = null;
    }

    void Awake()
    {
        // The static instance points at the latest awakened box and is cleared again in OnDestroy.
        instance = this;

        
    }

	void Start ()
	{
        bool videoAvailable = false;

        // Video counts as available if either ad zone has a video; only when both zones report
        // none is the first car button disabled and relabelled.
        if (AdColony.IsVideoAvailable(AdColonyBasic.instance.zoneId1))
            videoAvailable = true;
        if (AdColony.IsVideoAvailable(AdColonyBasic.instance.zoneId2))
            videoAvailable = true;

        AdColony.OnVideoStarted  = new AdColony.VideoStartedDelegate(OnVideoStarted);
        AdColony.OnVideoFinished = new AdColony.VideoFinishedDelegate(OnVideoFinished);
        if (!videoAvailable)
        {
            CarMenuButton1.Disable();
            CarMenuButton1.label.text = Language.Get("NO_VIDEO","MAIN_MENU");
        }
        sequence = new Sequence(new SequenceParms().AutoKill(false));
		
        // The panel starts 1380 units above its rest position. The slide takes 0.85 s starting at
        // 0.005 s, and setOpen fires after the 0.1 s callback tween, at about 0.955 s.
        transform.localPosition = Vector3.up*1380;
		
		sequence.Insert(			0f		                    , HOTween.To(this, 0.01f, new TweenParms().Prop("tempEnd", 1  ).Ease(EaseType.EaseInOutExpo ).OnStart(updateInfo ).OnRewinded(setClosed)));
		sequence.Insert(			0.005f		                , HOTween.To(transform, 0.85f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInOutExpo)));
		sequence.Insert(     		sequence.duration		    , HOTween.To(this, 0.1f, new TweenParms().Prop("tempEnd", 1  ).Ease(EaseType.EaseInOutExpo).OnComplete(setOpen)));
	}

    void         setOpen     ()
	{
		_state = state.Open;
	}
	void         setClosed   ()
	{
		_state = state.Closed;
	}

    public void         Show        (GameObject yesTarget, GameObject noTarget)
    {
        // Show and ShowOneOption differ only in which button group is active. ReShow reads that
        // choice back from singleButton to repeat the right variant.
        bothButtons.SetActive(true);
        singleButton.SetActive(false);

        YesTarget = yesTarget;
        NoTarget = noTarget;

        updateInfo();

        if (_state == state.Closed)
        {
            _state = state.Moving;
            sequence.PlayForward();
        }
        // This branch is reached only when the box was already Open, since the Closed branch sets
        // Moving. It rewinds the panel, and ReShow replays it with the new text once setClosed
        // runs.
        if (_state == state.Open)
        {
            _state = state.Moving;
            Hide();
            StartCoroutine(ReShow());
        }
        table.repositionNow = true;
    }

    public void         ShowOneOption(GameObject yesTarget, GameObject noTarget)
    {
        bothButtons.SetActive(false);
        singleButton.SetActive(true);
    
        YesTarget = yesTarget;
        NoTarget = noTarget;

        updateInfo();

        if (_state == state.Closed)
        {
            _state = state.Moving;
            sequence.PlayForward();
        }
        if (_state == state.Open)
        {
            _state = state.Moving;
            Hide();
            StartCoroutine(ReShow());
        }
        table.repositionNow = true;
    }
    public void         Hide        ()
	{
        DDebugger.LogError("Hide");
        if(sequence != null)
		    sequence.PlayBackwards ();

        
	}

	/// <summary>
	/// Polls once per frame until the rewind callback sets Closed, then shows again with the stored
	/// targets.
	/// </summary>
	IEnumerator         ReShow       ()
	{
		while( _state != state.Closed )
		{
			yield return null;
		}
		
        if (singleButton.activeSelf) ShowOneOption(YesTarget, NoTarget); else Show(YesTarget, NoTarget);
    }

	public void 		updateInfo  ()
	{
        // One button text feeds several labels, so both button layouts always show the same Yes
        // and No wording.
        MessageText.text = Message;
        NoButton.text    = NoButtonText;
        YesButton.text   = YesButtonText;
        NoButton2.text   = NoButtonText;
        YesButton2.text  = YesButtonText;
        YesButton2_1.text = YesButtonText;
        YesButton2_2.text = YesButtonText;

        table.repositionNow = true;
	}

    public void Yes()
    {
        // Yes and No act only on a fully open box, so a press during the slide is ignored. _state
        // is set to Moving at once, so a second press in the same moment does nothing.
        if (_state != state.Open)
            return;

        print("Yes");

        _state = state.Moving;
        Hide();

        // With no function name configured, the answer only closes the box.
        if (string.IsNullOrEmpty(YesFunction))
        {
            return;
        }
       
        if (YesTarget == null)
        {
            YesTarget = gameObject;
        }

        // A missing target falls back to this object. The box's own GameObject is passed as the
        // argument, and DontRequireReceiver keeps a target without that method from raising an
        // error.
        YesTarget.SendMessage(YesFunction, gameObject, SendMessageOptions.DontRequireReceiver);
        
    }

    public void No()
    {
        if (_state != state.Open)
            return;

        print("No");
        _state = state.Moving;
        Hide();

        if (string.IsNullOrEmpty(NoFunction))
        {
            return;
        }

        if (NoTarget == null)
        {
            NoTarget = gameObject;
        }

        NoTarget.SendMessage(NoFunction, gameObject, SendMessageOptions.DontRequireReceiver);
    }

    void OnVideoStarted()
    {
        DDebugger.Log("On Video Started");
        MusicMgr.instance.adVolumeTarget = 0;
    }

    void OnVideoFinished(bool ad_was_shown)
    {
        DDebugger.Log("On Video Finished, and Ad was shown: " + ad_was_shown);
        // A rematch starts only when the ad reports it was shown. Music volume is restored in both
        // cases, undoing OnVideoStarted.
        if (ad_was_shown)
        {
            MatchMgr.instance.Rematch();
            
        }
        else
        {
            DDebugger.LogError("VIDEO FAILED");
        }

        MusicMgr.instance.adVolumeTarget = 1;
    }

    void WatchVideo()
    {
        // The box stays open here and no rematch is started directly; that waits for
        // OnVideoFinished.
        if (_state != state.Open)
            return;
        DDebugger.Log("WatchVideo");
        if (AdColonyBasic.instance)
        {
            DDebugger.Log("AdColony.IsVideoAvailable zoneId1 " + AdColony.IsVideoAvailable(AdColonyBasic.instance.zoneId1));
            DDebugger.Log("AdColony.IsVideoAvailable zoneId2 " + AdColony.IsVideoAvailable(AdColonyBasic.instance.zoneId2));
            // zoneId2 is preferred whenever it has a video; otherwise zoneId1 is tried, even
            // without an availability check.
            if (AdColony.IsVideoAvailable(AdColonyBasic.instance.zoneId2))
            {
                AdColony.ShowVideoAd(AdColonyBasic.instance.zoneId2);
            }
            else
            {
                AdColony.ShowVideoAd(AdColonyBasic.instance.zoneId1);
            }

            AdColonyBasic.instance.videoComplete = false;
        }
    }

    void UseGoldenBalls()
    {
        if (_state != state.Open)
            return;
        _state = state.Moving;

        // The cost is RemoteSettings.RematchCost balls. Below it, the store opens instead.
        if(CashMgr.getTotalBalls() < RemoteSettings.RematchCost)
        {
            Store.instance.ShowStore(1);
            Hide();
            return;
        }

        DDebugger.LogError("UseGoldenBalls");
        Hide();
        


        CashMgr.spendBalls(RemoteSettings.RematchCost);
        CashButton.instance.ChangeTotalCash(false, false, true, false, 0);
        StartCoroutine(WaitAndUseGoldenBalls());
    }

    IEnumerator WaitAndUseGoldenBalls()
    {
        // The half-second wait gives the hide animation time to run before the rematch starts.
        yield return new WaitForSeconds(.5f);
        MatchMgr.instance.Rematch();
    }

	/// <summary>
	/// The car is changed only when the box is open, but Hide runs in every state and _state is not
	/// set to Moving here.
	/// </summary>
	void Car3() {
		if(_state == state.Open)
		{
			ChallengeMgr.instance.ChangeCar(2);
		
		}
        Hide();
        
    }
}
