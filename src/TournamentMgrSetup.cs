/*
 * A serializable group of scene references for the tournament menus, team list, overview screen
 * with its fixtures and group cards, results, next-game button, main menu labels, standings cover
 * and main camera. Being serializable, it can be edited as one block wherever a component holds
 * it.
 */
using UnityEngine;

[System.Serializable]
public class TournamentMgrSetup {

	public GameObject TournametsMenuPanel;
	public GameObject TournametsMenuTable;
	public GameObject TournamentsButton;

	public GameObject TournamentsTeamsPanel;
	public GameObject TournamentsTeamsTable;
	public GameObject TournamentsTeamsButton;

	public GameObject TournamentOverViewMenu;
	public TournamentOverViewMenu _TournamentOverViewMenu;

	public GameObject TournamentOverViewMenuCard;
	public TournamentOverViewCard _FixturesCard;

    public GameObject TournamentOverViewMenuCardGroup;
    public TournamentOverViewCard _GroupCard;

	public TournamentResults _TournamentResults;

	public GameObject NextGameButton;
	
	public UILabel MainMenuTournamentLable;
    public UILabel MainMenuTournamentWCLable;

	public UIColorAnimator StandingsCover;


	public Camera MainCamera;
}
