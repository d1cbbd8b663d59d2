/*
 * Button data read by TournamentSetInfo.ChangeTournament; code selects a tournament unless locked.
 */
using UnityEngine;
using Holoville.HOTween;

public class TournamentSetTournamentButton : MonoBehaviour 
{
	public UILabel label;
	public UISprite lockSprite;
	public UISprite StartSprite;
	public int code;
	public bool locked;
	
}
