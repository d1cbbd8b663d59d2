/*
 * A single match row that colors the player's team name green and, for knockout results, fades the
 * losing team's name to red.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class TournamentMatchResultsPanelTab : MonoBehaviour {

	public UILabel Team1Lable;
	public UILabel Team2Lable;
	public UILabel Score1Lable;
	public UILabel Score2Lable;

	public UISprite team1Sprite;
	public UISprite team2Sprite;

	public int team1Score;
	public int team2Score;

	void Start()
	{
		FindPlayerName();
	}


	/// <summary>
	/// Compares the label text with the player's display name chosen by isWC; nothing is colored
	/// when no tournament is selected.
	/// </summary>
	public void FindPlayerName()
	{
		string PlayerName = string.Empty;
		if (!TournamentMgr.instance.SelectedTournament) { return; }
		if (TournamentMgr.instance.SelectedTournament.isWC)
		{
			PlayerName = TournamentMgr.instance.customPlayersInterTeam;
		}
		else
		{
			PlayerName = TournamentMgr.instance.customPlayersTeamName;
		}

		if (Team1Lable.text == PlayerName)
		{
			Team1Lable.color = Color.green;
		}

		if (Team2Lable.text == PlayerName)
		{
			Team2Lable.color = Color.green;
		}
	}


	/// <summary>
	/// After a 1.4s delay, the lower-scoring side's label fades to red over 0.5s; on a tie, Team2
	/// turns red.
	/// </summary>
	public void Knockout()
	{
		if (team1Score < team2Score)
		{
			HOTween.To(Team1Lable, 0.5f, new TweenParms().Prop("color", Color.red).Ease(EaseType.EaseInExpo).Delay(1.4f));
		}
		else
		{
			HOTween.To(Team2Lable, 0.5f, new TweenParms().Prop("color", Color.red).Ease(EaseType.EaseInExpo).Delay(1.4f));
		}
	}
}
