/*
 * Holds the tournament, team and widget references that one team button displays; it has no
 * methods.
 */
using UnityEngine;
using System;


public class TournamentTeamButton : MonoBehaviour 
{
	
	public Transform GroupTransform;
	
	public Tournament _Tournament;
	public TournamentTeams _team;
	public UILabel label;
	public UILabel progress;
	public UISprite Medal;
	
	public UISprite BG;
	public UISprite Type;
	public UISprite Flag;
	
	
	
	
}
