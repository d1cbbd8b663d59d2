/*
 * Runs a modal yes/no dialog that slides down over a darkening cover, driven by one reusable
 * HOTween sequence built in Start. Show and ShowOneOption store the targets, refresh the labels
 * and play the sequence forward, and Hide plays it backwards. _state is Closed, Moving or Open, is
 * set by the sequence callbacks and gates the button handlers. TournamentGarageMgr touch is
 * disabled when opening from Closed and enabled again when the rewind reaches the start.
 */
using UnityEngine;
using Holoville.HOTween;
using System.Collections;

public class SwapCarMessageBox : MonoBehaviour
{
	public static SwapCarMessageBox instance;
	
	/// <summary>
	/// Tweened to 1 only to give the start and end callbacks a tween to attach to; its value is not
	/// read here.
	/// </summary>
	public float tempEnd;
	public state _state;
	public enum state {Closed, Moving, Open}
	
	Holoville.HOTween.Sequence sequence;
	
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
	
	public UISprite Cover;
	public UIPanel[] panels;
	
	public GameObject CarButton1;
	public GameObject CarButton2;
	public GameObject CarButton3;
	
	public MenuButton CarMenuButton1;
	public MenuButton CarMenuButton2;
	public MenuButton CarMenuButton3;
	
	public UITable table;
	
	public GameObject bothButtons;
	public GameObject singleButton;
	
	public bool oneOptions;
	
	private void Awake ()
	{
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		// AutoKill(false) keeps the sequence after it completes, so it can be replayed in either
		// direction; Show needs Start to have built it.
		sequence = new Holoville.HOTween.Sequence(new SequenceParms().AutoKill(false));
		
		transform.localPosition = Vector3.up * 1380f;
		
		// Starting the sequence calls updateInfo, and rewinding it to time zero calls setClosed,
		// which is how a hide finishes.
		sequence.Insert( 0f, HOTween.To(this, 0.01f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.Linear).OnStart(updateInfo).OnRewinded( setClosed ) ));
		sequence.Insert( 0.005f,  HOTween.To(transform, 0.85f, new TweenParms().Prop("localPosition",Vector3.zero).Ease(EaseType.Linear)));
		
		sequence.Insert( 0f, HOTween.To(Cover, 0.5f, new TweenParms().Prop("color", new Color(0,0,0,0.8f) ).Ease(EaseType.Linear)));
		
		// Appended at the current duration of 0.855 seconds, so setOpen fires at 0.955 seconds,
		// after both the slide and the cover fade (0 to 0.5 seconds) are done.
		sequence.Insert( sequence.duration, HOTween.To(this, 0.1f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.Linear).OnComplete( setOpen )  ));
  }
	
	void setOpen ()
	{
		_state = state.Open;
	}
	
	void setClosed ()
	{
		_state = state.Closed;
		TournamentGarageMgr.instance.EnableTouch();
	}
	
	public void Show (GameObject yesTarget, GameObject noTarget)
	{
		bothButtons.SetActive(true);
		singleButton.SetActive(false);
		
		YesTarget = yesTarget;
		NoTarget = noTarget;
		updateInfo();

		// From Closed the box opens. From Open it rewinds, and ReShow reopens it once setClosed
		// runs. While Moving, only the targets and texts change.
		if (_state ==  state.Closed)
		{
			TournamentGarageMgr.instance.DisableTouch();
			_state = state.Moving;
			sequence.PlayForward();
		}
		
		if(_state == state.Open)
		{
			_state = state.Moving;
			Hide();
			StartCoroutine( ReShow() );
		}
	  	
		table.repositionNow = true;
	}
	
	public void ShowOneOption (GameObject yesTarget, GameObject noTarget)
	{
		bothButtons.SetActive(false);
		singleButton.SetActive(true);
		
		YesTarget = yesTarget;
		NoTarget = noTarget;
		updateInfo();

		if (_state ==  state.Closed)
		{
			TournamentGarageMgr.instance.DisableTouch();
			_state = state.Moving;
			sequence.PlayForward();
		}
		
		if(_state == state.Open)
		{
			_state = state.Moving;
			Hide();
			StartCoroutine( ReShow() );
		}
	  	
		table.repositionNow = true;
	}

	public void Hide ()
	{
		if(sequence != null)
		{
			sequence.PlayBackwards();
		}
	}

	IEnumerator ReShow ()
	{
		while(_state != state.Closed)
			yield return null;

		Show(YesTarget, NoTarget);
	}
	
	public void updateInfo()
	{
		MessageText.text = Message;
		NoButton.text = NoButtonText;
		YesButton.text = YesButtonText;
		
		NoButton2.text = NoButtonText;
		YesButton2.text = YesButtonText;
		YesButton2_1.text = YesButtonText;
		YesButton2_2.text = YesButtonText;
		
		table.repositionNow = true;
	}
	
	public void Yes()
	{
		// Clicks count only when the box is fully open, so a click during the slide does nothing.
		if(_state != state.Open )
			return;
		
		print("Yes");
		
	 	ChallengeMgr.instance._ChallengeCardMgr.tempGO = null;
	 	ChallengeMgr.instance._ChallengeCardMgr.tempCard = null;
		_state = state.Moving;

		Hide();
		
		

		if(string.IsNullOrEmpty(YesFunction))
			return;
		
		if(YesTarget == null)
			YesTarget = this.gameObject;

		// Calls the named method on the target, or on this object when no target was given, and
		// passes the dialog object; DontRequireReceiver means a missing method raises no error.
		YesTarget.SendMessage(YesFunction, this.gameObject, SendMessageOptions.DontRequireReceiver );
	}
	
	public void No()
	{
		if(_state != state.Open )
			return;
		print("No");
		Hide();
		
		if(string.IsNullOrEmpty(NoFunction))
			return;
		
		if(NoTarget == null)
			NoTarget = this.gameObject;

		NoTarget.SendMessage(NoFunction, this.gameObject, SendMessageOptions.DontRequireReceiver );
	}
	
	/// <summary>
	/// Car buttons use indices 0, 1 and 2 and switch the car only when the box is open, but Hide
	/// runs in any state.
	/// </summary>
	void Car1 ()
	{
		if(_state == state.Open )
		{
			ChallengeMgr.instance.ChangeCar( 0 );
		}
		
		Hide();
	}
	
	void Car2 ()
	{
		if(_state == state.Open )
		{
			ChallengeMgr.instance.ChangeCar( 1 );
		}
		
		Hide();
	}
	
	void Car3 ()
	{
		if(_state == state.Open )
		{
			ChallengeMgr.instance.ChangeCar( 2 );
		}
		
		Hide();
	}		
}
