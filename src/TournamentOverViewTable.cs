using UnityEngine;
using System.Collections;
using System.Collections.Generic;

////////////////////////////////////////////////////////////
////////////////////// TOURNAMENT TABLE CARD SCRIPT
////////////////////////////////////////////////////////////
public class TournamentOverViewTable : MonoBehaviour {

	// tables horizontal list prefab
	public             GameObject                  TournamentOverViewTablePagePrefab;
	// tables horizontal list hoot
	public             Transform                   TournamentOverViewTablePageHook;

	// single match results
	public             GameObject                  TournamentOverViewTableResultsPrefab;

	//////////////////////////////////////////
	///   button pressed via the scene, called from unity3d
	///
	public void SetupCard() {
		// Clears and rebuilds one results page per scheduled round, skipping schedule entries that
		// carry a TournamentEndNode.
		DDebugger.Log("SetupCard ", gameObject);
		// close ALL cards
		for (int i = 0; i < TournamentOverViewTablePageHook.transform.childCount; i++) {
			// Destruction is deferred to the end of the frame, so childCount does not shrink
			// inside this loop.
			Object.Destroy(TournamentOverViewTablePageHook.transform.GetChild(i).gameObject);
		}

		// roundNumber counts only the pages actually built, so rounds skipped as end nodes do not
		// advance it and the "Round N" titles stay consecutive.
		int roundNumber    = 0;
		// loop all groups
		foreach(GameObject _MatchScheduleGO in TournamentMgr.instance.SelectedTournament._MatchSchedule) {
			// get the match stage, if none, remove it... it should just be group rounds 
			if (_MatchScheduleGO.GetComponent<TournamentEndNode>() == null) {
				// create a panel
				GameObject _go2 = Instantiate(TournamentOverViewTablePagePrefab) as GameObject;
				_go2.transform.parent        = TournamentOverViewTablePageHook;
				_go2.transform.localPosition = Vector3.zero;
				_go2.transform.localScale    = Vector3.one;
				TournamentOverViewTablePage _TournamentOverViewTablePage = _go2.GetComponent<TournamentOverViewTablePage>();
				
				// check to see if this is a named round, if so set the title
				TournamentMatchDetails _TournamentMatchDetails = _MatchScheduleGO.GetComponent<TournamentMatchDetails>(); 

				// set the title
				if (_TournamentMatchDetails.roundNameOverride) {
					_TournamentOverViewTablePage.title.text = _TournamentMatchDetails.nameOverride;
				} else {
					// Unnamed rounds are numbered from 1 for display, while roundNumber itself
					// starts at 0.
					_TournamentOverViewTablePage.title.text = Language.Get("ROUND_LOW", "MAIN_MENU") + " " + (roundNumber+1);
				}
				// loop all fixtures
				foreach(Transform _TournamentMatchGO in _MatchScheduleGO.transform) {
					TournamentMatch _TournamentMatch = _TournamentMatchGO.GetComponent<TournamentMatch>();

					// clone (Results)
					GameObject _go = Instantiate(TournamentOverViewTableResultsPrefab) as GameObject;
					_go.transform.parent        = _TournamentOverViewTablePage.hook;
					_go.transform.localPosition = Vector3.zero;
					_go.transform.localScale    = Vector3.one;

					TournamentMatchResultsPanelTab tabPanel     = _go.GetComponent<TournamentMatchResultsPanelTab>();

					// find the results panel tab, it should really not be missing
					if (tabPanel != null) {
						// check to see if we show either team in this match or not
						bool _checkTeams  = true;

						if (_TournamentMatch.Team1 == null || _TournamentMatch.Team2 == null) {
							// A match missing a team has not been decided yet, so both names are
							// shown as "??".
							_checkTeams  = false;
						}
						// if the current round is higher than the avaliable group rounds and the tournament is not in its first stage...
						if (roundNumber > TournamentMgr.instance.SelectedTournament._GroupGameSchedule.Length - 1 && 
						    TournamentMgr.instance.TournamentStage < TournamentMgr.instance.SelectedTournament._GroupGameSchedule.Length-1
						    ) {
							_checkTeams  = false;
						}

						// _checkTeams set to false, then hide all matches
						if (_checkTeams == true) {
							// Both Team1 and Team2 being set is taken to mean the match is decided.
							if (_TournamentMatch.Team1.playersTeam == true) {
								if (TournamentMgr.instance.SelectedTournament.isWC == false) {
									tabPanel.Team1Lable.text = TournamentMgr.instance.customPlayersTeamName;
								} else {
									tabPanel.Team1Lable.text = Language.Get(TournamentMgr.instance.customPlayersInterTeam, "INTER_TEAMS");
								}
							} else {
								if (TournamentMgr.instance.SelectedTournament.isWC == false) { 
									tabPanel.Team1Lable.text = _TournamentMatch.Team1.name_long;
								} else {
									// In the world cup mode, an opponent whose name matches the
									// player's chosen team is shown as AltTeam instead, so the
									// same team never appears on both sides.
									if (_TournamentMatch.Team1.name_long != TournamentMgr.instance.customPlayersInterTeam) {
										tabPanel.Team1Lable.text = Language.Get(_TournamentMatch.Team1.name_long, "INTER_TEAMS");
									} else {
										tabPanel.Team1Lable.text = Language.Get(TournamentMgr.instance.AltTeam.name_long, "INTER_TEAMS");
									}
								}
							}
							
							if (_TournamentMatch.Team2.playersTeam == true) {
								if (TournamentMgr.instance.SelectedTournament.isWC == false) {
									tabPanel.Team2Lable.text = TournamentMgr.instance.customPlayersTeamName;
								} else {
									tabPanel.Team2Lable.text = Language.Get(TournamentMgr.instance.customPlayersInterTeam, "INTER_TEAMS");
								}
							} else {
								if (TournamentMgr.instance.SelectedTournament.isWC == false) { 
									tabPanel.Team2Lable.text = _TournamentMatch.Team2.name_long;
								} else {
									if (_TournamentMatch.Team2.name_long != TournamentMgr.instance.customPlayersInterTeam) {
										UnityEngine.Debug.Log(_TournamentMatch.Team2.name_long+" "+TournamentMgr.instance.AltTeam.name_long);
										tabPanel.Team2Lable.text = Language.Get(_TournamentMatch.Team2.name_long, "INTER_TEAMS");
									} else {
										UnityEngine.Debug.LogError(_TournamentMatch.Team2.name_long+" "+TournamentMgr.instance.AltTeam.name_long);
										tabPanel.Team2Lable.text = Language.Get(TournamentMgr.instance.AltTeam.name_long, "INTER_TEAMS");
									}
								}
							}

							// if the match has been played
							if (_TournamentMatch.played == true) {

								tabPanel.Score1Lable.text            = _TournamentMatch.team1Goals.ToString();

								tabPanel.Score2Lable.text            = _TournamentMatch.team2Goals.ToString();
							} else {

								tabPanel.Score1Lable.text            = "";

								tabPanel.Score2Lable.text            = "";
							}

						} else {

							// Hidden matches still show their score once played; only the team
							// names are masked.
							tabPanel.Team1Lable.text = "??";
							tabPanel.Team2Lable.text = "??";


							// if the match has been played
							if (_TournamentMatch.played == true) {

								tabPanel.Score1Lable.text            = _TournamentMatch.team1Goals.ToString();

								tabPanel.Score2Lable.text            = _TournamentMatch.team2Goals.ToString();
							} else {

								tabPanel.Score1Lable.text            = "";

								tabPanel.Score2Lable.text            = "";
							}
						}
					}
					// This runs outside the tabPanel null check, so it depends on the prefab
					// always carrying TournamentMatchResultsPanelTab.
					tabPanel.FindPlayerName();

				}

				_TournamentOverViewTablePage.hook.GetComponent<UITable>().repositionNow = true;
				roundNumber++;
				
			}
		}

		// Each page table repositions on its own update, so the outer list waits 0.1s for page
		// sizes to settle, then a further 0.1s before sizing the collider to the final bounds.
		StartCoroutine(waitAndReposition());
	}

	IEnumerator waitAndReposition() {
		yield return new WaitForSeconds(0.1f);
		TournamentOverViewTablePageHook.GetComponent<UITable>().repositionNow = true;
		yield return new WaitForSeconds(0.1f);
		NGUITools.AddWidgetCollider(TournamentOverViewTablePageHook.gameObject);
	}
}
