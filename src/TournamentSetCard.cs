/*
 * Animates one tournament-set card between closed and open and tracks the phase in _state. Show
 * opens a closed card through ShowStart, closes an open one through Hide and Close, and ignores a
 * moving one. Each timeline ends with a short tempEnd tween whose callback sets _state and toggles
 * the cover collider. The closing callback also calls TournamentSetCardMgr.MoveFromHook.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class TournamentSetCard : MonoBehaviour 
{
	public int code;
	public float tempEnd;
	public TournamentSetCard.state _state;
	
	Sequence sequence;
	Sequence closeSequence;
	
	public TournamentSetCardMgr _TournamentSetCardMgr;
	public TournamentSetInfo _TournamentSetInfo;
	
	public Transform StageButtonHook;
	
	public GameObject CardInfo;
	
	public Transform MainTab;
	
	public Transform stageTabs;
	public Transform NextMatchTab;
	
	public Transform ResultsTab;
	public Transform FixturesTab;
	public UILabel TitleLabel;
	public UITexture texture;
	public UISlider slider;
	public bool unlocked;
	public UILabel DifficultyLabel;
	public Transform medalsHook;
	public BoxCollider cover;
	
	public enum state
	{
		Closed,
		Moving,
		Open
	}
	public int[] requiredCars;
	
	void Awake()
	{
		_TournamentSetCardMgr = FindObjectOfType(typeof(TournamentSetCardMgr)) as TournamentSetCardMgr;

		// These are the closed positions; Close tweens the tabs back to these same x values.
		MainTab.localPosition = Vector3.zero;
		stageTabs.localPosition = Vector3.left * 130;
        NextMatchTab.localPosition = Vector3.left * 700;
	}
	
	void ShowStart()
	{
		sequence = new Sequence(new SequenceParms().AutoKill(false));
		// This 0.01s tween only carries callbacks: when it starts, updateInfo resets the selected
		// tournament and refreshes the info panel; if the sequence is rewound to its start,
		// setClosed runs.
		sequence.Insert(0 ,HOTween.To(this, 0.01f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.EaseInQuad).OnStart(updateInfo).OnRewinded(setClosed)));
		float time = 0.75f;
		sequence.Insert(time ,HOTween.To(MainTab, time, new TweenParms().Prop("localPosition", new Vector3(-320, 0 , 0)).Ease(EaseType.EaseInQuad)));
		sequence.Insert(time ,HOTween.To(stageTabs, time, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInQuad)));
		sequence.Insert(time ,HOTween.To(NextMatchTab, time, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInQuad)));
		// Inserted at the current duration (0.75 + 0.75 = 1.5s), so setOpen fires only after all
		// three slides end, at 1.6s.
		sequence.Insert(sequence.duration ,HOTween.To(this, 0.1f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.EaseInQuad).OnComplete(setOpen)));
		sequence.Play();
		
		_TournamentSetInfo.ShowText();
		
	}
	void Close()
	{
		// Needs sequence built by an earlier ShowStart; pausing it stops an unfinished open from
		// moving the tabs while they close.
		sequence.Pause();
		closeSequence = new Sequence(new SequenceParms().AutoKill(false));
		closeSequence.Insert(0,HOTween.To(this, 0.01f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.EaseInQuad)));
		float time = 1;
		closeSequence.Insert(0 ,HOTween.To(MainTab, time, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInQuad)));
		closeSequence.Insert(0 ,HOTween.To(stageTabs, time, new TweenParms().Prop("localPosition", new Vector3(-130, 0 , 0)).Ease(EaseType.EaseInQuad)));
		closeSequence.Insert(0 ,HOTween.To(NextMatchTab, time, new TweenParms().Prop("localPosition", new Vector3(-700, 0 , 0)).Ease(EaseType.EaseInQuad)));
		closeSequence.Insert(closeSequence.duration ,HOTween.To(this, 0.1f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.EaseInQuad).OnComplete(setClosed))); 
		closeSequence.Play();
	}
	
	void setOpen()
	{
		_state = state.Open;
		cover.enabled = false;
	}
	
	void setClosed()
	{
		_TournamentSetCardMgr.MoveFromHook();
		_state = state.Closed;
		cover.enabled = true;
	}
	
	public void Show()
	{
		// Both checks run in turn, but the first branch sets Moving, so a closed card only opens;
		// a card already Moving matches neither branch.
		if(_state == state.Closed)
		{
			_state = state.Moving;
			ShowStart();
		}
		if(_state == state.Open)
        {
            _state = state.Moving;
            Hide();
        }
	}
	
	public void Hide()
	{
		_TournamentSetInfo.HideText();
		
		Close();
	}
	
	IEnumerator ReShow()
	{
		while(_state != state.Closed)
			yield return null;
		
		Show();

	}
    public void updateInfo()
    {
        TournamentMgr.instance.SelectedTournamentCode = 0;
		_TournamentSetInfo.updateInfo();
    }
}
