/*
 * Slides a tournament tab window in from the right and back out with HOTween, while a hooked list
 * transform is tweened to its origin. Show and Hide share one sequence field, and each kills any
 * earlier run before building a new one. Dragging stays off until Show's hook tween calls Done,
 * which enables it and recenters on the next tournament. Hide's hook tween ends in CloseDone.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins.Core;

public class TournamentTabMgr : MonoBehaviour 
{	
	public TournamentTab[] TournamentTabs;
	private Transform thisTrans;
	
	public Transform hookTrans;
	
	public Sequence sequence;
	
	public UICenterOnChild _UICenterOnChild;
	public UIDraggablePanel _UIDraggablePanel;
	
	public UIPanel panel;
	
	void Start () 
	{
		// Dragging stays off until Done runs at the end of the first Show.
		_UIDraggablePanel.enabled = false;
		
		thisTrans = transform;
		thisTrans.localPosition = Vector3.right * 1500;
	}
	
	public void Hide(Tournament _Tournament)
	{
		SpringPanel _SpringPanel = hookTrans.gameObject.GetComponent<SpringPanel>();
		if(_SpringPanel != null)
		{
			print("Destroy P");
			Destroy(_SpringPanel);
		}
		
		_UIDraggablePanel.enabled = false;
		
		MenuSounds.instance.SwapMenuBack.Play();
		
		bool Use = true;
		
		Debug.Log("TournamentTabs.Length " + TournamentTabs.Length);
		
		// Tabs before the one matching _Tournament get Hide(true), tabs after it get Hide(false),
		// and the matching tab itself is skipped. For example, with three tabs and a match at
		// index 1, tab 0 gets true and tab 2 gets false.
		for(int a = 0 ; a < TournamentTabs.Length ; a++)
		{
			if(_Tournament == TournamentTabs[a]._Tournament)
				Use = false;
			else
				TournamentTabs[a].Hide(Use);
		}
	}
	
	public void Show()
	{
		thisTrans.localPosition = Vector3.right * 1500;
		
		if(sequence != null) sequence.Kill();
			
			MenuSounds.instance.SwapMenuBack.Play();
		
			sequence = new Sequence(new SequenceParms().AutoKill(true));
		
			float SpeedMulti = 0.4f;
		
			//main window!
			sequence.Insert(0.5f, HOTween.To(	thisTrans, 0.6f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutExpo)));
		
			// recenterNumber is set before the tween starts, so it is already in place when Done
			// raises ReCenterNow.
			_UICenterOnChild.recenterNumber = TournamentMgr.instance.NextTournament;
			sequence.Insert(0.5f, HOTween.To(	hookTrans, SpeedMulti, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.Linear)
			                              	.OnComplete(Done)));
		
		sequence.Play();
	
	}
	
	public void Hide()
	{
		
		SpringPanel _SpringPanel = hookTrans.gameObject.GetComponent<SpringPanel>();
		if(_SpringPanel != null)
		{
			print("Destroy P");
			Destroy(_SpringPanel);
		}
		
		_UIDraggablePanel.enabled = false;
		
		if(sequence != null) sequence.Kill();
		
			MenuSounds.instance.SwapMenuBack.Play();
		
			sequence = new Sequence(new SequenceParms().AutoKill(true));
		
			//main window!
			sequence.Insert(0.01f, HOTween.To(	thisTrans, 0.6f, new TweenParms().Prop("localPosition", Vector3.right * 2500).Ease(EaseType.EaseInExpo)));
		
			sequence.Insert(0.01f, HOTween.To(	hookTrans, 0.6f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInExpo)
			                                      .OnComplete(CloseDone)));
		
		sequence.Play();
	
	}
	
	void Done()
	{
		_UIDraggablePanel.enabled = true;
		_UICenterOnChild.ReCenterNow = true;
	}
	
	void CloseDone()
	{
		panel.clipRange = Vector4.zero;
	}
	
	
}
