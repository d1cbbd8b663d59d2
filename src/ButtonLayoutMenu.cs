/*
 * Slides a button-layout editing panel in and out with HOTween sequences and tracks its
 * Closed/Moving/Open state. Show first reloads the saved button layouts. In single-player it plays
 * one shared sequence that moves this transform from 680 units up to the origin; in two-player
 * mode separate sequences move each player's panel. Open is set only by a sequence's completion
 * callback, which also turns on EditMode for the matching buttons. Done saves the layouts and
 * Cancel reloads them, and both clear InputMgr's editing flag and hide the panel, but only while
 * Open.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class ButtonLayoutMenu : MonoBehaviour {
	
	public bool Editing;
		
	public ResizableButton[] button;

	public ResizableButton[] buttonP1;	
	public ResizableButton[] buttonP2;	

	
	public InputTouchSinglePlayer _InputTouchSinglePlayer;
	public InputTouchMultiplayer _InputTouchMultiplayer;	
	
	/// <summary>
	/// Show moves Closed to Moving, a completion callback moves Moving to Open, and only a rewind
	/// back to a sequence's start sets Closed.
	/// </summary>
	public enum state{Closed,Moving,Open};
	private bool _active;
		
	/// <summary>
	/// Tweened only as a dummy target, so tweens on it act as timing slots that carry callbacks;
	/// its value is not read in this class.
	/// </summary>
	public float tempEnd;
	
	public state _state;
	
	/// <summary>
	/// Built with AutoKill(false) so the sequences survive finishing and Hide can play them
	/// backwards.
	/// </summary>
	Sequence	sequence;
	Sequence	sequenceP1;	
	Sequence	sequenceP2;	
	
	public Transform mainTransP1;
	public Transform mainTransP2;
	
	void SetDefaults()
	{
		
		if(_state == state.Open) {
			if(_InputTouchSinglePlayer) _InputTouchSinglePlayer.restoreDefaults();
			if(_InputTouchMultiplayer) _InputTouchMultiplayer.restoreDefaults();			
			
			print("RestoreDefaults");	
		}
	}
	
	void Done()
	{
		if(_state == state.Open) {
			if(_InputTouchSinglePlayer) _InputTouchSinglePlayer.saveButtons();
			if(_InputTouchMultiplayer) _InputTouchMultiplayer.saveButtons();
			
			Hide();
			InputMgr.instance.Editing=false;

			print("Done");
		}
	}

	void Cancel()
	{
		if(_state == state.Open) {
			InputMgr.instance.Editing=false;		

			if(_InputTouchSinglePlayer) _InputTouchSinglePlayer.loadButtons();
			if(_InputTouchMultiplayer) _InputTouchMultiplayer.loadButtons();
			
			Hide();
			print("Hide");
		}
	}
	
	void Start () {
		// Show calls Start again, so each time a closed panel is shown the sequence is rebuilt and
		// the panel is reset to 680 units up.
		InputMgr.instance = GameObject.FindGameObjectWithTag("InputMgr").GetComponent<InputMgr>();
	
		// Only the single-player path builds the shared sequence; two-player mode slides each
		// player's panel with its own sequence.
		if(!_InputTouchMultiplayer) {
			
			sequence = new Sequence(new SequenceParms().AutoKill(false));
			
			transform.localPosition = Vector3.up * 680;
		
			// This 0.01s tween at time 0 carries OnRewinded, so reversing all the way to the start
			// marks the panel Closed.
			sequence.Insert(0, HOTween.To(this, 0.01f, new TweenParms()
			                              .Prop ("tempEnd", 1)
			                              .Ease(EaseType.EaseInOutExpo)
			                              .OnStart( 		delegate { updateInfo(); })
								          .OnRewinded( 		delegate { setClosed();  })
			                              ));
			
			// The slide starts 0.75s in and runs 0.85s, so the panel reaches the origin at 1.6s.
			sequence.Insert(0.75f, HOTween.To(transform, 0.85f, new TweenParms()
			                                  .Prop("localPosition", Vector3.up*0)
												  .Ease(EaseType.EaseInOutExpo)
			                                  ));
			
			// Inserted at the current duration of 1.6s, so setOpen fires at about 1.7s, after the
			// slide has landed.
			sequence.Insert(sequence.duration, HOTween.To(this, 0.1f, new TweenParms()
			                                              .Prop ("tempEnd", 1)
			                                              .Ease(EaseType.EaseInOutExpo)
			                                              .OnComplete( 		delegate { setOpen();  	})
			                                              ));
		} else {
			// In two-player mode, P1's panel is parked 500 up and P2's 500 down until showP1 and
			// showP2 slide them to the origin.
			mainTransP1.localPosition = Vector3.up * 500;	
			mainTransP2.localPosition = Vector3.down * 500;	
		}
	}
	
	void setOpen() {
		_state = state.Open;
		
		foreach (ResizableButton b in button)
		{	
			b.EditMode = true;
		}
					}
	
	void setOpenP1() {
		_state = state.Open;
		
		foreach (ResizableButton b in buttonP1)
		{	
			b.EditMode = true;
		}
	}	
	
	void setOpenP2() {
		_state = state.Open;
		

		
		foreach (ResizableButton b in buttonP2)
		{	
			b.EditMode = true;
		}		
	}	
	
	void setClosed()
	{
		_state = state.Closed;
		
	}
	
	public void Show(){
		
		if(_InputTouchSinglePlayer) _InputTouchSinglePlayer.loadButtons();
		if(_InputTouchMultiplayer) _InputTouchMultiplayer.loadButtons();
		
		if(_state == state.Closed) {
		
			_state = state.Moving;
			Start();	
		
			if(!_InputTouchMultiplayer) {
				sequence.PlayForward();
			} else {
				
				DDebugger.LogError("LOG");
				
				sequenceP1.Play();
				sequenceP2.Play();
			}
		}
		
		// An already open panel is marked Moving and played backwards. ReShow then waits for the
		// rewind to set Closed and calls Show again, which reloads the layouts and replays the
		// slide.
		if(_state == state.Open) {
			
			_state = state.Moving;
			Hide();
			StartCoroutine(ReShow());
		}
	
	
				
	}
	
	public void showP1(){
		
		// A new sequence is built on each call with the same timing as single-player: the slide
		// runs from 0.75s to 1.6s and setOpenP1 fires at about 1.7s.
		sequenceP1 = new Sequence(new SequenceParms().AutoKill(false));
		
	
			sequenceP1.Insert(0, HOTween.To(this, 0.01f, new TweenParms()
			                                .Prop ("tempEnd", 1)
			                                .Ease(EaseType.EaseInOutExpo)
			                                .OnStart( 		delegate { updateInfo(); })
			                                .OnRewinded( 		delegate { setClosed();  })
			                                ));
			
			sequenceP1.Insert(0.75f, HOTween.To(mainTransP1, 0.85f, new TweenParms()
			                                    .Prop("localPosition", Vector3.up*0)
			                                    .Ease(EaseType.EaseOutExpo)
			                                    ));
			
			sequenceP1.Insert(sequenceP1.duration, HOTween.To(this, 0.1f, new TweenParms()
			                                                  .Prop ("tempEnd", 1)
			                                                  .Ease(EaseType.EaseInOutExpo)
			                                                  .OnComplete( 		delegate { setOpenP1();  	})
			                                                  ));
		
		sequenceP1.Play();
	}
	
	public void showP2(){
		
		// There is no zero-time tween with OnRewinded here, so rewinding this sequence does not
		// set Closed.
		sequenceP2 = new Sequence(new SequenceParms().AutoKill(false));
		

			sequenceP2.Insert(0.75f, HOTween.To(mainTransP2, 0.85f, new TweenParms()
			                                    .Prop("localPosition", Vector3.up*0)
			                                    .Ease(EaseType.EaseOutExpo)
			                                    ));
			
			sequenceP2.Insert(sequenceP2.duration, HOTween.To(this, 0.1f, new TweenParms()
			                                                  .Prop ("tempEnd", 1)
			                                                  .Ease(EaseType.EaseInOutExpo)
			                                                  .OnComplete( 		delegate { setOpenP2();  	})
			                                                  ));
		sequenceP2.Play();
	}
	
	public void Hide(){
		
		// EditMode is turned off before the reverse plays, so buttons stop being editable as the
		// panel leaves.
		foreach (ResizableButton b in button)
		{	
			b.EditMode = false;
		}
		
		if(!_InputTouchMultiplayer) {
			sequence.PlayBackwards();
		} else {
			foreach (ResizableButton b in buttonP1) b.EditMode = false;
			foreach (ResizableButton b in buttonP2) b.EditMode = false;
			// The null checks are needed because these sequences exist only after showP1 or showP2
			// has run.
			if(sequenceP1 != null) sequenceP1.PlayBackwards();
			if(sequenceP2 != null) sequenceP2.PlayBackwards();
		}
	}
	
	IEnumerator ReShow(){
		
		// Polls once per frame until a rewind callback sets Closed.
		while(_state != state.Closed){
			
			yield return null;
			
		}	
		
		Show();
	}
	

	
	/// <summary>
	/// Runs from the first tween's OnStart and has an empty body.
	/// </summary>
	public void updateInfo() {
		
	}
}
