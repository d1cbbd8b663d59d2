/*
 * Drives the info panel for the chosen tournament. ChangeTournament takes a button's code, stores
 * it as the selected tournament and calls ReOpen. ReOpen slides the panel out, swaps its labels
 * and venue picture through updateInfo while it is off to the side, then slides it back. Show and
 * Hide play that same sequence forward or backward, with _state set by its first and last tweens.
 * HideText and ShowText fade only the description.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class TournamentSetInfo : MonoBehaviour 
{

	public float tempEnd;
	public state _state;
	
	
	Sequence sequence;
	

	
	public UILabel titleLable;
	public UILabel description;
	public UILabel prizeLabel;
	public UILabel matchLengthLabel;
	public UILabel MatchesLabel;

	public Transform CardTrans;
	
	
	public enum state
	{
		Closed,
		Moving,
		Open
	}
	
	TournamentSetTournamentButton tempButton;
	public UITexture texture;
	
	void Start()
	{
		// The description starts invisible; ShowText or the ReOpen sequence fades it in.
		description.color = Color.clear;
	}
	
	
	void ReOpen()
	{
		// AutoKill(false) keeps the sequence alive after it finishes, so Show and Hide can still
		// play it; the previous one is killed before a new one is made.
		if(sequence != null) sequence.Kill();
		sequence = new Sequence(new SequenceParms().AutoKill(false));
		// This tween carries the callback only: when a backward play reaches the start, setClosed
		// marks the panel Closed, which ReShow waits for.
		sequence.Insert(0 ,HOTween.To(this, 0.01f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.EaseInQuad).OnRewinded(setClosed)));
		sequence.Insert(0 ,HOTween.To(transform, 0.8f, new TweenParms().Prop("localPosition", new Vector3(-600, 0 , 0)).Ease(EaseType.EaseInQuad)));
		// updateInfo runs at 0.8s, when panel and card are at their outer positions and the
		// description has already faded out over 0.6s, so the text changes while hidden.
		sequence.Insert(0 ,HOTween.To(CardTrans, 0.8f, new TweenParms().Prop("localPosition", new Vector3(-45, 0, 0)).Ease(EaseType.EaseInQuad).OnComplete(updateInfo)));
		sequence.Insert(0 ,HOTween.To(description, 0.6f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.Linear)));
		sequence.Insert(0.8f ,HOTween.To(transform, 0.8f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutQuad)));
		sequence.Insert(0.8f ,HOTween.To(CardTrans, 0.8f, new TweenParms().Prop("localPosition", new Vector3(-320, 0, 0)).Ease(EaseType.EaseOutQuad)));
		sequence.Insert(0.8f ,HOTween.To(description, 0.8f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
		// Placed at the end of the 1.6s timeline (0.8s out plus 0.8s back), so setOpen fires at
		// 1.7s.
		sequence.Insert(sequence.duration, HOTween.To(this, 0.1f, 
			new TweenParms().Prop("tempEnd", 1).Ease(EaseType.EaseInQuad).OnComplete(setOpen)));
		sequence.Play();
	}
	
	public void HideText()
	{
		HOTween.To(description, 0.8f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.Linear));
	}
	
	public void ShowText()
	{
		// Waits 1s before the 0.8s fade-in, so the text is fully shown 1.8s after the call.
		HOTween.To(description, 0.8f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear).Delay(1));
	}
	
	void setOpen()
	{
		_state = state.Open;
	}
	
	void setClosed()
	{
		_state = state.Closed;
	}
	
	public void ChangeTournament(GameObject go)
	{
		print("ChangeTournament");
		tempButton = go.GetComponent<TournamentSetTournamentButton>();
		if(tempButton.locked)
			return;
		
		TournamentMgr.instance.SelectedTournamentCode = tempButton.code;
		ReOpen();
	}
	
	public void Show()
	{
		// Needs the sequence built by ChangeTournament. The first branch sets Moving, so only one
		// branch runs per call.
		if(_state == state.Closed)
		{
			_state = state.Moving;
			sequence.PlayForward();
		}
		if(_state == state.Open)
        {
            _state = state.Moving;
            // Plays the panel backwards, then ReShow plays it forward again once setClosed marks
            // it Closed.
            Hide();
            StartCoroutine(ReShow());
        }
	}
	
	public void Hide()
	{
		sequence.PlayBackwards();
	}
	
	IEnumerator ReShow()
	{
		while(_state != state.Closed)
			yield return null;
		
		Show();

	}
    public void updateInfo()
    {
		// Both selected codes are indexes: SelectedCardCode into TournamentSets,
		// SelectedTournamentCode into that set's Tournaments.
		Tournament Data = TournamentMgr.instance.TournamentSets[TournamentMgr.instance.SelectedCardCode].Tournaments[TournamentMgr.instance.SelectedTournamentCode].GetComponent<Tournament>();
		
        titleLable.text = Data.getNameHigh();
		description.text = Data.getDescription();
		prizeLabel.text = "Grand Prize - $" + Data.Prize.ToString();
        matchLengthLabel.text = "Match Length - " + Data.MatchLength.ToString();
        // The count shown is one less than the schedule length; for example, 5 entries show 4.
        MatchesLabel.text = "Number of Matches - " + (Data._MatchSchedule.Length - 1).ToString();
		
		string textureString = string.Empty;
		
		// The venue picture is the previewed tournament's first round.
		TournamentMatchDetails nextMatch = Data._MatchSchedule[0].GetComponent<TournamentMatchDetails>();
		switch(nextMatch.stadium)
		{
			case Tournament.StadiumsAll.City_Day: 
				textureString = "GUIExtras/NextMatch_CityDay";
				break;
			case Tournament.StadiumsAll.City_Night: 
				textureString = "GUIExtras/NextMatch_CityNight";
				break;
			case Tournament.StadiumsAll.OutDoor_Dirt_Day: 
				textureString = "GUIExtras/NextMatch_OutdoorDirtDay";
				break;
			case Tournament.StadiumsAll.OutDoor_Dirt_Night: 
				textureString = "GUIExtras/NextMatch_OutdoorDirtNight";
				break;
			case Tournament.StadiumsAll.OutDoor_Grass_Day: 
				textureString = "GUIExtras/NextMatch_OutdoorGrassDay";
				break;
			case Tournament.StadiumsAll.OutDoor_Grass_Night: 
				textureString = "GUIExtras/NextMatch_OutdoorGrassNight";
				break;
			case Tournament.StadiumsAll.Stadium_Euro_Day: 
				textureString = "GUIExtras/NextMatch_EuroDay";
				break;
			case Tournament.StadiumsAll.Stadium_Euro_Night: 
				textureString = "GUIExtras/NextMatch_EuroNight";
				break;
			case Tournament.StadiumsAll.Stadium_WC_Day: 
				textureString = "GUIExtras/NextMatch_WC_Day";
				break;
			case Tournament.StadiumsAll.Stadium_WC_Night: 
				textureString = "GUIExtras/NextMatch_WC_Night";
				break;
			case Tournament.StadiumsAll.Stadium_Ice: 
				textureString = "GUIExtras/NextMatch_Ice";
				break;
		}
		DDebugger.LogError("textureString =" + textureString);
		// The as-cast gives null if the loaded asset is not a Texture2D.
		texture.mainTexture = Resources.Load(textureString) as Texture2D;
    }
}
