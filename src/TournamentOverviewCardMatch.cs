/*
 * Holds the labels and sprites that show one match's two teams and their scores.
 */
using UnityEngine;

public class TournamentOverviewCardMatch : MonoBehaviour {

	public UILabel      Team1Lable;
	public UILabel      Team2Lable;

	public UILabel      Score1Lable;
	public UILabel      Score2Lable;

	public UISprite     team1Sprite;
	public UISprite     team2Sprite;
}
